using Instructor.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Instructor.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentStatsLessonCount : ContentPage
    {
        /// <summary>
        /// Shows the chart of the student whose past lessons the given view model has loaded.
        /// </summary>
        public StudentStatsLessonCount(StudentStatsViewModel viewModel)
        {
            InitializeComponent();
            Title = "Monthly Lesson Count";
            BindingContext = viewModel;
            viewModel.SetMontlyGraphLessonsInPastCount();
        }
    }
}
