/*
 * A stored learner; its auto-incremented Id is what lessons and section notes carry as StudentId.
 */
namespace Instructor.Model
{
    using SQLite;
    public class Student
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string PhoneNumber { get; set; }
    }
}
