// Stand-in for Syncfusion's SfChart control for Xamarin.Forms, which the package registry does
// not serve. It holds only the members that the Instructor app's XAML and code use, and draws
// nothing: a series keeps the points it is bound to, so a test can read what a chart would show.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Syncfusion.SfChart.XForms
{
    public class SfChart : View
    {
        public SfChart()
        {
            Series = new ObservableCollection<ChartSeries>();
            // A series added after the chart got its context is handed that context too.
            Series.CollectionChanged += (sender, e) => HandOnBindingContext();
        }

        public ChartTitle Title { get; set; }

        public ChartAxis PrimaryAxis { get; set; }

        public ChartAxis SecondaryAxis { get; set; }

        public ObservableCollection<ChartSeries> Series { get; }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            HandOnBindingContext();
        }

        void HandOnBindingContext()
        {
            foreach (var series in Series)
            {
                SetInheritedBindingContext(series, BindingContext);
            }
        }
    }

    public class ChartTitle
    {
        public string Text { get; set; }

        public Color TextColor { get; set; }
    }

    public abstract class ChartAxis
    {
    }

    public class CategoryAxis : ChartAxis
    {
    }

    public class NumericalAxis : ChartAxis
    {
    }

    public abstract class ChartSeries : BindableObject
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ChartSeries));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }
    }

    public class ColumnSeries : ChartSeries
    {
    }

    public class ChartDataPoint
    {
        public ChartDataPoint(object xValue, double yValue)
        {
            XValue = xValue;
            YValue = yValue;
        }

        public object XValue { get; set; }

        public double YValue { get; set; }
    }
}
