/*
 * Page for a Note given as its BindingContext; its button stores the note through App.Database and
 * then closes the page.
 */
using Instructor.Model;
using System; 
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Instructor.View
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentAddNote : ContentPage
    {
        public StudentAddNote()
		{		
			InitializeComponent ();
            Title = "Notes";
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            Note note = BindingContext as Note;
            await App.Database.AddUpdateStudentNoteAsync(note);
            // Popping only after the awaited save means the notes list, which refetches on
            // appearing, already includes this note.
            await Navigation.PopAsync();
        }
    }
}
