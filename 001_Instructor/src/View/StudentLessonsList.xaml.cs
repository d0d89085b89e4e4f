/*
 * Shows one student's lessons, taking the Student from the page's BindingContext. Each time the
 * page appears it reloads that student's lessons from the database, wraps each in a
 * LessonForDisplay with time and duration text, and lists them by start time. The button and a
 * tapped row both open CreateLessonPage, using view models that share this page's time and colour
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Instructor.Classes;
using Instructor.Model;
using Instructor.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Instructor.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentLessonsList : ContentPage
    {
        private ILessonTimesFunctions _lessonsTimesFunctions;
        private IColourSelector _colorSelector;
        public StudentLessonsList()
        {
            InitializeComponent();
            _lessonsTimesFunctions = Factory.GetLessonTimesFunctions();
            _colorSelector = Factory.GetColorSelector();

            Title = "Lessons";
        }

        void Button_Clicked(object sender, EventArgs e)
        {
            // Relies on BindingContext already being a Student when the button is clicked.
            var student = this.BindingContext as Student;

            // A new lesson defaults to one hour from now, e.g. 14:05 to 15:05.
            Lesson lesson = new Lesson { StudentId = student.Id, StartDateTime = DateTime.Now, EndDateTime = DateTime.Now.AddHours(1) };
            CreateLessonViewModel createLessonViewModel = new CreateLessonViewModel(lesson,_lessonsTimesFunctions, _colorSelector);

            Navigation.PushAsync(new CreateLessonPage(createLessonViewModel));
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            Student student = this.BindingContext as Student;
            // Runs on every appearance, so the list is rebuilt after returning from a pushed page.
            List<Lesson> lessonsForStudentList = await App.Database.GetStudentLessonsAsync(student.Id);
            // Name joins the student name and display time with a space, and DisplayText is the
            // duration with a leading space.
            StudentLessonsListView.ItemsSource = lessonsForStudentList.Select(lesson => new LessonForDisplay { Lesson = lesson, Name = lesson.StudentName + " " + _lessonsTimesFunctions.GetLessonTimeForDisplay(lesson), DisplayText = " " + _lessonsTimesFunctions.GetDuration(lesson) })
                                                    .OrderBy(x=>x.Lesson.StartDateTime)
                                                    .ToList();

        }
        async void StudentLessonsListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // ItemSelected also fires with a null item when the selection is cleared, which this
            // skips.
            if (e.SelectedItem != null)
            {
                // Passes the listed Lesson object itself rather than a new one.
                CreateLessonViewModel createLessonViewModel = new CreateLessonViewModel((e.SelectedItem as LessonForDisplay).Lesson, _lessonsTimesFunctions, _colorSelector);

                await Navigation.PushAsync(new CreateLessonPage(createLessonViewModel));
              }
        }
    }
}
