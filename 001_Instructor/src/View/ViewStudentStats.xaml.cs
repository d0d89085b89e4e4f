/*
 * Shows statistics for one student through a StudentStatsViewModel built with a chart point
 * generator from Factory. The lesson-count and revenue pages get this same view model instance, so
 * they reuse the stats already loaded here.
 */
using System;
using Instructor.Classes;
using Instructor.Model;
using Instructor.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Instructor.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewStudentStats : ContentPage
    {
		private StudentStatsViewModel _viewModel;

        public ViewStudentStats(Student student)
		{
			InitializeComponent();
            IChartPointGenerator chartPoints = Factory.GetChartPointsGenerator();
            _viewModel = new StudentStatsViewModel(student,chartPoints);
			BindingContext = _viewModel;
		}

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            // OnAppearing runs each time the page shows, including on return from a pushed page,
            // so the stats reload each time. SetStats is awaited so the totals are computed from
            // loaded data.
            await _viewModel.SetStats();
            _viewModel.SetStatsForTotals();
        }

        void MonthlyLessonCountClicked(object sender, EventArgs e)
        {
            var page = new StudentStatsLessonCount(_viewModel);
            Navigation.PushAsync(page);
        }

        void MonthlyRevenueClicked(object sender, EventArgs e)
        {
            var page = new StudentStatsRevenue(_viewModel);
            Navigation.PushAsync(page);
        }
    }
}
