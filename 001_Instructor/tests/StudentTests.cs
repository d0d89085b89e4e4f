/*
 * Tests student handling through the app's pages: adding students and how they are listed, editing
 * details, deleting with a confirmation alert, and the notes pages. Each test seeds data, starts
 * the app and taps through the screens. Results are checked both on screen and in the database.
 * Alerts are answered through Platform.AlertAnswer and recorded in Platform.Alerts.
 */
using System;
using System.Linq;
using FormsHost;
using Instructor.Model;
using Instructor.View;
using Xamarin.Forms;
using Xunit;
using static Instructor.Tests.AppDriver;

namespace Instructor.Tests
{
    public class StudentTests
    {
        [Fact]
        public void AddedStudentsAreListedByFirstName()
        {
            var navigation = Start();
            navigation.CurrentPage.Tap("Students");
            var students = navigation.Shown<StudentsPage>();

            foreach (var (first, phone) in new[] { ("Zara", "07700900201"), ("Adam", "07700900202") })
            {
                ((IMenuItemController)students.ToolbarItems.Single(x => x.Text == "Add Student")).Activate();
                var form = navigation.Shown<CreateStudentPage>();
                form.Find<Entry>(0).Text = first;
                form.Find<Entry>(1).Text = "Smith";
                form.Find<Entry>(2).Text = phone;
                form.Tap("Save");
                navigation.Shown<StudentsPage>();
            }

            var list = students.Find<ListView>();
            // The list reloads after each save, so the test waits until both phone numbers appear.
            // Other students may be listed as well.
            WaitFor(() => list.ItemsSource.OfType<Student>().Count(x => x.PhoneNumber == "07700900201" || x.PhoneNumber == "07700900202") == 2);
            var listed = list.ItemsSource.OfType<Student>().ToList();
            Assert.Contains(listed, x => x.FirstName == "Adam" && x.SecondName == "Smith" && x.PhoneNumber == "07700900202");
            // The full list must already be in ordinal order of first names, compared against a
            // sorted copy of itself.
            Assert.Equal(listed.Select(x => x.FirstName).OrderBy(x => x, StringComparer.Ordinal), listed.Select(x => x.FirstName));
        }

        [Fact]
        public void EditedDetailsShowOnTheDetailsPage()
        {
            var student = AddStudent("Bella", "07700900301");
            var navigation = Start();
            var details = navigation.OpenStudent(student);
            // The details page's labels read first name, second name and phone, in that order.
            Assert.Equal(new[] { "Bella", "Tester", "07700900301" }, Screen.Find<Label>(details).Select(x => x.Text));

            details.Tap("Edit Student Details");
            var form = navigation.Shown<CreateStudentPage>();
            Assert.Equal("07700900301", form.Find<Entry>(2).Text);
            form.Find<Entry>(2).Text = "07700900399";
            form.Tap("Save");

            navigation.Shown<StudentViewPage>();
            // The details page kept from before must show the new phone, and the database must
            // hold it too.
            WaitFor(() => details.Find<Label>(2).Text == "07700900399");
            Assert.Equal("07700900399", Stored(App.Database.GetStudent(student.Id)).PhoneNumber);
        }

        [Fact]
        public void DeleteAsksFirstAndTakesTheFutureLessonsWithTheStudent()
        {
            var student = AddStudent("Carl");
            var past = AddLesson(student, DateTime.Now.AddDays(-3));
            var future = AddLesson(student, DateTime.Now.AddDays(3));
            var navigation = Start();
            var details = navigation.OpenStudent(student);

            // With cancel as the answer, the warning is shown, the student stays stored and the
            // details page stays open.
            Platform.AlertAnswer = false;
            details.Tap("Delete Student");
            Assert.Equal(("Warning", "Are you sure you want to delete this student?"), Platform.Alerts.Last());
            Assert.NotNull(Stored(App.Database.GetStudent(student.Id)));
            Assert.Same(details, navigation.CurrentPage);

            // Accepting deletes the student and the lesson three days ahead but keeps the past
            // one, then returns to the student list.
            Platform.AlertAnswer = true;
            details.Tap("Delete Student");
            var students = navigation.Shown<StudentsPage>();
            Assert.Null(Stored(App.Database.GetStudent(student.Id)));
            Assert.Null(Stored(App.Database.GetStudentLesson(future.Id)));
            Assert.NotNull(Stored(App.Database.GetStudentLesson(past.Id)));
            WaitFor(() => students.Find<ListView>().ItemsSource.OfType<Student>().All(x => x.Id != student.Id));
        }

        [Fact]
        public void NotesAreAddedListedUpdatedAndDeleted()
        {
            var student = AddStudent("Dora");
            var navigation = Start();
            navigation.OpenStudent(student).Tap("Notes");
            var notes = navigation.Shown<StudentNotes>();

            notes.Tap("Add Note");
            var add = navigation.Shown<StudentAddNote>();
            Assert.False(string.IsNullOrEmpty(add.Find<Label>().Text));
            add.Find<Editor>().Text = "Good clutch control";
            add.Tap("Add Note");

            navigation.Shown<StudentNotes>().Select<Note>(x => x.NoteContent == "Good clutch control");
            var view = navigation.Shown<ViewNotePage>();
            var listed = (Note)view.BindingContext;
            Assert.Equal(DateTime.Today, listed.Date.Date);
            view.Find<Editor>().Text = "Needs work on hill starts";
            // The current list source is kept so the wait below can tell when the list has been
            // reloaded.
            var shownBefore = notes.Find<ListView>().ItemsSource;
            using (DatabaseBusy())
            {
                view.Tap("Update");
                // The page stays until the note is stored.
                Assert.Same(view, navigation.CurrentPage);
            }
            // The note tapped is still selected until the list reloads.
            WaitFor(() => notes.Find<ListView>().ItemsSource != shownBefore);

            // Selecting the updated note proves the list shows its new text; the same note is then
            // deleted.
            navigation.Shown<StudentNotes>().Select<Note>(x => x.NoteContent == "Needs work on hill starts");
            view = navigation.Shown<ViewNotePage>();
            // While the database is held busy, the view page must stay open until the delete is
            // stored.
            using (DatabaseBusy())
            {
                view.Tap("Delete");
                Assert.Same(view, navigation.CurrentPage);
            }
            var list = navigation.Shown<StudentNotes>().Find<ListView>();
            WaitFor(() => list.ItemsSource.OfType<Note>().All(x => x.Id != listed.Id));
            // After the delete, the student has no notes left in the database.
            Assert.Empty(Stored(App.Database.GetStudentNotesAsync(student.Id)));
        }
    }
}
