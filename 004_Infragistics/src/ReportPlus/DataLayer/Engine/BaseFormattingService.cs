/*
 * Supplies default formatting specs and date format strings by asking
 * FormattingDefaultSettings.AppInstance() on every call. All actual formatting of numbers, dates,
 * aggregated dates and fiscal periods is left abstract. The two static helpers can be called
 * without a service instance. The two virtual methods read the same settings, but a subclass may
 * override them.
 */
using System;
using Infragistics.ReportPlus.Core.FrameworkUtil;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// Base of the formatting services: the default specs and formats come from the application's
    /// formatting default settings; subclasses format the values.
    /// </summary>
    public abstract class BaseFormattingService : IFormattingService
    {
        /// <summary>
        /// Returns only the DateFormat string of the aggregation spec. Because it is static, it
        /// reads the settings directly and ignores any subclass override of
        /// GetDefaultDateAggregationFormattingSpec.
        /// </summary>
        public static string GetDefaultDateAggregationFormat(DashboardDataType type, DashboardDateAggregationType aggregation)
        {
            return FormattingDefaultSettings.AppInstance().GetDefaultDateAggregationFormattingSpec(type, aggregation).DateFormat;
        }

        /// <summary>
        /// Also static, so an override of GetDefaultFormattingSpec in a subclass has no effect on
        /// this result.
        /// </summary>
        public static string GetDefaultDateFormatForType(DashboardDataType type)
        {
            return FormattingDefaultSettings.AppInstance().GetDefaultDateFormat(type);
        }

        /// <summary>
        /// Nothing is cached here; a change to the application's settings shows up on the next
        /// call.
        /// </summary>
        public virtual FormattingSpec GetDefaultFormattingSpec(DashboardDataType type)
        {
            return FormattingDefaultSettings.AppInstance().GetDefaultFormattingSpec(type);
        }

        public virtual DateFormattingSpec GetDefaultDateAggregationFormattingSpec(DashboardDataType type, DashboardDateAggregationType aggregation)
        {
            return FormattingDefaultSettings.AppInstance().GetDefaultDateAggregationFormattingSpec(type, aggregation);
        }

        public abstract string FormatNumber(double value, NumberFormattingSpec formatting, bool ignoreMkFormatting);

        public abstract string FormatDate(DateTime value, DashboardDataType type, DateFormattingSpec formatting, bool localTimeZone);

        public abstract string FormatAggregatedDate(DateTime value, DashboardDataType type, DashboardDateAggregationType aggregation, DateFormattingSpec formattingSpec);

        public abstract string FormatFiscalYear(int year);

        public abstract string FormatFiscalSemester(int year, int semester);

        public abstract string FormatFiscalQuarter(int year, int quarter);
    }
}
