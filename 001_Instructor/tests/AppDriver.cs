using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using FormsHost;
using Instructor;
using Instructor.Model;
using Instructor.View;
using SQLite;
using Xamarin.Forms;
using Xunit;

// Application.Current, Device and MessagingCenter are global to the process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Instructor.Tests
{
    /// <summary>
    /// Starts the app as FormsHost does and drives its pages as a user would.
    /// </summary>
    static class AppDriver
    {
        [ModuleInitializer]
        internal static void PointDataFolderAtTemp()
        {
            // The database opens on the local application data folder, so it must point at a
            // fresh folder before the first test touches App.Database.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "instructor-tests-" + Guid.NewGuid()));
        }

        public static NavigationPage Start()
        {
            Platform.Init();
            var app = new App();
            Platform.Start(app);
            return (NavigationPage)app.MainPage;
        }

        /// <summary>
        /// Async OnAppearing handlers end later, so their results are waited for while the main
        /// thread runs what they hand back to it.
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            Assert.True(Platform.RunUntil(condition, TimeSpan.FromSeconds(10)), "timed out waiting");
        }

        /// <summary>
        /// The result of a database call, waited for as the main thread waits.
        /// </summary>
        public static T Stored<T>(Task<T> query)
        {
            WaitFor(() => query.IsCompleted);
            return query.Result;
        }

        /// <summary>
        /// Holds the app's database connection, as slow storage would, until disposed.
        /// </summary>
        public static IDisposable DatabaseBusy()
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Instructor.db3");
            return new SQLiteAsyncConnection(path).GetConnection().Lock();
        }

        public static T Shown<T>(this NavigationPage navigation) where T : Page
        {
            WaitFor(() => navigation.CurrentPage is T);
            return (T)navigation.CurrentPage;
        }

        public static T Find<T>(this Page page, int index = 0) where T : Element
        {
            return Screen.Find<T>(page).ElementAt(index);
        }

        public static void Tap(this Page page, string buttonText)
        {
            Screen.Find<Button>(page).First(x => x.Text == buttonText && x.IsVisible).SendClicked();
        }

        /// <summary>
        /// Selects the first row that the list shows once the condition holds for it.
        /// </summary>
        public static void Select<T>(this Page page, Func<T, bool> condition)
        {
            var list = page.Find<ListView>();
            WaitFor(() => list.ItemsSource?.OfType<T>().Any(condition) == true);
            list.SelectedItem = list.ItemsSource.OfType<T>().First(condition);
        }

        /// <summary>
        /// Home, then Students, then the student's details page.
        /// </summary>
        public static StudentViewPage OpenStudent(this NavigationPage navigation, Student student)
        {
            navigation.PopToRootAsync();
            navigation.CurrentPage.Tap("Students");
            navigation.Shown<StudentsPage>().Select<Student>(x => x.Id == student.Id);
            var details = navigation.Shown<StudentViewPage>();
            WaitFor(() => details.Find<Label>().Text == student.FirstName);
            return details;
        }

        public static string[] Lines(this Page page)
        {
            return Screen.Lines(page).ToArray();
        }

        public static Student AddStudent(string firstName, string phoneNumber = "07700900000")
        {
            var student = new Student { FirstName = firstName, SecondName = "Tester", PhoneNumber = phoneNumber };
            App.Database.SaveStudentAsync(student).Wait();
            return student;
        }

        public static Lesson AddLesson(Student student, DateTime start, double hours = 1, double price = 30)
        {
            var lesson = new Lesson { StudentId = student.Id, StudentName = student.FirstName, StartDateTime = start, EndDateTime = start.AddHours(hours), Price = price };
            App.Database.AddUpdateLessonAsync(lesson).Wait();
            return lesson;
        }

        /// <summary>
        /// Today's date plus the given days, at the given hour.
        /// </summary>
        public static DateTime Day(int days, int hour)
        {
            return DateTime.Today.AddDays(days).AddHours(hour);
        }
    }
}
