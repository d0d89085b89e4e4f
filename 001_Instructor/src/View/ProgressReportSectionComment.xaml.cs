/*
 * Code-behind for a page that loads and saves the note for one named section and one student,
 * using the section name as the page title. A view model holds that state and does the loading and
 * saving.
 */
using Instructor.ViewModel;

using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Instructor.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProgressReportSectionComment : ContentPage
    {
        ProgressReportSectionCommentViewModel viewModel;
        string _sectionName;
        int _studentId;

        public ProgressReportSectionComment(string sectionName, int studentId)
        {
            _sectionName = sectionName;
            _studentId = studentId;
            InitializeComponent();
            Title = sectionName;
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            // A fresh view model is built each time the page appears, so returning to the page
            // fetches the note again.
            viewModel = new ProgressReportSectionCommentViewModel(_sectionName, _studentId);
            BindingContext = viewModel;
            await viewModel.GetSectionNote();
            // Refresh runs only after the awaited fetch has finished.
            viewModel.Refresh();
        }

        private void AddUpdateButton_Clicked(object sender, EventArgs e)
        {
            // The page's navigation is handed to Save.
            viewModel.Save(Navigation);
        }
    }
}
