/*
 * Defines a SQLite-mapped lesson, keyed by an auto-incremented Id and linked to a student through
 * StudentId, plus a wrapper that pairs a lesson with display strings.
 */
namespace Instructor.Model
{
    using System;
    using SQLite;
    public class Lesson
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int StudentId { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public string StudentName { get; set; }
        public double Price { get; set; }
        public int IntColor { get; set; }
    }

    public class LessonForDisplay
    {
        public Lesson Lesson { get; set; }
        public string DisplayText { get; set; }
        public string Name { get; set; }
    }
}
