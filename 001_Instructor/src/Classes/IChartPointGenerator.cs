/*
 * Turns lessons into monthly chart series, one counting lessons and one summing their prices.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Instructor.Model;
using Syncfusion.SfChart.XForms;

namespace Instructor.Classes
{
    public interface IChartPointGenerator
    {
        ObservableCollection<ChartDataPoint> GetChartPointsForPastLessonsCount(List<Lesson> lessons);
        ObservableCollection<ChartDataPoint> GetChartPointsForPastLessonsRevenue(List<Lesson> lessons);
    }
}
