/*
 * Reads the lessons of the next 24 hours, turns each into a display row with the shared time
 * formatter, and publishes the rows with a status message. Selecting a row leads to
 * SendStudentSmsReminder, which looks up the student and texts through SmsClient. Both methods are
 * async void, so callers cannot await them, and their results arrive only through PropertyChanged.
 */
using Instructor.Classes;
using Instructor.Model;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Instructor.ViewModel
{
    /// <summary>
    /// The home page's lessons of the next 24 hours, and the reminder texts sent for them.
    /// </summary>
    public class MainPageViewModel : INotifyPropertyChanged
    {
        private readonly ILessonTimesFunctions _lessonTimesFunctions;
        private List<LessonForDisplay> _lessons;
        private string _displayMessage;

        public MainPageViewModel(ILessonTimesFunctions lessonTimesFunctions)
        {
            _lessonTimesFunctions = lessonTimesFunctions;
        }

        public List<LessonForDisplay> Lessons
        {
            get => _lessons;
            set
            {
                _lessons = value;
                OnPropertyChanged("Lessons");
            }
        }

        public string DisplayMessage
        {
            get => _displayMessage;
            set
            {
                _displayMessage = value;
                OnPropertyChanged("DisplayMessage");
            }
        }

        public async void SetStudentLessonsList()
        {
            List<Lesson> lessons = await App.Database.GetAllLessons(24);
            // Name joins the student name with the formatted start, and DisplayText is the
            // duration with a leading space. Sorting by start puts the soonest lesson first,
            // whatever order the query returns.
            Lessons = lessons.Select(lesson => new LessonForDisplay { Lesson = lesson, Name = lesson.StudentName + " " + _lessonTimesFunctions.GetLessonTimeForDisplay(lesson), DisplayText = " " + _lessonTimesFunctions.GetDuration(lesson) })
                             .OrderBy(x => x.Lesson.StartDateTime)
                             .ToList();
            // Lessons was just set, so Count reflects this load; an empty list shows the
            // no-lessons message.
            DisplayMessage = Lessons.Count == 0 ? "No lessons in the next 24 hours" : "Tap a lesson to text the student a reminder";
        }

        public async void SendStudentSmsReminder(Lesson lesson)
        {
            // The student is fetched by the lesson's StudentId, so the text goes to the number
            // stored on the student row at send time.
            Student student = await App.Database.GetStudent(lesson.StudentId);
            var smsClient = new SmsClient();
            // For a 90-minute lesson the text ends with "for 1 hour 30 minutes".
            var message = $"Hi {student.FirstName}, a reminder of your lesson on {_lessonTimesFunctions.GetLessonTimeForDisplay(lesson)} for {_lessonTimesFunctions.GetDuration(lesson)}";
            smsClient.SendSMS(student.PhoneNumber, message);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
