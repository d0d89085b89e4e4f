/*
 * Lesson form page that delegates its work to the given view model: the constructor binds and
 * refreshes it, saving pops the page only on success, and deleting leaves navigation to the view
 * model.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Instructor.ViewModel;

namespace Instructor.View
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CreateLessonPage : ContentPage
	{
        CreateLessonViewModel _viewModel;
		public CreateLessonPage(CreateLessonViewModel viewModel)
		{       
			InitializeComponent();
            // The same view model serves as the XAML binding source and as the handlers' target,
            // so both work on one object.
            BindingContext = _viewModel = viewModel;
            _viewModel.Refresh();
            Title = "Create Lesson";
		}

        /// <summary>
        /// Save the lesson and return to the previous page
        /// </summary>
        async void AddUpdateLesson_Clicked(object sender, EventArgs e)
        {
            try
            {
                bool complate = await _viewModel.Save();
                // False means the view model rejected the input; the page stays open so the user
                // can correct it.
                if (!complate)
                {
                    await DisplayAlert("Lesson not created", "Check student has been selected, lesson is not in the past, end time is not before start time and price of lesson has been set", "OK");
                    return;
                }
                await Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                // Errors from saving or popping are shown here rather than escaping the async void
                // handler.
                await DisplayAlert("Failed", $" Error {ex.Message}", "OK");
            }
        }

        /// <summary>
        /// Cancel adding the lesson
        /// </summary>
        void CancelButton_Clicked(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        /// <summary>
        /// Handle Deleting a lesson
        /// </summary>
        async void DeleteButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Passing Navigation lets the view model do any page change after deleting.
                _viewModel.DeleteLessonAsync(Navigation);
            }
            catch (Exception ex)
            {
                await DisplayAlert("Failed", $" Error {ex.Message}", "OK");
            }
        }
    }
}
