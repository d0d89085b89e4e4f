/*
 * Drives the lesson screens through the real pages: a student's lesson list, the lesson form, the
 * colour selector and the diary. The helpers walk from home to a student's lessons and wait for
 * the form's student picker to load before choosing a student. They also format times as the app
 * shows them. Tests check list order and texts, storing and deleting with their messages, the
 * form's refusals, the price cap, colour rotation, and diary taps, views and drag-moves. Results
 * are read back from the database.
 */
using System;
using System.Globalization;
using System.Linq;
using FormsHost;
using Instructor.Classes;
using Instructor.Model;
using Instructor.View;
using Instructor.ViewModel;
using Syncfusion.SfSchedule.XForms;
using Xamarin.Forms;
using Xunit;
using static Instructor.Tests.AppDriver;

namespace Instructor.Tests
{
    public class LessonTests
    {
        /// <summary>
        /// Goes from home to the student's details page, then to the lesson list it links to.
        /// </summary>
        static StudentLessonsList OpenLessons(NavigationPage navigation, Student student)
        {
            navigation.OpenStudent(student).Tap("Lessons");
            return navigation.Shown<StudentLessonsList>();
        }

        /// <summary>
        /// The picker's items load asynchronously, so a student can be chosen only after
        /// ItemsSource is set. Single fails if the student is missing or appears twice.
        /// </summary>
        static CreateLessonPage ShownForm(NavigationPage navigation, Student student = null)
        {
            var form = navigation.Shown<CreateLessonPage>();
            var picker = form.Find<Picker>();
            WaitFor(() => picker.ItemsSource != null);
            if (student != null)
                picker.SelectedItem = picker.ItemsSource.OfType<Student>().Single(x => x.Id == student.Id);
            return form;
        }

        /// <summary>
        /// Uses the same pattern as LessonTimesFunctions.GetLessonTimeForDisplay, so expected texts
        /// match the app's.
        /// </summary>
        static string Shown(DateTime time)
        {
            return time.ToString("ddd dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture);
        }

        [Fact]
        public void StudentLessonsAreListedInStartOrder()
        {
            var student = AddStudent("Eve");
            // The expected rows show that a lesson three hours past is left out, while one that
            // began an hour ago is kept.
            AddLesson(student, DateTime.Now.AddHours(-3));
            var later = AddLesson(student, Day(6, 14), hours: 2);
            // Added after the later lesson, so the order check shows sorting by start time.
            var sooner = AddLesson(student, Day(5, 9), hours: 1.5);
            var started = AddLesson(student, DateTime.Now.AddHours(-1));
            var navigation = Start();

            var page = OpenLessons(navigation, student);
            var list = page.Find<ListView>();
            WaitFor(() => list.ItemsSource != null);
            var rows = list.ItemsSource.OfType<LessonForDisplay>().ToList();
            Assert.Equal(new[] { started.Id, sooner.Id, later.Id }, rows.Select(x => x.Lesson.Id));
            Assert.Equal("Eve " + Shown(Day(5, 9)), rows[1].Name);
            Assert.Equal(" 1 hour 30 minutes", rows[1].DisplayText);
            Assert.Equal(" 2 hours", rows[2].DisplayText);

            page.Tap("Add Lesson");
            var form = ShownForm(navigation);
            // Opening the form from a student's list preselects that student.
            WaitFor(() => form.Find<Picker>().SelectedItem is Student selected && selected.Id == student.Id);
        }

        [Fact]
        public void FormStoresAndTextsTheBookingThenDeletesAndTextsTheCancellation()
        {
            var student = AddStudent("Finn", "07700900801");
            var navigation = Start();
            var lessons = OpenLessons(navigation, student);

            lessons.Tap("Add Lesson");
            var form = ShownForm(navigation, student);
            // Cancel returns to the list without storing anything.
            form.Tap("Cancel");
            navigation.Shown<StudentLessonsList>();
            Assert.Empty(Stored(App.Database.GetStudentLessonsAsync(student.Id)));

            lessons.Tap("Add Lesson");
            form = ShownForm(navigation, student);
            form.Find<DatePicker>().Date = Day(2, 0);
            form.Find<TimePicker>(0).Time = new TimeSpan(10, 0, 0);
            form.Find<TimePicker>(1).Time = new TimeSpan(11, 30, 0);
            // A slider value of 30 plus the +0.50 step gives the 30.5 checked below.
            form.Find<Slider>().Value = 30;
            form.Tap("+0.50");
            form.Tap("Update");

            navigation.Shown<StudentLessonsList>();
            var stored = Assert.Single(Stored(App.Database.GetStudentLessonsAsync(student.Id)));
            Assert.Equal((Day(2, 10), Day(2, 10).AddMinutes(90), 30.5, "Finn"), (stored.StartDateTime, stored.EndDateTime, stored.Price, stored.StudentName));
            // The booking text is matched character for character, including the spacing before
            // the date.
            Assert.Equal(("07700900801", $"Hi Finn, your lesson has been booked on  {Shown(Day(2, 10))} for 1 hour 30 minutes"), Platform.Sms.Sent.Last());

            lessons.Select<LessonForDisplay>(x => x.Lesson.Id == stored.Id);
            ShownForm(navigation).Tap("Delete");
            navigation.Shown<StudentLessonsList>();
            // Once the row is deleted, GetStudentLesson returns null.
            Assert.Null(Stored(App.Database.GetStudentLesson(stored.Id)));
            Assert.Equal(("07700900801", $"Hi Finn, your lesson on {Shown(Day(2, 10))} has been cancelled"), Platform.Sms.Sent.Last());
        }

        [Fact]
        public void FormRefusesALessonWithoutStudentInThePastOrEndingBeforeItStarts()
        {
            var student = AddStudent("Gina");
            var navigation = Start();
            var lessons = OpenLessons(navigation, student);

            // Each case starts from a valid lesson three days ahead, 10:00 to 11:00, then applies
            // one change. It expects an alert titled "Lesson not created" with the form still on
            // top.
            void RefusedWith(Action<CreateLessonPage> change)
            {
                lessons.Tap("Add Lesson");
                var form = ShownForm(navigation, student);
                form.Find<DatePicker>().Date = Day(3, 0);
                form.Find<TimePicker>(0).Time = new TimeSpan(10, 0, 0);
                form.Find<TimePicker>(1).Time = new TimeSpan(11, 0, 0);
                change(form);
                var alerts = Platform.Alerts.Count;
                form.Tap("Update");
                WaitFor(() => Platform.Alerts.Count > alerts);
                Assert.Equal("Lesson not created", Platform.Alerts.Last().Title);
                Assert.Same(form, navigation.CurrentPage);
                form.Tap("Cancel");
                navigation.Shown<StudentLessonsList>();
            }

            RefusedWith(form => form.Find<Picker>().SelectedItem = null);
            // Yesterday's date puts the start in the past.
            RefusedWith(form => form.Find<DatePicker>().Date = Day(-1, 0));
            // An end of 09:00 comes before the 10:00 start.
            RefusedWith(form => form.Find<TimePicker>(1).Time = new TimeSpan(9, 0, 0));
            // None of the refused attempts stored a row.
            Assert.Empty(Stored(App.Database.GetStudentLessonsAsync(student.Id)));
        }

        [Fact]
        public void PriceStepsPastOneHundredAreDropped()
        {
            var student = AddStudent("Hugo");
            var navigation = Start();
            OpenLessons(navigation, student).Tap("Add Lesson");
            var form = ShownForm(navigation, student);
            var price = form.Find<Slider>();

            // The steps 25+25+20+20+10 reach exactly 100; the next +0.50 step leaves the value at
            // 100.
            form.Tap("+25");
            form.Tap("+25");
            form.Tap("+20");
            form.Tap("+20");
            form.Tap("+10");
            Assert.Equal(100, price.Value);
            form.Tap("+0.50");
            Assert.Equal(100, price.Value);
        }

        [Fact]
        public void ColourFollowsTheLastLessonsColour()
        {
            // Start sets up the app before the selector reads the last lesson from the database.
            Start();
            var selector = Factory.GetColorSelector();
            // A colour outside the palette, such as a new lesson's 0, gives the first colour.
            var lesson = AddLesson(AddStudent("Iris"), Day(9, 11));
            var first = Stored(selector.GetColorInt());

            lesson.IntColor = first;
            Stored(App.Database.AddUpdateLessonAsync(lesson));
            // With the last lesson now using the first colour, the selector moves on to the next
            // palette entry.
            var second = Stored(selector.GetColorInt());
            Assert.NotEqual(first, second);

            // A value outside the palette gives index -1, and -1 plus 1 wraps back to the first
            // colour.
            lesson.IntColor = 12345;
            Stored(App.Database.AddUpdateLessonAsync(lesson));
            Assert.Equal(first, Stored(selector.GetColorInt()));
        }

        [Fact]
        public void DiaryShowsOpensAddsAndMovesLessons()
        {
            var student = AddStudent("Jack");
            var navigation = Start();
            navigation.CurrentPage.Tap("Diary");
            var diary = navigation.Shown<Diary>();
            var schedule = diary.Find<SfSchedule>();
            Assert.Equal(ScheduleView.WeekView, schedule.ScheduleView);
            // Only the button for the other view is visible, so week view prints just [Month].
            Assert.Equal(new[] { "[Month]" }, diary.Lines().Where(x => x == "[Month]" || x == "[Week]"));
            diary.Tap("Month");
            Assert.Equal(ScheduleView.MonthView, schedule.ScheduleView);
            Assert.Equal(new[] { "[Week]" }, diary.Lines().Where(x => x == "[Month]" || x == "[Week]"));
            diary.Tap("Week");
            Assert.Equal(ScheduleView.WeekView, schedule.ScheduleView);

            // Taps on empty cells at 10:00 and 13:00 each open a one-hour form on that day, and
            // each stores a lesson.
            foreach (var hour in new[] { 10, 13 })
            {
                WaitFor(() => schedule.DataSource != null);
                schedule.TapCell(Day(7, hour));
                var form = ShownForm(navigation, student);
                // The date picker holds the day at midnight, and the time pickers hold the hours.
                Assert.Equal(Day(7, 0), form.Find<DatePicker>().Date);
                Assert.Equal((new TimeSpan(hour, 0, 0), new TimeSpan(hour + 1, 0, 0)), (form.Find<TimePicker>(0).Time, form.Find<TimePicker>(1).Time));
                form.Tap("Update");
                navigation.Shown<Diary>();
            }
            ScheduleAppointment[] Jacks() => schedule.DataSource.OfType<ScheduleAppointment>().Where(x => x.Subject == "Jack").OrderBy(x => x.StartTime).ToArray();
            WaitFor(() => Jacks().Length == 2);
            var appointments = Jacks();
            Assert.Equal(Day(7, 13), appointments[1].StartTime);
            // The second lesson was coloured after the first, so the two colours differ.
            Assert.NotEqual(appointments[0].Color, appointments[1].Color);

            // Tapping inside the 10:00 appointment opens its stored lesson, which still ends at
            // 11:00.
            schedule.TapCell(Day(7, 10).AddMinutes(30));
            var opened = (CreateLessonViewModel)navigation.Shown<CreateLessonPage>().BindingContext;
            Assert.Equal(Day(7, 11), opened.Lesson.EndDateTime);
            var lessonId = opened.Lesson.Id;
            navigation.CurrentPage.Tap("Cancel");
            navigation.Shown<Diary>();

            // Coming back to the diary reloads it, which replaces the appointment objects. Waiting
            // for a new first appointment makes the drag use one from the current load.
            WaitFor(() => Jacks().Length == 2 && Jacks()[0] != appointments[0]);
            // Dropping the one-hour lesson at 15:00 keeps its length, so it ends at 16:00.
            schedule.DragAppointment(Jacks()[0], Day(8, 15));
            WaitFor(() => Stored(App.Database.GetStudentLesson(lessonId)).StartDateTime == Day(8, 15));
            Assert.Equal(Day(8, 16), Stored(App.Database.GetStudentLesson(lessonId)).EndDateTime);

            // Leaving and reopening the diary shows the moved lesson as stored, with the 13:00
            // lesson unchanged.
            navigation.PopAsync();
            navigation.CurrentPage.Tap("Diary");
            schedule = navigation.Shown<Diary>().Find<SfSchedule>();
            WaitFor(() => schedule.DataSource != null);
            Assert.Equal(new[] { Day(7, 13), Day(8, 15) }, Jacks().Select(x => x.StartTime));
        }
    }
}
