using System.Globalization;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal static class CalendarUtilities
    {
        public static int GetNumberOfEras(this Calendar calendar)
        {
            return calendar.Eras.Length;
        }

        /// <summary>
        /// Return the culture ID so we can use it in calls that may come back with DBNum text.
        /// </summary>
        /// <param name="culture">The CultureInfo object, or null</param>
        /// <returns>The culture ID, or 0 for culture-independent behavior</returns>
        public static int GetLocaleId(CultureInfo culture)
        {
            // A null culture gives 0, which none of the DBNum locale checks accept.
            return culture == null ? 0 : culture.LCID;
        }
    }
}
