/*
 * Page listing the notes of a Student passed in as its BindingContext. The list is refetched from
 * App.Database on every appearance, so returning from the add page shows new notes. The button
 * opens StudentAddNote with a fresh Note, and selecting a row opens ViewNotePage for that note.
 */
using Instructor.Model;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Instructor.View
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentNotes : ContentPage
    {
        public StudentNotes()
        {
            InitializeComponent();
        }

        async protected override void OnAppearing()
        {
            base.OnAppearing();
            Student student = BindingContext as Student;
            Title = "Notes";
            StudentNotesListView.ItemsSource = await App.Database.GetStudentNotesAsync(student.Id);
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            Student student = BindingContext as Student;
            // The new note is linked to this student and stamped with the current time before the
            // add page edits it.
            Note note = new Note
            {
                StudentId = student.Id,
                Date = DateTime.Now
            };

            Navigation.PushAsync(new StudentAddNote
            {
                BindingContext = note
            });
        }

        async private void StudentNotesListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // The event can fire with a null item when the selection is cleared; nothing is opened
            // then.
            if (e.SelectedItem != null)
            {
                await Navigation.PushAsync(new ViewNotePage
                {
                    BindingContext = e.SelectedItem as Note
                });
            }
        }
    }
}
