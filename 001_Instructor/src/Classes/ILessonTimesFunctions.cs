/*
 * Formats a lesson's start and length for lists and texts.
 */
using Instructor.Model;

namespace Instructor.Classes
{
    public interface ILessonTimesFunctions
    {
        string GetLessonTimeForDisplay(Lesson lesson);
        string GetDuration(Lesson lesson);
    }
}
