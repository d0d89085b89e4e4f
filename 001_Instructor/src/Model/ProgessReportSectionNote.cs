/*
 * Stores a student's note text under a SectionName in a SQLite table, with an auto-incremented Id.
 */
namespace Instructor.Model
{
    using SQLite;

    public class ProgessReportSectionNote
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int StudentId { get; set; }
        public string Note { get; set; }
        public string SectionName { get; set; }
    }
}
