/*
 * Code-behind for a XAML-compiled Xamarin.Forms page whose constructor only loads its markup.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Instructor.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MonthlyRevenue : ContentPage
    {
        public MonthlyRevenue()
        {
            InitializeComponent();
        }
    }
}
