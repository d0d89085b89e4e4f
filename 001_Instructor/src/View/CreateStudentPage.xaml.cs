using Instructor.Model;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Instructor.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreateStudentPage : ContentPage
    {
        /// <summary>
        /// Edits the Student that the caller sets as BindingContext: a new one or a stored one.
        /// </summary>
        public CreateStudentPage()
        {
            InitializeComponent();
            Title = "Student";
        }

        async void SaveButton_Clicked(object sender, EventArgs e)
        {
            await App.Database.SaveStudentAsync(BindingContext as Student);
            await Navigation.PopAsync();
        }
    }
}
