/*
 * Formats plain and aggregated date values as text with the invariant culture, choosing the format
 * pattern from the spec, the aggregation or the column type and the helper from the column type.
 */
using Infragistics.ReportPlus.DashboardModel;
using System;
using System.Globalization;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    internal class FixedDateAggregationFormatter : FixedDateAggregationFormatterBase
    {
        public override string FormatAggregatedDate(DateTime value, DashboardDataType type, 
            DashboardDateAggregationType aggregation)
        {
            var dateFormat = GetDefaultDateAggregationFormat(type, aggregation); 
            
            // Semester and Quarter buckets are written as a full date in place of the base
            // default, so a bucket whose value is 1 April 2020 becomes "2020-04-01".
            if (aggregation == DashboardDateAggregationType.Semester ||
                aggregation == DashboardDateAggregationType.Quarter)
            {
                dateFormat = "yyyy-MM-dd";
            }

            CultureInfo culture = CultureInfo.InvariantCulture;

            return FormatDate(value, type, dateFormat, culture);
        }

        public override string FormatDate(DateTime value, DashboardDataType type,
            DateFormattingSpec formatting, bool localTimeZone)
        {
            // Without a spec or a DateFormat, the type's default pattern is used. localTimeZone is
            // not consulted, so the value is formatted exactly as given.
            var dateFormat = formatting?.DateFormat ?? GetDefaultDateFormatForType(type);
            CultureInfo culture = CultureInfo.InvariantCulture;

            return FormatDate(value, type, dateFormat, culture);
        }

        private string FormatDate(DateTime value, DashboardDataType type, string dateFormat, CultureInfo culture)
        {
            switch (type)
            {
                case DashboardDataType.DateTime:
                    return TypeHelperDateTime.ToString(value, dateFormat, culture);
                case DashboardDataType.Time:
                    return TypeHelperTime.ToString(value, dateFormat, culture);
                case DashboardDataType.Date:
                    return TypeHelperDate.ToString(value, dateFormat, culture);
                // Types other than DateTime, Time and Date fall back to DateTime.ToString, which
                // uses the current culture rather than the invariant one passed in.
                default:
                    return value.ToString();
            }
        }
    }
}
