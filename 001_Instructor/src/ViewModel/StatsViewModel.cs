/*
 * Builds both chart series from one database read. The constructor starts SetStats, which awaits
 * the past lessons and then sets the count and revenue collections. Each setter raises
 * PropertyChanged, so charts bound earlier update once the read finishes. Because SetStats is
 * async void and started from the constructor, both collections stay null until the read
 * completes.
 */
using Instructor.Classes;
using Instructor.Model;
using Syncfusion.SfChart.XForms;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Instructor.ViewModel
{
    /// <summary>
    /// All students' past lessons of the last 12 months as monthly chart points. The chart pages
    /// create it in their XAML, and it loads itself.
    /// </summary>
    public class StatsViewModel : INotifyPropertyChanged
    {
        private readonly IChartPointGenerator _pointsGenerator;
        private ObservableCollection<ChartDataPoint> _lessonsInPastCount;
        private ObservableCollection<ChartDataPoint> _lessonsInPastRevenue;

        public StatsViewModel()
        {
            _pointsGenerator = Factory.GetChartPointsGenerator();
            SetStats();
        }

        public ObservableCollection<ChartDataPoint> LessonsInPastCount
        {
            get => _lessonsInPastCount;
            set
            {
                _lessonsInPastCount = value;
                OnPropertyChanged("LessonsInPastCount");
            }
        }

        public ObservableCollection<ChartDataPoint> LessonsInPastRevenue
        {
            get => _lessonsInPastRevenue;
            set
            {
                _lessonsInPastRevenue = value;
                OnPropertyChanged("LessonsInPastRevenue");
            }
        }

        async void SetStats()
        {
            List<Lesson> pastLessons = await App.Database.GetPastLessons(12);
            // Both series come from the same list, so the count and revenue charts cover the same
            // months.
            LessonsInPastCount = _pointsGenerator.GetChartPointsForPastLessonsCount(pastLessons);
            LessonsInPastRevenue = _pointsGenerator.GetChartPointsForPastLessonsRevenue(pastLessons);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
