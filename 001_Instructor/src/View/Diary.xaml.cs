/*
 * Code-behind for a diary page: it binds a DiaryViewModel, gives it the page's navigation and
 * passes schedule drags and view-switch buttons to it. Each time the page appears, the view model
 * reloads the lesson list and the schedule. Picking a lesson opens a lesson page built from
 * factory-supplied helpers.
 */
using System;
using Instructor.Classes;
using Instructor.Model;
using Instructor.ViewModel;
using Syncfusion.SfSchedule.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Instructor.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Diary : ContentPage
    {
        DiaryViewModel _viewModel;
        public Diary(DiaryViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            BindingContext = _viewModel;
            Title = "Diary";
            // The view model gets the page's navigation stack so it can push pages itself.
            _viewModel.Navigation = Navigation;
            schedule.AppointmentDrop += Schedule_AppointmentDrop;
        }

        // drop and drag diary entries to change time
        private void Schedule_AppointmentDrop(object sender, AppointmentDropEventArgs e)
        {
            ScheduleAppointment scheduleAppointment = e.Appointment as ScheduleAppointment;
            // Leaving Cancel false lets the schedule complete the drop; the view model then gets
            // the new start time.
            e.Cancel = false;
            DateTime timeToDropAt = e.DropTime;
            _viewModel.ChangeTimeOfAppointment(scheduleAppointment, timeToDropAt);
        }


        protected async override void OnAppearing()
        {
            base.OnAppearing();
            // This runs on every appearance, so coming back from the lesson page reloads the list
            // and the schedule.
            await _viewModel.SetLessonListAndSetSchedular();
        }

        // on lesson click open lesson page
        async void ListView_ItemSelected(System.Object sender, SelectedItemChangedEventArgs e)
        {
            // The selection event can carry a null item, and only a real lesson opens the page.
            if (e.SelectedItem != null)
            {
                LessonsListModel selectedLesson = e.SelectedItem as LessonsListModel;
                ILessonTimesFunctions lessonFunctions = Factory.GetLessonTimesFunctions();
                IColourSelector colourSelector = Factory.GetColorSelector();
                CreateLessonViewModel createLessonViewModel = new CreateLessonViewModel(selectedLesson.Lesson, lessonFunctions, colourSelector);
                await Navigation.PushAsync(new CreateLessonPage(createLessonViewModel));
            }
        }
        // make view month view 
        void ChangeToMonthView(object sender, System.EventArgs e)
        {
            _viewModel.ChangeToMonthView();
        }
        // make view week view
        void ChangeToWeekView(object sender, System.EventArgs e)
        {
            _viewModel.ChangeToWeekView();
        }
    }
}
