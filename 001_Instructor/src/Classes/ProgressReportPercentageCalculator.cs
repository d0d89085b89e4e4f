using System.Linq;
using System.Reflection;
using Instructor.Model;

namespace Instructor.Classes
{
    /// <summary>
    /// Each rating of the report runs from 0 to 5; the progress is the sum of the ratings as a
    /// percentage of every rating at 5.
    /// </summary>
    public class ProgressReportPercentageCalculator : IProgressReportPercentageCalculator
    {
        const int MaxRating = 5;

        static readonly PropertyInfo[] Ratings = typeof(ProgressReport).GetProperties()
            .Where(x => x.PropertyType == typeof(int) && x.Name != nameof(ProgressReport.Id) && x.Name != nameof(ProgressReport.StrudentId))
            .ToArray();

        public double GetProgressPercentage(ProgressReport progressReport)
        {
            int total = Ratings.Sum(x => (int)x.GetValue(progressReport));
            return 100.0 * total / (Ratings.Length * MaxRating);
        }
    }
}
