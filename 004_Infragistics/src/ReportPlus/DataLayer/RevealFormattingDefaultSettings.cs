/*
 * Sets the default display formats for numbers, currency, dates and date aggregations on top of
 * the base class defaults. The number defaults are no decimal places, grouping separators on, a
 * dollar sign and Auto MK formatting, and the dates use day-month-year patterns.
 */
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer
{
    public class RevealFormattingDefaultSettings : FormattingDefaultSettingsBase
    {
        public RevealFormattingDefaultSettings() 
            : base()
        {
            DefaultDecimalPlaces = 0;
            DefaultGroupingSeparator = true;
            DefaultCurrencySymbol = "$";
            DefaultMkFormat = CPMKFormattingType.Auto;
            DefaultDateTimeFormat = "dd-MMM-yyyy HH:mm";
            DefaultDateFormat = "dd-MMM-yyyy";
            DefaultTimeFormat = "HH:mm:ss";

            DefaultAggregationYearFormat = "yyyy";
            DefaultAggregationSemesterFormat = "yyyy-WW";
            DefaultAggregationQuarterFormat = "yyyy-QQ";
            DefaultAggregationMonthFormat = "MMM-yyyy";
            DefaultAggregationDayFormat = "dd-MMM-yyyy";
            // Hour aggregations keep a literal :00 after the hour, so every value in an hour group
            // shows the same label.
            DefaultAggregationHourFormat = "dd-MMM-yyyy HH:00";
            DefaultAggregationMinuteFormat = "dd-MMM-yyyy HH:mm";
            DefaultAggregationTimeHourFormat = "HH:00";
            DefaultAggregationTimeMinuteFormat = "HH:mm";
            // Week aggregation reuses the day format, so a week is labelled with a date just as a
            // day is.
            DefaultAggregationWeekFormat = DefaultAggregationDayFormat;
        }
    }
}
