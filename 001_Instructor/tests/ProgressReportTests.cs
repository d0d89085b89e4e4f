/*
 * Drives the student progress report through the running app, then checks the percentage maths on
 * its own. The page tests open the report with OpenReport. Ratings are set on steppers and section
 * notes through the comment page. Storage is checked in the database and by opening the report
 * again.
 */
using System.Linq;
using Instructor.Classes;
using Instructor.Model;
using Instructor.View;
using Instructor.ViewModel;
using Xamarin.Forms;
using Xunit;
using static Instructor.Tests.AppDriver;

namespace Instructor.Tests
{
    public class ProgressReportTests
    {
        /// <summary>
        /// Waits until the view model holds this student's report, which is null until loaded, so
        /// the controls read afterwards show stored values.
        /// </summary>
        static StudentProgressReport OpenReport(NavigationPage navigation, Student student)
        {
            navigation.OpenStudent(student).Tap("Progress Report");
            var report = navigation.Shown<StudentProgressReport>();
            WaitFor(() => ((StudentProgressReportViewModel)report.BindingContext).ProgressReport?.StrudentId == student.Id);
            return report;
        }

        [Fact]
        public void RatingsSetThePercentageAndAreKept()
        {
            var student = AddStudent("Olga");
            var navigation = Start();
            var report = OpenReport(navigation, student);
            var percentage = report.Find<Label>();

            report.Find<Stepper>(0).Value = 5;
            report.Find<Stepper>(48).Value = 3;
            Assert.Equal("Progress 3%", percentage.Text);
            // The expected value is the rating sum as a percentage of 245: (5 + 3) × 100 / 245 ≈
            // 3.27, which the label shows as 3%.
            Assert.Equal(800.0 / 245, ((StudentProgressReportViewModel)report.BindingContext).PercentageProgress, 6);
            WaitFor(() => Stored(App.Database.GetProgressReportByStudentId(student.Id)).Progress_ShowMeTellme == 3);

            report = OpenReport(navigation, student);
            WaitFor(() => report.Find<Label>().Text == "Progress 3%");
            Assert.Equal(new[] { 5.0, 3.0 }, new[] { report.Find<Stepper>(0).Value, report.Find<Stepper>(48).Value });
        }

        [Fact]
        public void SectionNotesAreSavedShownAndEdited()
        {
            var student = AddStudent("Pete");
            var navigation = Start();
            var report = OpenReport(navigation, student);
            var note = report.Find<Label>(2);
            Assert.False(note.IsVisible);

            // The first pass adds the Basic note and the second overwrites it. The third label is
            // hidden before any note exists and must then show each text.
            foreach (var text in new[] { "Check mirrors", "Mirrors fine" })
            {
                report.Find<Button>(0).SendClicked();
                var comment = navigation.Shown<ProgressReportSectionComment>();
                Assert.Equal("Basic", comment.Title);
                var editor = comment.Find<Editor>();
                WaitFor(() => ((ProgressReportSectionCommentViewModel)comment.BindingContext).SectionNote != null);
                editor.Text = text;
                comment.Tap("Add Note");
                navigation.Shown<StudentProgressReport>();
                // The report and its label are found again, so the check reads the page now shown.
                report = (StudentProgressReport)navigation.CurrentPage;
                note = report.Find<Label>(2);
                WaitFor(() => note.Text == text && note.IsVisible);
            }

            report.Find<Button>(0).SendClicked();
            var reopened = navigation.Shown<ProgressReportSectionComment>();
            WaitFor(() => reopened.Find<Editor>().Text == "Mirrors fine");
            Assert.Equal("Mirrors fine", Stored(App.Database.GetSectionNote("Basic", student.Id)).Note);
        }

        [Fact]
        public void PercentageIsTheRatingsShareOfAllAtFive()
        {
            var calculator = Factory.GetPercentageCalculator();
            var allAtFive = new ProgressReport { Id = 3, StrudentId = 4 };
            // Every int property of the view model counts as a rating, and the same-named
            // ProgressReport property is set to 5. Each name must exist there, or GetProperty
            // returns null and the loop throws.
            foreach (var rating in typeof(StudentProgressReportViewModel).GetProperties().Where(x => x.PropertyType == typeof(int)))
                typeof(ProgressReport).GetProperty(rating.Name).SetValue(allAtFive, 5);

            Assert.Equal(0, calculator.GetProgressPercentage(new ProgressReport { Id = 3, StrudentId = 4 }));
            Assert.Equal(100, calculator.GetProgressPercentage(allAtFive));
            // Three ratings of 5 sum to 15, and 15 × 100 / 245 scaled by 245 / 30 gives 50.
            Assert.Equal(50, calculator.GetProgressPercentage(new ProgressReport { Cockpitdrills = 5, Coordination = 5, ReverseBayParking_Control = 5 }) * 245 / 30);
        }
    }
}
