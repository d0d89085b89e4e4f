/*
 * Shows a student's driving progress report and lets the instructor open a note page for each
 * lesson section. The constructor only stores the student id. OnAppearing builds a new view model
 * with a percentage calculator from Factory, binds it, and fetches the report from App.Database,
 * creating one first if none exists. After loading, the view model fills in section notes and
 * recalculates progress. Each section button pushes a ProgressReportSectionComment page for one
 * fixed section name and the report's student id.
 */
using Instructor.Classes;
using Instructor.Model;
using Instructor.ViewModel;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Instructor.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentProgressReport : ContentPage
    {
        public ProgressReport progressReport;
        /// <summary>
        /// Replaced by a new instance on every OnAppearing; the click handlers read the report from
        /// whichever instance is current.
        /// </summary>
        StudentProgressReportViewModel viewModel;

        /// <summary>
        /// Kept from the constructor because loading waits until the page appears.
        /// </summary>
        int _studentId;
        public StudentProgressReport(int studentId)
        {
            InitializeComponent();
            Title = "Progress Report";
            _studentId = studentId;
        }

        /// <summary>
        /// Runs each time the page comes into view, including when a pushed comment page is popped,
        /// so the report is read again from the database on every return.
        /// </summary>
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            var percentageCalculator = Factory.GetPercentageCalculator();
            viewModel = new StudentProgressReportViewModel(percentageCalculator);
            // Binding is set before the awaited load, so the page is bound to the view model while
            // its report is still unset.
            BindingContext = viewModel;
            viewModel.ProgressReport = await App.Database.GetProgressReportByStudentId(_studentId);

            // A null result means the student has no stored report yet. One is created and then
            // read back, so the view model holds the record as stored rather than an object built
            // here.
            if (viewModel.ProgressReport == null)
            {
                await App.Database.CreateNewProgressReportForStudent(_studentId);
                viewModel.ProgressReport = await App.Database.GetProgressReportByStudentId(_studentId);
            }

            // Every loaded report, new or stored, gets its section notes and percentage.
            viewModel.SetSections();
            //Refresh progress to show latest calculations
            viewModel.Refresh();
        }
        /// <summary>
        /// Each handler passes a fixed section name and the student id taken from the loaded
        /// report, not from _studentId. The two match because the report was fetched by that id.
        /// </summary>
        private void AddNoteSectionBasic_Clicked(object sender, EventArgs e)
        {
            var commentsPage = new ProgressReportSectionComment("Basic", viewModel.ProgressReport.StrudentId);
            Navigation.PushAsync(commentsPage);
        }
        private void AddNoteSectionMspgl_Clicked(object sender, EventArgs e)
        {
            var commentsPage = new ProgressReportSectionComment("Mspgl", viewModel.ProgressReport.StrudentId);
            Navigation.PushAsync(commentsPage);
        }

        private void AddNoteSectionApproachingJunctions_Clicked(object sender, EventArgs e)
        {
            var commentsPage = new ProgressReportSectionComment("Approaching Junctions", viewModel.ProgressReport.StrudentId);
            Navigation.PushAsync(commentsPage);
        }

        private void AddNoteSectionEmergingAtJunctions_Clicked(object sender, EventArgs e)
        {
            var commentsPage = new ProgressReportSectionComment("Emerging At Junctions", viewModel.ProgressReport.StrudentId);
            Navigation.PushAsync(commentsPage);
        }

        private void AddNoteSectionCrossRoads_Clicked(object sender, EventArgs e)
        {
            var commentsPage = new ProgressReportSectionComment("Cross Roads", viewModel.ProgressReport.StrudentId);
            Navigation.PushAsync(commentsPage);
        }

        private void AddNoteSectionRoundabouts_Clicked(object sender, EventArgs e)
        {
            var commentsPage = new ProgressReportSectionComment("Roundabouts", viewModel.ProgressReport.StrudentId);
            Navigation.PushAsync(commentsPage);
        }

        private void AddNoteSectionDefensiveDriving_Clicked(object sender, EventArgs e)
        {
            var commentsPage = new ProgressReportSectionComment("Defensive Driving", viewModel.ProgressReport.StrudentId);
            Navigation.PushAsync(commentsPage);
        }

        private void AddNoteSectionManovers_Clicked(object sender, EventArgs e)
        {
            var commentsPage = new ProgressReportSectionComment("Manovers", viewModel.ProgressReport.StrudentId);
            Navigation.PushAsync(commentsPage);
        }

        private void AddNoteSectionPullingUpOnRight_Clicked(object sender, EventArgs e)
        {
            var commentsPage = new ProgressReportSectionComment("Pulling Up On Right", viewModel.ProgressReport.StrudentId);
            Navigation.PushAsync(commentsPage);
        }

        private void AddNoteSectionParralelParking_Clicked(object sender, EventArgs e)
        {
            var commentsPage = new ProgressReportSectionComment("Parralel Parking", viewModel.ProgressReport.StrudentId);
            Navigation.PushAsync(commentsPage);
        }

        private void AddNoteSectionForwardBayPark_Clicked(object sender, EventArgs e)
        {
            var commentsPage = new ProgressReportSectionComment("Forward Bay Park", viewModel.ProgressReport.StrudentId);
            Navigation.PushAsync(commentsPage);
        }

        private void AddNoteSectionReverseBayPark_Clicked(object sender, EventArgs e)
        {
            var commentsPage = new ProgressReportSectionComment("Reverse Bay Park", viewModel.ProgressReport.StrudentId);
            Navigation.PushAsync(commentsPage);
        }

        /// <summary>
        /// Same pattern as the other sections, with Progress as the section name.
        /// </summary>
        private void AddNoteSectionProgress_Clicked(object sender, EventArgs e)
        {
            var commentsPage = new ProgressReportSectionComment("Progress", viewModel.ProgressReport.StrudentId);
            Navigation.PushAsync(commentsPage);
        }
    }
}
