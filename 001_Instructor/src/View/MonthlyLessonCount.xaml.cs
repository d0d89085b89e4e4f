/*
 * Code-behind for a XAML-compiled Xamarin.Forms page; the constructor only loads the page's
 * markup.
 */
using Instructor.ViewModel;

using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Instructor.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MonthlyLessonCount : ContentPage
    {
        public MonthlyLessonCount()
        {
            InitializeComponent();
        }
    }
}
