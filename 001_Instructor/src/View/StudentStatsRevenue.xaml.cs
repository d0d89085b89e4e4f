using Instructor.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Instructor.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentStatsRevenue : ContentPage
    {
        /// <summary>
        /// Shows the chart of the student whose past lessons the given view model has loaded.
        /// </summary>
        public StudentStatsRevenue(StudentStatsViewModel viewModel)
        {
            InitializeComponent();
            Title = "Monthly Revenue";
            BindingContext = viewModel;
            viewModel.SetMonthlyGraphTotalRevenue();
        }
    }
}
