/*
 * Stores a dated text note for a student in SQLite, with an auto-incremented Id.
 */
namespace Instructor.Model
{
    using System;
    using SQLite;
    public class Note
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string NoteContent { get; set; }
        public DateTime Date { get; set; }
        public int StudentId { get; set; }
    }
}
