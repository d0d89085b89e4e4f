namespace Instructor.Classes
{
    /// <summary>
    /// Gives the pages and view models a new instance of each helper they work through.
    /// </summary>
    public static class Factory
    {
        public static ILessonTimesFunctions GetLessonTimesFunctions()
        {
            return new LessonTimesFunctions();
        }

        public static IColourSelector GetColorSelector()
        {
            return new ColourSelector();
        }

        public static IChartPointGenerator GetChartPointsGenerator()
        {
            return new ChartPointGenerator();
        }

        public static IProgressReportPercentageCalculator GetPercentageCalculator()
        {
            return new ProgressReportPercentageCalculator();
        }
    }
}
