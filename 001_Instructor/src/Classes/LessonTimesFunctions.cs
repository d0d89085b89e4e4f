using System.Collections.Generic;
using System.Globalization;
using Instructor.Model;

namespace Instructor.Classes
{
    /// <summary>
    /// The texts that the lesson lists and the text messages show for a lesson's time.
    /// </summary>
    public class LessonTimesFunctions : ILessonTimesFunctions
    {
        /// <summary>
        /// The start day, date and time of day, for example "Tue 15/12/2026 10:00".
        /// </summary>
        public string GetLessonTimeForDisplay(Lesson lesson)
        {
            return lesson.StartDateTime.ToString("ddd dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// End minus start in hours and minutes, for example "1 hour 30 minutes" or "2 hours".
        /// </summary>
        public string GetDuration(Lesson lesson)
        {
            var duration = lesson.EndDateTime - lesson.StartDateTime;
            int hours = (int)duration.TotalHours;
            int minutes = duration.Minutes;

            var parts = new List<string>();
            if (hours != 0)
                parts.Add(hours + (hours == 1 ? " hour" : " hours"));
            if (minutes != 0 || hours == 0)
                parts.Add(minutes + (minutes == 1 ? " minute" : " minutes"));
            return string.Join(" ", parts);
        }
    }
}
