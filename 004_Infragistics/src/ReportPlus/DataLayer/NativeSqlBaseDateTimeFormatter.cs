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
        private readonly string dateTimeFormat;
        private readonly string dateFormat;
        private readonly string timeFormat;

        public NativeSqlBaseDateTimeFormatter()
            : this(null, null, null)
        {
        }

        /// <summary>
        /// A null format keeps the default one.
        /// </summary>
        public NativeSqlBaseDateTimeFormatter(string dateTimeFormat, string dateFormat, string timeFormat)
        {
            this.dateTimeFormat = dateTimeFormat ?? "yyyy-MM-dd HH:mm:ss";
            this.dateFormat = dateFormat ?? "yyyy-MM-dd";
            this.timeFormat = timeFormat ?? "HH:mm:ss";
        }

        public virtual string FormatDate(DateTime value)
        {
            return value.ToString(dateFormat, CultureInfo.InvariantCulture);
        }

        public virtual string FormatDateTime(DateTime value)
        {
            return value.ToString(dateTimeFormat, CultureInfo.InvariantCulture);
        }

        public virtual string FormatTime(DateTime value)
        {
            return value.ToString(timeFormat, CultureInfo.InvariantCulture);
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
