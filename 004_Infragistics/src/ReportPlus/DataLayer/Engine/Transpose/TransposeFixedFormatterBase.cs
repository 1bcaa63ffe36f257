/*
 * Date and number formatting for transposed tables, with fixed default date patterns; subclasses
 * supply only FormatNumber.
 */
using System;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Engine.Transpose
{
    internal abstract class TransposeFixedFormatterBase : FixedDateAggregationFormatter
    {
        string defaultDateTimeFormatTranspose = "dd-MMM-yyyy hh:mm:ss";
        string defaultDateHeaderFormatTranspose = "dd-MMM-yyyy";
        string defaultTimeHeaderFormatTranspose = "hh:mm:ss";

        /// <summary>
        /// Date uses a day-month-year pattern, Time a 12-hour time pattern (hh), and any other type
        /// both together.
        /// </summary>
        protected override string GetDefaultDateFormatForType(DashboardDataType type) {
            var format = defaultDateTimeFormatTranspose;
            if (type == DashboardDataType.Date) {
                format = defaultDateHeaderFormatTranspose;
            } else if (type == DashboardDataType.Time) {
                format = defaultTimeHeaderFormatTranspose;
            }

            return format;
        }

        public abstract string FormatNumber(double value);

        /// <summary>
        /// The passed type, formatting and time-zone flag are replaced with DateTime, null and
        /// false for every date.
        /// </summary>
        public override string FormatDate(DateTime value, DashboardDataType type, DateFormattingSpec formatting, bool localTimeZone) {
            return base.FormatDate(value, DashboardDataType.DateTime, null, false);
        }
    }
}
