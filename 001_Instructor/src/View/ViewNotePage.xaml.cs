/*
 * Edits the note set as the page's BindingContext; each button saves or deletes that note through
 * App.Database and then pops back to the previous page.
 */
using System;
using Instructor.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Instructor.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewNotePage : ContentPage
    {
		public ViewNotePage()
		{
			InitializeComponent();
		}

        async void UpdateButton_Clicked(object sender, EventArgs e)
        {
            Note note = BindingContext as Note;
            // The write is awaited before PopAsync, so the page leaves only after the save
            // completes.
            await App.Database.AddUpdateStudentNoteAsync(note);
            await Navigation.PopAsync();
        }

        async void DeleteButton_Clicked(object sender, EventArgs e)
        {
            Note  note = BindingContext as Note;
            await App.Database.DeleteNoteAsync(note);
            await Navigation.PopAsync();
        }
    }
}
