/*
 * Pairs a lesson with a title, settable only within this assembly.
 */
namespace Instructor.Model
{
    using SQLite;

    public class LessonsListModel
    {
        public Lesson Lesson { get; internal set; }
        public string Title { get; internal set; }
        public LessonsListModel()
        {
        }
    }
}
