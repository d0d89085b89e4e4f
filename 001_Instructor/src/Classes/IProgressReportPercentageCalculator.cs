/*
 * Scores a progress report as a percentage from 0 to 100.
 */
using Instructor.Model;

namespace Instructor.Classes
{
    public interface IProgressReportPercentageCalculator
    {
        double GetProgressPercentage(ProgressReport progressReport);
    }
}
