/*
 * Home page that builds its view model from a factory-supplied lesson-times service and binds to
 * it. Each time the page appears, the student lesson list is reloaded. Buttons push the students,
 * diary and stats pages. Selecting a lesson sends that student an SMS reminder, and an alert is
 * shown if sending fails.
 */
using Instructor.Classes;
using Instructor.Model;
using Instructor.View;
using Instructor.ViewModel;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Instructor
{
    [DesignTimeVisible(false)]
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Created once in the constructor, then reused by OnAppearing and the selection handler.
        /// </summary>
        private MainPageViewModel _viewModel;

        public MainPage()
        {
            InitializeComponent();
            Title = "Home";

            ILessonTimesFunctions lessonTimesFunctions = Factory.GetLessonTimesFunctions();
            _viewModel = new MainPageViewModel(lessonTimesFunctions);
            BindingContext = _viewModel;
            // Shares this page's navigation stack through the static App.Navigation.
            App.Navigation = Navigation;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // This runs on every appearance, so the list is reloaded when the user comes back from
            // a pushed page.
            _viewModel.SetStudentLessonsList();
        }

        private void StudentsButton_Clicked(object sender, EventArgs e)
        {
            var studentsPage = new StudentsPage();
            Navigation.PushAsync(studentsPage);
        }

        private async void DiaryButton_Clicked(object sender, EventArgs e)
        {
            ILessonTimesFunctions lessonTimesFunctions = Factory.GetLessonTimesFunctions();
            IColourSelector colourSelector = Factory.GetColorSelector();
            // Each click builds new factory objects for the diary rather than reusing the home
            // page's service.
            var diaryViewModel = new DiaryViewModel(lessonTimesFunctions, colourSelector);
            var diaryPage = new Diary(diaryViewModel);
            await Navigation.PushAsync(diaryPage);
        }

        private async void StudentLessonsListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem != null)
            {
                // If the item is not a LessonForDisplay, the cast yields null, and reading Lesson
                // then throws inside the try, so the alert below reports it.
                var lessonForDisplay = e.SelectedItem as LessonForDisplay;
                try
                {
                    var lesson = lessonForDisplay.Lesson;
                    _viewModel.SendStudentSmsReminder(lesson);
                }
                catch (Exception exception)
                {
                    await DisplayAlert("Failed", " Error " + exception.Message, "OK");
                }
            }
        }

        private void Stats_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new View.Stats());
        }
    }
}
