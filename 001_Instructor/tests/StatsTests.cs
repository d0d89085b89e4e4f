/*
 * Checks the lesson-count and revenue charts, both on the app-wide Stats page and on a student's
 * stats page, and checks the chart-point generator directly. Lessons are dated relative to today
 * with MonthsAgo, and Label gives the month text the charts use. ChartOn opens a chart page, reads
 * its points and goes back, so charts can be read one after another from the same page.
 */
using System;
using System.Globalization;
using System.Linq;
using Instructor.Classes;
using Instructor.Model;
using Instructor.View;
using Syncfusion.SfChart.XForms;
using Xamarin.Forms;
using Xunit;
using static Instructor.Tests.AppDriver;

namespace Instructor.Tests
{
    public class StatsTests
    {
        /// <summary>
        /// Day must exist in that month; the days used here are at most 20, so every month has
        /// them.
        /// </summary>
        static DateTime MonthsAgo(int months, int day)
        {
            var month = DateTime.Today.AddMonths(-months);
            return new DateTime(month.Year, month.Month, day, 10, 0, 0);
        }

        static string Label(DateTime time)
        {
            return time.ToString("MMM yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns each point as its month label and value, after popping back to the page the
        /// button was on.
        /// </summary>
        static (object, double)[] ChartOn(NavigationPage navigation, string button)
        {
            navigation.CurrentPage.Tap(button);
            var series = navigation.CurrentPage.Find<SfChart>().Series.Single();
            WaitFor(() => series.ItemsSource != null);
            navigation.PopAsync();
            return series.ItemsSource.OfType<ChartDataPoint>().Select(x => (x.XValue, x.YValue)).ToArray();
        }

        [Fact]
        public void MonthlyChartsCountAllStudentsPastLessons()
        {
            var kate = AddStudent("Kate");
            var liam = AddStudent("Liam");
            // Month −11 has 40, and month −10 has 30 + 35 = 65 from two lessons; the lesson 14
            // months back must get no point at all.
            AddLesson(kate, MonthsAgo(11, 5), price: 40);
            AddLesson(kate, MonthsAgo(10, 3), price: 30);
            AddLesson(liam, MonthsAgo(10, 20), price: 35);
            AddLesson(liam, MonthsAgo(14, 20), price: 50);
            var navigation = Start();
            navigation.CurrentPage.Tap("Stats");
            navigation.Shown<Stats>();

            var months = new object[] { Label(MonthsAgo(11, 1)), Label(MonthsAgo(10, 1)) };
            var count = ChartOn(navigation, "Monthly Lesson Count");
            // Only these two months are compared, so points from other lessons in the database do
            // not affect the check.
            Assert.Equal(new[] { (months[0], 1.0), (months[1], 2.0) }, count.Where(x => months.Contains(x.Item1)));
            Assert.DoesNotContain(count, x => Equals(x.Item1, Label(MonthsAgo(14, 1))));
            var revenue = ChartOn(navigation, "Monthly Revenue");
            Assert.Equal(new[] { (months[0], 40.0), (months[1], 65.0) }, revenue.Where(x => months.Contains(x.Item1)));
        }

        [Fact]
        public void StudentStatsShowTotalsAndMonthlyCharts()
        {
            var mia = AddStudent("Mia");
            AddLesson(mia, MonthsAgo(5, 8), price: 30);
            AddLesson(mia, MonthsAgo(4, 2), price: 20);
            AddLesson(mia, MonthsAgo(4, 9), price: 25);
            // This lesson is left out of both totals: three lessons and 30 + 20 + 25 = 75.
            AddLesson(mia, Day(3, 10), price: 99);
            var navigation = Start();

            // A student without lessons shows 0 and 0. The loop ends on Mia's stats page, where
            // the charts below are opened.
            foreach (var (student, total, revenue) in new[] { (AddStudent("Noah"), "0", "0"), (mia, "3", "75") })
            {
                navigation.OpenStudent(student).Tap("Stats");
                var stats = navigation.Shown<ViewStudentStats>();
                WaitFor(() => stats.Find<Label>(1).Text == total && stats.Find<Label>(3).Text == revenue);
            }

            var months = new object[] { Label(MonthsAgo(5, 1)), Label(MonthsAgo(4, 1)) };
            // Here the whole chart is compared: one lesson then two, with revenue 30 then 20 + 25
            // = 45.
            Assert.Equal(new[] { (months[0], 1.0), (months[1], 2.0) }, ChartOn(navigation, "Monthly Lesson Count"));
            Assert.Equal(new[] { (months[0], 30.0), (months[1], 45.0) }, ChartOn(navigation, "Monthly Revenue"));
        }

        [Fact]
        public void ChartPointsGroupByCalendarMonthInOrder()
        {
            var lessons = new[] { (2026, 1, 10.0), (2025, 12, 20.0), (2025, 1, 30.0), (2026, 1, 5.0) }
                .Select(x => new Lesson { StartDateTime = new DateTime(x.Item1, x.Item2, 15, 9, 0, 0), Price = x.Item3 })
                .ToList();
            var generator = Factory.GetChartPointsGenerator();

            var count = generator.GetChartPointsForPastLessonsCount(lessons);
            var revenue = generator.GetChartPointsForPastLessonsRevenue(lessons);

            // Points are in date order, where a sort by text would put Dec 2025 before Jan 2025,
            // and January of two years stays apart. The two Jan 2026 lessons make a count of 2 and
            // revenue of 10 + 5 = 15.
            Assert.Equal(new object[] { "Jan 2025", "Dec 2025", "Jan 2026" }, count.Select(x => x.XValue));
            Assert.Equal(new[] { 1.0, 1, 2 }, count.Select(x => x.YValue));
            Assert.Equal(new[] { 30.0, 20, 15 }, revenue.Select(x => x.YValue));
        }
    }
}
