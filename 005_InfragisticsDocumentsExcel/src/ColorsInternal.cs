/*
 * Wraps five System.Drawing.Color values in static read-only properties, so code inside the
 * library reads these colors through one internal class.
 */
namespace Infragistics.Documents.Excel
{
    internal static class ColorsInternal
    {
        public static System.Drawing.Color Black
        {
            get { return System.Drawing.Color.Black; }
        }

        public static System.Drawing.Color Blue
        {
            get { return System.Drawing.Color.Blue; }
        }

        public static System.Drawing.Color Green
        {
            get { return System.Drawing.Color.Green; }
        }

        /// <summary>
        /// Color.Empty is the uninitialized color value, not a named color, so it compares unequal
        /// to Black or White.
        /// </summary>
        public static System.Drawing.Color Empty
        {
            get { return System.Drawing.Color.Empty; }
        }

        public static System.Drawing.Color White
        {
            get { return System.Drawing.Color.White; }
        }
    }
}
