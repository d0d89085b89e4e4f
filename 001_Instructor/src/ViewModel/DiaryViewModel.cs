/*
 * Turns the lessons the database returns into schedule appointments and keeps a dictionary from
 * each appointment back to its Lesson, so taps and drops can reach the stored row.
 * SetLessonListAndSetSchedular must run before a tap or drop can find a lesson. Each run rebuilds
 * the dictionary and replaces AppointmentCollection. Navigation must be set before a cell is
 * tapped.
 */
using Instructor.Classes;
using Instructor.Model;
using Instructor.View;
using Syncfusion.SfSchedule.XForms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Instructor.ViewModel
{
    /// <summary>
    /// The diary: every lesson from an hour ago on as a schedule appointment, in week or month
    /// view. Tapping opens the lesson form; dropping an appointment moves its lesson.
    /// </summary>
    public class DiaryViewModel : INotifyPropertyChanged
    {
        private readonly ILessonTimesFunctions _lessonTimesFunctions;
        private readonly IColourSelector _colourSelector;
        /// <summary>
        /// Keyed by the appointment objects built in the latest load; it is cleared and refilled on
        /// every load.
        /// </summary>
        private readonly Dictionary<ScheduleAppointment, Lesson> _appointmentLessons = new Dictionary<ScheduleAppointment, Lesson>();
        private ObservableCollection<ScheduleAppointment> _appointmentCollection;
        /// <summary>
        /// Week view is the starting view, so MonthButtonVisible starts true and WeekButtonVisible
        /// false.
        /// </summary>
        private ScheduleView _scheduleView = ScheduleView.WeekView;

        public DiaryViewModel(ILessonTimesFunctions lessonTimesFunctions, IColourSelector colourSelector)
        {
            _lessonTimesFunctions = lessonTimesFunctions;
            _colourSelector = colourSelector;
            ScheduleCellTapped = new Command<CellTappedEventArgs>(ScheduleCellTappedCommand);
        }

        public INavigation Navigation { get; set; }

        public ICommand ScheduleCellTapped { get; set; }

        public ObservableCollection<ScheduleAppointment> AppointmentCollection
        {
            get => _appointmentCollection;
            set
            {
                _appointmentCollection = value;
                OnPropertyChanged("AppointmentCollection");
            }
        }

        public ScheduleView ScheduleView
        {
            get => _scheduleView;
            set
            {
                _scheduleView = value;
                OnPropertyChanged("ScheduleView");
                // The two visibility properties are computed from ScheduleView, so their bindings
                // refresh only through these extra notifications.
                OnPropertyChanged("MonthButtonVisible");
                OnPropertyChanged("WeekButtonVisible");
            }
        }

        // Only the button for the other view shows.
        public bool MonthButtonVisible => ScheduleView != ScheduleView.MonthView;

        public bool WeekButtonVisible => ScheduleView != ScheduleView.WeekView;

        public void ChangeToMonthView()
        {
            ScheduleView = ScheduleView.MonthView;
        }

        public void ChangeToWeekView()
        {
            ScheduleView = ScheduleView.WeekView;
        }

        public async Task SetLessonListAndSetSchedular()
        {
            List<Lesson> lessons = await App.Database.GetAllLessonsForAllStudents();
            var appointments = new ObservableCollection<ScheduleAppointment>();
            _appointmentLessons.Clear();
            foreach (var lesson in lessons)
            {
                // Casting IntColor to uint keeps the same 32 bits in the default unchecked
                // context, so opaque colours, which are negative as int, keep their full alpha.
                var appointment = new ScheduleAppointment
                {
                    StartTime = lesson.StartDateTime,
                    EndTime = lesson.EndDateTime,
                    Subject = lesson.StudentName,
                    Color = Color.FromUint((uint)lesson.IntColor)
                };
                _appointmentLessons[appointment] = lesson;
                appointments.Add(appointment);
            }
            // Assigning a new collection raises one change for the schedule's binding instead of
            // one per appointment.
            AppointmentCollection = appointments;
        }

        /// <summary>
        /// A tapped appointment opens its lesson; a tapped empty slot opens a new one-hour lesson
        /// starting there.
        /// </summary>
        private async void ScheduleCellTappedCommand(CellTappedEventArgs e)
        {
            Lesson lesson;
            // An empty cell has no appointment, and an appointment from an earlier load is no
            // longer in the dictionary; both cases open a fresh lesson.
            if (!(e.Appointment is ScheduleAppointment appointment) || !_appointmentLessons.TryGetValue(appointment, out lesson))
            {
                // A tap at 10:30 gives an unsaved lesson from 10:30 to 11:30.
                lesson = new Lesson { StartDateTime = e.DateTime, EndDateTime = e.DateTime.AddHours(1) };
            }
            // The form gets the same Lesson instance the dictionary holds, not a copy.
            var createLessonViewModel = new CreateLessonViewModel(lesson, _lessonTimesFunctions, _colourSelector);
            await Navigation.PushAsync(new CreateLessonPage(createLessonViewModel));
        }

        /// <summary>
        /// Moves the appointment's lesson to start at the drop time, keeping its length, and
        /// stores it.
        /// </summary>
        public async void ChangeTimeOfAppointment(ScheduleAppointment scheduleAppointment, DateTime timeToDropAt)
        {
            // The indexer throws KeyNotFoundException for an appointment that is not from the
            // latest load.
            Lesson lesson = _appointmentLessons[scheduleAppointment];
            // A 10:00 to 11:00 lesson dropped at 15:00 keeps its one hour and ends at 16:00.
            var length = lesson.EndDateTime - lesson.StartDateTime;
            lesson.StartDateTime = timeToDropAt;
            lesson.EndDateTime = timeToDropAt + length;
            // Only the stored lesson is updated here; AppointmentCollection is not rebuilt.
            await App.Database.AddUpdateLessonAsync(lesson);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
