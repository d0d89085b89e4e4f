using System;
using System.Threading.Tasks;

namespace Instructor.Classes
{
    /// <summary>
    /// Picks the diary colour of the lesson being saved: the palette colour after the last
    /// lesson's, so that neighbouring lessons differ.
    /// </summary>
    public class ColourSelector : IColourSelector
    {
        // ARGB: blue, green, orange, purple, red.
        static readonly int[] Palette = { unchecked((int)0xFF2196F3), unchecked((int)0xFF4CAF50), unchecked((int)0xFFFF9800), unchecked((int)0xFF9C27B0), unchecked((int)0xFFF44336) };

        public async Task<int> GetColorInt()
        {
            var lastLesson = await App.Database.GetLastLesson();
            // A colour not in the palette, such as the 0 of an empty table's new Lesson, gives
            // index -1 and so the first colour.
            int index = Array.IndexOf(Palette, lastLesson.IntColor);
            return Palette[(index + 1) % Palette.Length];
        }
    }
}
