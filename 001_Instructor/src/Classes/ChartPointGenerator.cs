/*
 * Groups lessons by the month they start in and makes one chart point per group, with the value
 * supplied by the caller. Both public methods share GetMonthlyPoints and differ only in that
 * value: the month's lesson count or the sum of its prices. An empty list gives an empty
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Instructor.Model;
using Syncfusion.SfChart.XForms;

namespace Instructor.Classes
{
    /// <summary>
    /// One chart point per calendar month that has lessons, in month order, labelled like
    /// "Nov 2026".
    /// </summary>
    public class ChartPointGenerator : IChartPointGenerator
    {
        public ObservableCollection<ChartDataPoint> GetChartPointsForPastLessonsCount(List<Lesson> lessons)
        {
            return GetMonthlyPoints(lessons, monthLessons => monthLessons.Count());
        }

        public ObservableCollection<ChartDataPoint> GetChartPointsForPastLessonsRevenue(List<Lesson> lessons)
        {
            return GetMonthlyPoints(lessons, monthLessons => monthLessons.Sum(x => x.Price));
        }

        ObservableCollection<ChartDataPoint> GetMonthlyPoints(List<Lesson> lessons, Func<IEnumerable<Lesson>, double> value)
        {
            // Keying on the first day of the month merges all days of one month, and sorting on
            // that DateTime key puts months of different years in time order, not label order.
            var points = lessons.GroupBy(x => new DateTime(x.StartDateTime.Year, x.StartDateTime.Month, 1))
                                .OrderBy(x => x.Key)
                                .Select(x => new ChartDataPoint(x.Key.ToString("MMM yyyy", CultureInfo.InvariantCulture), value(x)));
            return new ObservableCollection<ChartDataPoint>(points);
        }
    }
}
