using System;
using System.Globalization;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Writes dates, date-times and times as the text of SQL literals (ISO order, invariant
    /// culture).
    /// </summary>
    public class NativeSqlBaseDateTimeFormatter
    {
        public virtual string FormatDate(DateTime value)
        {
            return value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        public virtual string FormatDateTime(DateTime value)
        {
            return value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public virtual string FormatTime(DateTime value)
        {
            return value.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Formats that SQLite's date functions (strftime) read.
    /// </summary>
    public class NativeSqliteDateTimeFormatter : NativeSqlBaseDateTimeFormatter
    {
        public override string FormatDateTime(DateTime value)
        {
            return value.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
        }
    }
}
