/*
 * Checks the home page end to end. One test runs Program.Main with the console captured and reads
 * the printed page. The other selects a lesson row and waits for the text the platform records.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using FormsHost;
using Instructor.Model;
using Xunit;
using static Instructor.Tests.AppDriver;

namespace Instructor.Tests
{
    public class HomeTests
    {
        [Fact]
        public void StartPrintsTheHomePageWithTheNextLessons()
        {
            var student = AddStudent("Hannah");
            var soon = DateTime.Now.AddHours(3);
            AddLesson(student, soon.AddHours(2), hours: 2);
            // Added after the later lesson, so the checks below show that the page sorts by start
            // rather than by insertion.
            AddLesson(student, soon, hours: 1.5);
            // Thirty hours ahead is outside the 24-hour window, so only two Hannah rows are
            // expected.
            AddLesson(student, DateTime.Now.AddHours(30));

            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try { Program.Main(); } finally { Console.SetOut(console); }

            var lines = output.ToString().Split(Environment.NewLine);
            Assert.Equal(new[] { "Home", "[Students]", "[Diary]", "[Stats]", "Tap a lesson to text the student a reminder" }, lines.Take(5));
            var hannah = lines.Where(x => x.StartsWith("Hannah ")).ToList();
            Assert.Equal(2, hannah.Count);
            Assert.Equal("Hannah " + soon.ToString("ddd dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture), hannah[0]);
            // The five spaces are the printed indentation plus DisplayText's own leading space; 90
            // minutes reads as "1 hour 30 minutes".
            Assert.Equal("     1 hour 30 minutes", lines[Array.IndexOf(lines, hannah[0]) + 1]);
            Assert.Equal("     2 hours", lines[Array.IndexOf(lines, hannah[1]) + 1]);
        }

        [Fact]
        public void SelectingALessonTextsTheStudentAReminder()
        {
            var student = AddStudent("Ivan", "07700900111");
            var lesson = AddLesson(student, DateTime.Now.AddHours(5));
            var home = Start().CurrentPage;

            home.Select<LessonForDisplay>(x => x.Lesson.Id == lesson.Id);

            // The text is sent only after an awaited student lookup, so the test waits for the
            // recorded message instead of checking at once.
            WaitFor(() => Platform.Sms.Sent.Any(x => x.PhoneNumber == "07700900111"));
            var text = Platform.Sms.Sent.Last(x => x.PhoneNumber == "07700900111").Message;
            Assert.Contains("Ivan", text);
            Assert.Contains(lesson.StartDateTime.ToString("ddd dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture), text);
        }
    }
}
