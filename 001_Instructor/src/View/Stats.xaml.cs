/*
 * Code-behind for a page titled Stats whose two click handlers each push a new instance of the
 * matching page onto the navigation stack.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Instructor.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Stats : ContentPage
    {
        public Stats()
        {
            InitializeComponent();
            Title = "Stats";
        }

        void MonthlyLessonCountClicked(object sender, System.EventArgs e)
        {
            // PushAsync is not awaited, so the handler returns before navigation completes.
            Navigation.PushAsync(new MonthlyLessonCount());
        }

        void MonthlyRevenueClicked(object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new MonthlyRevenue());
        }
    }
}
