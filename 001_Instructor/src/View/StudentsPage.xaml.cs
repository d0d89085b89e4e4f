/*
 * Lists the students from the app database sorted by first name, and opens a detail page for a
 * tapped student or a creation page for a new one. The list is reloaded each time the page
 * appears, so changes made on pushed pages show once they are popped.
 */
using Instructor.Model;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Instructor.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentsPage : ContentPage
    {
        public StudentsPage()
        {
            InitializeComponent();
            var addToolbarItem = new ToolbarItem
            {
                Text = "Add Student",
            };
            ToolbarItems.Add(addToolbarItem);
            addToolbarItem.Clicked += async (sender, e) =>
            {
                // Each click binds a fresh, empty Student to the creation page.
                await Navigation.PushAsync(new CreateStudentPage
                {
                    BindingContext = new Student()
                });
            };
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Sorting happens here in memory, after the fetch.
            var allStudents = await App.Database.GetStudentsAsync();
            StudentListView.ItemsSource = allStudents.OrderBy(x => x.FirstName);
        }

        private async void StudentListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // SelectedItem is null when the selection is cleared, and that case opens no page.
            if(e.SelectedItem != null)
            {
                await Navigation.PushAsync(new StudentViewPage()
                {
                    BindingContext = e.SelectedItem as Student,
                });
            }
        }
    }
}
