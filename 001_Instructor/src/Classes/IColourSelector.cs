/*
 * Supplies the ARGB colour integer for the lesson being saved.
 */
using System.Threading.Tasks;

namespace Instructor.Classes
{
    public interface IColourSelector
    {
        Task<int> GetColorInt();
    }
}
