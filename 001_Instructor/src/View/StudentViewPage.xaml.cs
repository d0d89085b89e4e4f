/*
 * Shows one Student held in BindingContext and reloads it from App.Database when the page appears.
 * Each button opens a page for that student, handing on either the Student object or its Id.
 */
using Instructor.Model;
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;

namespace Instructor.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentViewPage : ContentPage
    {
        public StudentViewPage()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The caller must set BindingContext to a Student before the page appears. An Id of 0
            // keeps the passed object unchanged. Any other Id is read again from the database, so
            // coming back from the edit page shows the stored values.
            var student = BindingContext as Student;

            if (student.Id != 0)
            {
                student = await App.Database.GetStudent(student.Id);
            }

            BindingContext = student;
        }

        async void DeleteButtonClicked(object sender, EventArgs e)
        {
            if (await DisplayAlert("Warning", "Are you sure you want to delete this student?", "Yes", "No"))
            {
                // The delete runs only after a Yes answer, then the page pops back.
                await App.Database.DeleteStudentAsync(BindingContext as Student);
                await Navigation.PopAsync();
            } 
        }

        void NotesButtonClicked(object sender, EventArgs e)
        {
            var student = BindingContext as Student;

            // The notes page gets this same Student instance, not a copy.
            Navigation.PushAsync(new StudentNotes
            {
                BindingContext = student

            });            
        }
        void LessonsButtonClicked(object sender, EventArgs e)
        {
            var student = BindingContext as Student;

            Navigation.PushAsync(new StudentLessonsList
            {
                BindingContext = student
            });
        }

        async void ProgressReportButtonClicked(object sender, EventArgs e)
        {
            var student = BindingContext as Student;

            // Only the Id is passed, so the report page loads its own data.
            await Navigation.PushAsync(new StudentProgressReport(student.Id));
        }
        async void EditButtonClicked(object sender, EventArgs e)
        {
            var student = BindingContext as Student;
            await Navigation.PushAsync(new CreateStudentPage
            {
                BindingContext = student
            });


        }
        async void StatsButtonClicked(object sender, EventArgs e)
        {
            var student = BindingContext as Student;
            await Navigation.PushAsync(new ViewStudentStats(student));
        }



    }
}
