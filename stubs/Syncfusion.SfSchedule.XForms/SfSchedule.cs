// Stand-in for Syncfusion's SfSchedule control for Xamarin.Forms, which the package registry does
// not serve. It holds only the members that the Instructor app's XAML and code use and draws
// nothing. With no screen, the two gestures a finger makes on it are methods: TapCell (a tap on
// a time slot) and DragAppointment (a drag of an appointment dropped on another time).
using System;
using System.Collections;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace Syncfusion.SfSchedule.XForms
{
    public enum ScheduleView
    {
        DayView,
        WeekView,
        MonthView
    }

    public class SfSchedule : View
    {
        public static readonly BindableProperty ScheduleViewProperty =
            BindableProperty.Create(nameof(ScheduleView), typeof(ScheduleView), typeof(SfSchedule), ScheduleView.WeekView);

        public static readonly BindableProperty DataSourceProperty =
            BindableProperty.Create(nameof(DataSource), typeof(IEnumerable), typeof(SfSchedule));

        public static readonly BindableProperty CellTappedCommandProperty =
            BindableProperty.Create(nameof(CellTappedCommand), typeof(ICommand), typeof(SfSchedule));

        public ScheduleView ScheduleView
        {
            get => (ScheduleView)GetValue(ScheduleViewProperty);
            set => SetValue(ScheduleViewProperty, value);
        }

        public IEnumerable DataSource
        {
            get => (IEnumerable)GetValue(DataSourceProperty);
            set => SetValue(DataSourceProperty, value);
        }

        public ICommand CellTappedCommand
        {
            get => (ICommand)GetValue(CellTappedCommandProperty);
            set => SetValue(CellTappedCommandProperty, value);
        }

        public bool ShowAppointmentsInline { get; set; }

        public bool AllowAppointmentDrag { get; set; }

        public MonthViewSettings MonthViewSettings { get; set; }

        public WeekViewSettings WeekViewSettings { get; set; }

        public event EventHandler<AppointmentDropEventArgs> AppointmentDrop;

        /// <summary>
        /// A tap on the slot at the given time: runs CellTappedCommand with that time and the
        /// appointment that covers it, or none.
        /// </summary>
        public void TapCell(DateTime time)
        {
            var appointment = (DataSource ?? new object[0]).OfType<ScheduleAppointment>()
                .FirstOrDefault(x => x.StartTime <= time && time < x.EndTime);
            var args = new CellTappedEventArgs(appointment, time);
            if (CellTappedCommand != null && CellTappedCommand.CanExecute(args))
            {
                CellTappedCommand.Execute(args);
            }
        }

        /// <summary>
        /// A drag of the appointment dropped at the given time: raises AppointmentDrop and, unless
        /// a handler cancels, moves the appointment there, keeping its length.
        /// </summary>
        public void DragAppointment(ScheduleAppointment appointment, DateTime dropTime)
        {
            if (!AllowAppointmentDrag)
                return;

            var args = new AppointmentDropEventArgs(appointment, dropTime);
            AppointmentDrop?.Invoke(this, args);
            if (!args.Cancel)
            {
                var length = appointment.EndTime - appointment.StartTime;
                appointment.StartTime = dropTime;
                appointment.EndTime = dropTime + length;
            }
        }
    }

    public class ScheduleAppointment
    {
        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public string Subject { get; set; }

        public Color Color { get; set; }
    }

    public class MonthViewSettings
    {
        public int AppointmentIndicatorCount { get; set; }
    }

    public class WeekViewSettings
    {
        public double WorkStartHour { get; set; }

        public double WorkEndHour { get; set; }
    }

    public class CellTappedEventArgs : EventArgs
    {
        public CellTappedEventArgs(object appointment, DateTime dateTime)
        {
            Appointment = appointment;
            DateTime = dateTime;
        }

        public object Appointment { get; }

        public DateTime DateTime { get; }
    }

    public class AppointmentDropEventArgs : EventArgs
    {
        public AppointmentDropEventArgs(object appointment, DateTime dropTime)
        {
            Appointment = appointment;
            DropTime = dropTime;
        }

        public object Appointment { get; }

        public DateTime DropTime { get; }

        public bool Cancel { get; set; }
    }
}
