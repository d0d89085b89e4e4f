/*
 * Gathers one student's past lessons from the database and derives totals and chart series from
 * them for binding. SetStats must finish before SetStatsForTotals or either graph method runs,
 * because those read PastLessons, which stays null until then. The injected point generator turns
 * the lesson list into ChartDataPoint collections, and every bindable setter skips its change
 * event when the new value equals the stored one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Instructor.Annotations;
using Instructor.Classes;
using Instructor.Model;
using Syncfusion.SfChart.XForms;

namespace Instructor.ViewModel
{
    public class StudentStatsViewModel : INotifyPropertyChanged
    {
        private readonly IChartPointGenerator _pointsGenerator;

        /// <summary>
        /// Keeps the student and generator as given. No data is loaded here, so PastLessons is null
        /// until SetStats completes.
        /// </summary>
        public StudentStatsViewModel(Student student, IChartPointGenerator pointsGenerator)
        {
            _pointsGenerator = pointsGenerator;
            Student = student;
        }

        public Student Student { get; set; }

        public List<Lesson> PastLessons { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the setters below call
        /// OnPropertyChanged() with no argument.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public async Task SetStats()
        {
            await SetPastLessons();
        }

        private ObservableCollection<ChartDataPoint> _lessonsInPastRevenue;
        public ObservableCollection<ChartDataPoint> LessonsInPastRevenue
        {
            get { return _lessonsInPastRevenue; }
            set
            {
                // ObservableCollection compares by reference here, so only assigning the very same
                // instance is skipped.
                if (Equals(value, _lessonsInPastRevenue)) return;
                _lessonsInPastRevenue = value;
                OnPropertyChanged();
            }
        }

        public void SetMonthlyGraphTotalRevenue()
        {
            LessonsInPastRevenue = _pointsGenerator.GetChartPointsForPastLessonsRevenue(PastLessons);
        }

        private ObservableCollection<ChartDataPoint> _lessonsInPastCount;
        public ObservableCollection<ChartDataPoint> LessonsInPastCount
        {
            get { return _lessonsInPastCount; }
            set
            {
                if (Equals(value, _lessonsInPastCount)) return;
                _lessonsInPastCount = value;
                OnPropertyChanged();
            }
        }

        public void SetMontlyGraphLessonsInPastCount()
        {
            LessonsInPastCount = _pointsGenerator.GetChartPointsForPastLessonsCount(PastLessons);
        }

        async Task SetPastLessons()
        {
            PastLessons = await App.Database.GetAllPastLessonsForStudent(Student);
        }

        private double _totalRevenue;
        private int _totalLessonCount;

        /// <summary>
        /// Counts and sums the loaded lessons; an empty list gives 0 and 0. For example, lessons
        /// priced 30 and 25 give TotalLessonCount 2 and TotalRevenue 55.
        /// </summary>
        public void SetStatsForTotals()
        {
            TotalLessonCount = PastLessons.Count;
            TotalRevenue = PastLessons.Sum(x => x.Price);
        }

        public int TotalLessonCount
        {
            get
            {
                return _totalLessonCount;
            }
            set
            {
                if (value == _totalLessonCount) return;
                _totalLessonCount = value;
                OnPropertyChanged();
            }
        }

        public double TotalRevenue
        {
            get
            {
                return _totalRevenue;
            }
            set
            {
                // An exact double comparison: only a bit-identical total skips the change event.
                if (value.Equals(_totalRevenue)) return;
                _totalRevenue = value;
                OnPropertyChanged();
            }
        }

    }
}
