/*
 * Turns the text tokens stored for dashboard settings back into enum values, with one static
 * method per enum that takes a string and returns the matching member. Each method tests the input
 * against literal spellings in sequence with string equality, which in C# is ordinal and
 * case-sensitive, so "column" or " Column" does not match "Column". Most methods never fail: null,
 * empty and unknown strings all fall to a fixed fallback member, so a misspelled setting quietly
 * becomes that default. Three methods instead throw for anything unmatched, so their callers must
 * guarantee or handle bad input. The methods keep no state and may be called in any order.
 */
using Infragistics.ReportPlus.DataLayer.Api;
using System;

namespace Infragistics.ReportPlus.DashboardModel

{
    /// <summary>
    /// Holds no fields or instance logic; every member is a public static reader, so callers reach
    /// them through the class name.
    /// </summary>
    public class DashboardEnumDeserialization
    {
        /// <summary>
        /// Source of an action parameter: null, "Column" and any unmatched text all yield Column,
        /// so only "Literal" and "GlobalFilter" select something else. Example: "literal" in
        /// lowercase fails the ordinal match and returns Column.
        /// </summary>
        public static DashboardActionParameterSourceType ReadActionParameterSourceType(string value)
        {
            // The explicit null test returns the same member as the final fallback. Comparing null
            // with == against a literal is false, so null would reach the fallback anyway; the
            // branch just makes the null case visible, as it does in the readers below.
            if (value == null) return DashboardActionParameterSourceType.Column;
            if (value == "Column") return DashboardActionParameterSourceType.Column;
            if (value == "Literal") return DashboardActionParameterSourceType.Literal;
            // Whole-string equality means the order of these tests cannot change the result, since
            // no input equals two different literals.
            if (value == "GlobalFilter") return DashboardActionParameterSourceType.GlobalFilter;
            return DashboardActionParameterSourceType.Column;
        }

        /// <summary>
        /// Chooses what an action opens: only the exact token "OpenUrl" yields OpenUrl, and
        /// everything else, including null and the empty string, yields OpenDashboard.
        /// </summary>
        public static DashboardActionTargetType ReadActionTargetType(string value)
        {
            if (value == null) return DashboardActionTargetType.OpenDashboard;
            if (value == "OpenDashboard") return DashboardActionTargetType.OpenDashboard;
            if (value == "OpenUrl") return DashboardActionTargetType.OpenUrl;
            return DashboardActionTargetType.OpenDashboard;
        }

        /// <summary>
        /// There is no null branch, and the fallback is not the first token tested: only "Self"
        /// maps to Self, while "Blank", null, "" or any other text all give Blank.
        /// </summary>
        public static DashboardUrlTargetType ReadUrlTargetType(string value)
        {
            // The literal sits on the left of ==, but string equality is symmetric and ordinal, so
            // the operand order does not affect the result.
            if ("Self" == value) return DashboardUrlTargetType.Self; 
            return DashboardUrlTargetType.Blank;
        }

        /// <summary>
        /// Trigger for an action: "Maximize" is the only token leading away from SelectRow, which
        /// also covers null and unrecognized input.
        /// </summary>
        public static DashboardActionTriggerType ReadActionTriggerType(string value)
        {
            if (value == null) return DashboardActionTriggerType.SelectRow;
            if (value == "SelectRow") return DashboardActionTriggerType.SelectRow;
            if (value == "Maximize") return DashboardActionTriggerType.Maximize;
            return DashboardActionTriggerType.SelectRow;
        }

        /// <summary>
        /// Aggregation reader: Auto is returned for null, "Auto" and any unmatched text. Example:
        /// "Average" is not a listed token (the accepted spelling is "Avg"), so it yields Auto
        /// rather than Avg; likewise "StdDev" yields Auto because only "StDev" is accepted.
        /// </summary>
        public static DashboardAggregationType ReadAggregationType(string value)
        {
            if (value == null) return DashboardAggregationType.Auto;
            if (value == "Auto") return DashboardAggregationType.Auto;
            if (value == "CountRows") return DashboardAggregationType.CountRows;
            if (value == "CountNonEmpty") return DashboardAggregationType.CountNonEmpty;
            if (value == "CountDistinct") return DashboardAggregationType.CountDistinct;
            if (value == "Min") return DashboardAggregationType.Min;
            if (value == "Max") return DashboardAggregationType.Max;
            if (value == "Sum") return DashboardAggregationType.Sum;
            if (value == "Avg") return DashboardAggregationType.Avg;
            if (value == "StDev") return DashboardAggregationType.StDev;
            if (value == "Variance") return DashboardAggregationType.Variance;
            return DashboardAggregationType.Auto;
        }

        /// <summary>
        /// Band color: "None" is a real token that returns None, but null and unknown strings give
        /// Blue, not None, so a missing color reads as Blue.
        /// </summary>
        public static DashboardBandColorType ReadBandColorType(string value)
        {
            if (value == null) return DashboardBandColorType.Blue;
            if (value == "Blue") return DashboardBandColorType.Blue;
            if (value == "Green") return DashboardBandColorType.Green;
            if (value == "Red") return DashboardBandColorType.Red;
            if (value == "Yellow") return DashboardBandColorType.Yellow;
            if (value == "Gray") return DashboardBandColorType.Gray;
            if (value == "White") return DashboardBandColorType.White;
            if (value == "None") return DashboardBandColorType.None;
            return DashboardBandColorType.Blue;
        }

        /// <summary>
        /// Band type: only "NumberValue" leaves the Percentage default, which also covers null and
        /// unknown text.
        /// </summary>
        public static DashboardBandType ReadBandType(string value)
        {
            if (value == null) return DashboardBandType.Percentage;
            if (value == "Percentage") return DashboardBandType.Percentage;
            if (value == "NumberValue") return DashboardBandType.NumberValue;
            return DashboardBandType.Percentage;
        }

        /// <summary>
        /// Bound value kind: NumberValue is both the first token and the fallback, so "LowestValue"
        /// and "HighestValue" are the only inputs that change the outcome.
        /// </summary>
        public static DashboardBoundValueType ReadBoundValueType(string value)
        {
            if (value == null) return DashboardBoundValueType.NumberValue;
            if (value == "NumberValue") return DashboardBoundValueType.NumberValue;
            if (value == "LowestValue") return DashboardBoundValueType.LowestValue;
            if (value == "HighestValue") return DashboardBoundValueType.HighestValue;
            return DashboardBoundValueType.NumberValue;
        }

        /// <summary>
        /// Longest chain here: each chart token is tried in turn until one matches, so a late token
        /// such as "TimeSeries" passes through every earlier comparison first. Null and unmatched
        /// input yield Column.
        /// </summary>
        public static DashboardChartType ReadChartType(string value)
        {
            // Column is returned both here and by the final fallback, so a chart token with no
            // branch of its own reads as Column instead of raising an error; new chart types need
            // their own branch above the fallback.
            if (value == null) return DashboardChartType.Column;
            if (value == "Column") return DashboardChartType.Column;
            if (value == "Line") return DashboardChartType.Line;
            if (value == "Bar") return DashboardChartType.Bar;
            if (value == "Area") return DashboardChartType.Area;
            if (value == "Spline") return DashboardChartType.Spline;
            if (value == "SplineArea") return DashboardChartType.SplineArea;
            if (value == "StepArea") return DashboardChartType.StepArea;
            if (value == "StepLine") return DashboardChartType.StepLine;
            if (value == "Composite") return DashboardChartType.Composite;
            if (value == "Bubble") return DashboardChartType.Bubble;
            if (value == "Candlestick") return DashboardChartType.Candlestick;
            if (value == "OHLC") return DashboardChartType.OHLC;
            if (value == "Pie") return DashboardChartType.Pie;
            if (value == "RadialLines") return DashboardChartType.RadialLines;
            if (value == "RadialColumns") return DashboardChartType.RadialColumns;
            if (value == "RadialPie") return DashboardChartType.RadialPie;
            if (value == "Scatter") return DashboardChartType.Scatter;
            if (value == "PolarArea") return DashboardChartType.PolarArea;
            if (value == "PolarLines") return DashboardChartType.PolarLines;
            if (value == "PolarScatter") return DashboardChartType.PolarScatter;
            if (value == "StackedColumn") return DashboardChartType.StackedColumn;
            if (value == "StackedArea") return DashboardChartType.StackedArea;
            if (value == "StackedBar") return DashboardChartType.StackedBar;
            if (value == "Doughnut") return DashboardChartType.Doughnut;
            if (value == "Funnel") return DashboardChartType.Funnel;
            if (value == "TimeSeries") return DashboardChartType.TimeSeries;
            return DashboardChartType.Column;
        }

        /// <summary>
        /// Choropleth coloring: "Lowest" is the only token that yields something other than
        /// Highest.
        /// </summary>
        public static DashboardChoroplethMapColorType ReadChoroplethMapColorType(string value)
        {
            if (value == null) return DashboardChoroplethMapColorType.Highest;
            if (value == "Highest") return DashboardChoroplethMapColorType.Highest;
            if (value == "Lowest") return DashboardChoroplethMapColorType.Lowest;
            return DashboardChoroplethMapColorType.Highest;
        }

        /// <summary>
        /// Content mode: AspectFit is returned for null and unknown input, with "AspectFill" and
        /// "FullSize" as the only alternatives.
        /// </summary>
        public static DashboardContentModeType ReadContentModeType(string value)
        {
            if (value == null) return DashboardContentModeType.AspectFit;
            if (value == "AspectFit") return DashboardContentModeType.AspectFit;
            if (value == "AspectFill") return DashboardContentModeType.AspectFill;
            if (value == "FullSize") return DashboardContentModeType.FullSize;
            return DashboardContentModeType.AspectFit;
        }

        /// <summary>
        /// Data type reader: "Date", "DateTime" and "Time" are distinct tokens, and because
        /// matching compares whole strings, "DateTime" never matches the "Date" branch tested
        /// before it. Unmatched input yields String.
        /// </summary>
        public static DashboardDataType ReadDataType(string value)
        {
            if (value == null) return DashboardDataType.String;
            if (value == "String") return DashboardDataType.String;
            if (value == "Number") return DashboardDataType.Number;
            if (value == "Date") return DashboardDataType.Date;
            if (value == "DateTime") return DashboardDataType.DateTime;
            if (value == "Time") return DashboardDataType.Time;
            return DashboardDataType.String;
        }

        /// <summary>
        /// Date aggregation level: Year is returned for null and unknown text. Example: "Months" in
        /// the plural matches nothing and yields Year, not Month.
        /// </summary>
        public static DashboardDateAggregationType ReadDateAggregationType(string value)
        {
            if (value == null) return DashboardDateAggregationType.Year;
            if (value == "Year") return DashboardDateAggregationType.Year;
            if (value == "Semester") return DashboardDateAggregationType.Semester;
            if (value == "Quarter") return DashboardDateAggregationType.Quarter;
            if (value == "Month") return DashboardDateAggregationType.Month;
            if (value == "Week") return DashboardDateAggregationType.Week;
            if (value == "Day") return DashboardDateAggregationType.Day;
            if (value == "Hour") return DashboardDateAggregationType.Hour;
            if (value == "Minute") return DashboardDateAggregationType.Minute;
            return DashboardDateAggregationType.Year;
        }

        /// <summary>
        /// Date rule reader: None is the fallback, so any token spelled differently from these
        /// literals, for example "Last7Days", ends as None rather than as a rule.
        /// </summary>
        public static DashboardDateRuleType ReadDateRuleType(string value)
        {
            if (value == null) return DashboardDateRuleType.None;
            if (value == "None") return DashboardDateRuleType.None;
            if (value == "CustomRange") return DashboardDateRuleType.CustomRange;
            if (value == "LastWeek") return DashboardDateRuleType.LastWeek;
            if (value == "LastMonth") return DashboardDateRuleType.LastMonth;
            if (value == "LastYear") return DashboardDateRuleType.LastYear;
            if (value == "YearToDate") return DashboardDateRuleType.YearToDate;
            if (value == "QuarterToDate") return DashboardDateRuleType.QuarterToDate;
            if (value == "MonthToDate") return DashboardDateRuleType.MonthToDate;
            if (value == "AllTime") return DashboardDateRuleType.AllTime;
            if (value == "Yesterday") return DashboardDateRuleType.Yesterday;
            if (value == "Today") return DashboardDateRuleType.Today;
            if (value == "ThisMonth") return DashboardDateRuleType.ThisMonth;
            if (value == "ThisQuarter") return DashboardDateRuleType.ThisQuarter;
            if (value == "ThisYear") return DashboardDateRuleType.ThisYear;
            if (value == "PreviousMonth") return DashboardDateRuleType.PreviousMonth;
            if (value == "PreviousQuarter") return DashboardDateRuleType.PreviousQuarter;
            if (value == "PreviousYear") return DashboardDateRuleType.PreviousYear;
            if (value == "NextMonth") return DashboardDateRuleType.NextMonth;
            if (value == "NextQuarter") return DashboardDateRuleType.NextQuarter;
            if (value == "NextYear") return DashboardDateRuleType.NextYear;
            if (value == "TrailingTwelveMonths") return DashboardDateRuleType.TrailingTwelveMonths;
            if (value == "CustomRule") return DashboardDateRuleType.CustomRule;
            return DashboardDateRuleType.None;
        }

        /// <summary>
        /// Filter mode: null and unknown input give AllValues, the same member as the "AllValues"
        /// token.
        /// </summary>
        public static DashboardFilterEnumType ReadFilterEnumType(string value)
        {
            if (value == null) return DashboardFilterEnumType.AllValues;
            if (value == "AllValues") return DashboardFilterEnumType.AllValues;
            if (value == "FilterEmptyValues") return DashboardFilterEnumType.FilterEmptyValues;
            if (value == "SelectedValues") return DashboardFilterEnumType.SelectedValues;
            if (value == "FilterByRule") return DashboardFilterEnumType.FilterByRule;
            return DashboardFilterEnumType.AllValues;
        }

        /// <summary>
        /// Font size: only "Medium" and "Large" move away from Small.
        /// </summary>
        public static DashboardFontSizeType ReadFontSizeType(string value)
        {
            if (value == null) return DashboardFontSizeType.Small;
            if (value == "Small") return DashboardFontSizeType.Small;
            if (value == "Medium") return DashboardFontSizeType.Medium;
            if (value == "Large") return DashboardFontSizeType.Large;
            return DashboardFontSizeType.Small;
        }

        /// <summary>
        /// Gauge view: Circular covers null and unmatched strings; "Linear", "SingleValue" and
        /// "BulletGraph" are the alternatives.
        /// </summary>
        public static DashboardGaugeViewType ReadGaugeViewType(string value)
        {
            if (value == null) return DashboardGaugeViewType.Circular;
            if (value == "Circular") return DashboardGaugeViewType.Circular;
            if (value == "Linear") return DashboardGaugeViewType.Linear;
            if (value == "SingleValue") return DashboardGaugeViewType.SingleValue;
            if (value == "BulletGraph") return DashboardGaugeViewType.BulletGraph;
            return DashboardGaugeViewType.Circular;
        }

        /// <summary>
        /// Operator for global filter bindings: anything other than "Contains" or "Between" reads
        /// as Equals.
        /// </summary>
        public static DashboardGlobalFilterBindingOperatorType ReadGlobalFilterBindingOperatorType(string value)
        {
            if (value == null) return DashboardGlobalFilterBindingOperatorType.Equals;
            if (value == "Equals") return DashboardGlobalFilterBindingOperatorType.Equals;
            if (value == "Contains") return DashboardGlobalFilterBindingOperatorType.Contains;
            if (value == "Between") return DashboardGlobalFilterBindingOperatorType.Between;
            return DashboardGlobalFilterBindingOperatorType.Equals;
        }

        /// <summary>
        /// Value type of a global variable: there is no "Date" token here, so "Date" yields String,
        /// while ReadDataType maps the same text to its Date member.
        /// </summary>
        public static DashboardGlobalVariableValueType ReadGlobalVariableValueType(string value)
        {
            if (value == null) return DashboardGlobalVariableValueType.String;
            if (value == "String") return DashboardGlobalVariableValueType.String;
            if (value == "Number") return DashboardGlobalVariableValueType.Number;
            if (value == "DateTime") return DashboardGlobalVariableValueType.DateTime;
            return DashboardGlobalVariableValueType.String;
        }

        /// <summary>
        /// Heat map location: "LatitudeLongitudeFields" is the single alternative to the
        /// single-field default.
        /// </summary>
        public static DashboardHeatMapLocationType ReadHeatMapLocationType(string value)
        {
            if (value == null) return DashboardHeatMapLocationType.LatitudeLongitudeSingleField;
            if (value == "LatitudeLongitudeSingleField") return DashboardHeatMapLocationType.LatitudeLongitudeSingleField;
            if (value == "LatitudeLongitudeFields") return DashboardHeatMapLocationType.LatitudeLongitudeFields;
            return DashboardHeatMapLocationType.LatitudeLongitudeSingleField;
        }

        /// <summary>
        /// Difference display mode with Percentage as default; ReadLabelDisplayMode accepts the
        /// same three tokens but maps them into a different enum.
        /// </summary>
        public static DashboardIndicatorDifferenceMode ReadIndicatorDifferenceMode(string value)
        {
            if (value == null) return DashboardIndicatorDifferenceMode.Percentage;
            if (value == "Percentage") return DashboardIndicatorDifferenceMode.Percentage;
            if (value == "Value") return DashboardIndicatorDifferenceMode.Value;
            if (value == "ValueAndPercentage") return DashboardIndicatorDifferenceMode.ValueAndPercentage;
            return DashboardIndicatorDifferenceMode.Percentage;
        }

        /// <summary>
        /// Target date filter: AllTime is the fallback here, while ReadDateRuleType uses None for
        /// many of the same tokens, so one unknown string gives different defaults in the two
        /// readers.
        /// </summary>
        public static DashboardIndicatorTargetDateFilterType ReadIndicatorTargetDateFilterType(string value)
        {
            if (value == null) return DashboardIndicatorTargetDateFilterType.AllTime;
            if (value == "AllTime") return DashboardIndicatorTargetDateFilterType.AllTime;
            if (value == "CustomRange") return DashboardIndicatorTargetDateFilterType.CustomRange;
            if (value == "YearToDate") return DashboardIndicatorTargetDateFilterType.YearToDate;
            if (value == "QuarterToDate") return DashboardIndicatorTargetDateFilterType.QuarterToDate;
            if (value == "MonthToDate") return DashboardIndicatorTargetDateFilterType.MonthToDate;
            if (value == "PreviousYear") return DashboardIndicatorTargetDateFilterType.PreviousYear;
            if (value == "PreviousQuarter") return DashboardIndicatorTargetDateFilterType.PreviousQuarter;
            if (value == "PreviousMonth") return DashboardIndicatorTargetDateFilterType.PreviousMonth;
            if (value == "ThisYear") return DashboardIndicatorTargetDateFilterType.ThisYear;
            if (value == "ThisQuarter") return DashboardIndicatorTargetDateFilterType.ThisQuarter;
            if (value == "ThisMonth") return DashboardIndicatorTargetDateFilterType.ThisMonth;
            return DashboardIndicatorTargetDateFilterType.AllTime;
        }

        /// <summary>
        /// Comparison period: YearToDatePreviousYear for null and unmatched input. Example:
        /// "LastYear" in the singular is not a token, so it returns YearToDatePreviousYear, while
        /// "LastYears" returns LastYears.
        /// </summary>
        public static DashboardIndicatorVisualizationType ReadIndicatorVisualizationType(string value)
        {
            if (value == null) return DashboardIndicatorVisualizationType.YearToDatePreviousYear;
            if (value == "YearToDatePreviousYear") return DashboardIndicatorVisualizationType.YearToDatePreviousYear;
            if (value == "QuarterToDatePreviousQuarter") return DashboardIndicatorVisualizationType.QuarterToDatePreviousQuarter;
            if (value == "QuarterToDatePreviousYear") return DashboardIndicatorVisualizationType.QuarterToDatePreviousYear;
            if (value == "MonthToDatePreviousMonth") return DashboardIndicatorVisualizationType.MonthToDatePreviousMonth;
            if (value == "MonthToDatePreviousYear") return DashboardIndicatorVisualizationType.MonthToDatePreviousYear;
            if (value == "LastYears") return DashboardIndicatorVisualizationType.LastYears;
            if (value == "LastQuarters") return DashboardIndicatorVisualizationType.LastQuarters;
            if (value == "LastMonths") return DashboardIndicatorVisualizationType.LastMonths;
            if (value == "LastDays") return DashboardIndicatorVisualizationType.LastDays;
            if (value == "LastHours") return DashboardIndicatorVisualizationType.LastHours;
            if (value == "LastMinutes") return DashboardIndicatorVisualizationType.LastMinutes;
            return DashboardIndicatorVisualizationType.YearToDatePreviousYear;
        }

        /// <summary>
        /// Label display mode, with the same token set and Percentage fallback as
        /// ReadIndicatorDifferenceMode.
        /// </summary>
        public static DashboardLabelDisplayMode ReadLabelDisplayMode(string value)
        {
            if (value == null) return DashboardLabelDisplayMode.Percentage;
            if (value == "Percentage") return DashboardLabelDisplayMode.Percentage;
            if (value == "Value") return DashboardLabelDisplayMode.Value;
            if (value == "ValueAndPercentage") return DashboardLabelDisplayMode.ValueAndPercentage;
            return DashboardLabelDisplayMode.Percentage;
        }

        /// <summary>
        /// Map location: Geocoding is the default, and the two latitude/longitude tokens share
        /// their spellings with ReadHeatMapLocationType.
        /// </summary>
        public static DashboardMapLocationType ReadMapLocationType(string value)
        {
            if (value == null) return DashboardMapLocationType.Geocoding;
            if (value == "Geocoding") return DashboardMapLocationType.Geocoding;
            if (value == "LatitudeLongitudeSingleField") return DashboardMapLocationType.LatitudeLongitudeSingleField;
            if (value == "LatitudeLongitudeFields") return DashboardMapLocationType.LatitudeLongitudeFields;
            return DashboardMapLocationType.Geocoding;
        }

        /// <summary>
        /// Map style: "Satellite" and "Hybrid" are the only alternatives to Standard.
        /// </summary>
        public static DashboardMapVisualizationType ReadMapVisualizationType(string value)
        {
            if (value == null) return DashboardMapVisualizationType.Standard;
            if (value == "Standard") return DashboardMapVisualizationType.Standard;
            if (value == "Satellite") return DashboardMapVisualizationType.Satellite;
            if (value == "Hybrid") return DashboardMapVisualizationType.Hybrid;
            return DashboardMapVisualizationType.Standard;
        }

        /// <summary>
        /// Negative number format: Empty is the fallback, and the token "Empty" also maps to it
        /// explicitly.
        /// </summary>
        public static DashboardNegativeFormatType ReadNegativeFormatType(string value)
        {
            if (value == null) return DashboardNegativeFormatType.Empty;
            if (value == "Empty") return DashboardNegativeFormatType.Empty;
            if (value == "MinusSign") return DashboardNegativeFormatType.MinusSign;
            if (value == "Parenthesis") return DashboardNegativeFormatType.Parenthesis;
            return DashboardNegativeFormatType.Empty;
        }

        /// <summary>
        /// Number formatting kind: None for null or unmatched input, so "Percentage" (rather than
        /// "Percent") yields None.
        /// </summary>
        public static DashboardNumberFormattingType ReadNumberFormattingType(string value)
        {
            if (value == null) return DashboardNumberFormattingType.None;
            if (value == "None") return DashboardNumberFormattingType.None;
            if (value == "Number") return DashboardNumberFormattingType.Number;
            if (value == "Percent") return DashboardNumberFormattingType.Percent;
            if (value == "Currency") return DashboardNumberFormattingType.Currency;
            return DashboardNumberFormattingType.None;
        }

        /// <summary>
        /// Numeric filter rule: None is the fallback. "AboveValue" and "AboveEqualsValue" are
        /// separate tokens, and whole-string equality keeps one from ever matching the other's
        /// branch.
        /// </summary>
        public static DashboardNumberRuleType ReadNumberRuleType(string value)
        {
            if (value == null) return DashboardNumberRuleType.None;
            if (value == "None") return DashboardNumberRuleType.None;
            if (value == "TopItems") return DashboardNumberRuleType.TopItems;
            if (value == "TopPercent") return DashboardNumberRuleType.TopPercent;
            if (value == "BottomItems") return DashboardNumberRuleType.BottomItems;
            if (value == "BottomPercent") return DashboardNumberRuleType.BottomPercent;
            if (value == "AboveAverage") return DashboardNumberRuleType.AboveAverage;
            if (value == "AboveValue") return DashboardNumberRuleType.AboveValue;
            if (value == "BelowAverage") return DashboardNumberRuleType.BelowAverage;
            if (value == "BelowValue") return DashboardNumberRuleType.BelowValue;
            if (value == "AboveEqualsValue") return DashboardNumberRuleType.AboveEqualsValue;
            if (value == "BelowEqualsValue") return DashboardNumberRuleType.BelowEqualsValue;
            return DashboardNumberRuleType.None;
        }

        /// <summary>
        /// Scatter map coloring: Single covers null and unknown strings; "Range" and
        /// "ConditionalFormatting" are the alternatives.
        /// </summary>
        public static DashboardScatterMapColorizationModeType ReadScatterMapColorizationModeType(string value)
        {
            if (value == null) return DashboardScatterMapColorizationModeType.Single;
            if (value == "Single") return DashboardScatterMapColorizationModeType.Single;
            if (value == "Range") return DashboardScatterMapColorizationModeType.Range;
            if (value == "ConditionalFormatting") return DashboardScatterMapColorizationModeType.ConditionalFormatting;
            return DashboardScatterMapColorizationModeType.Single;
        }

        /// <summary>
        /// Shape kind: None for null and unknown text, and also for the explicit "None" token.
        /// </summary>
        public static DashboardShapeType ReadShapeType(string value)
        {
            if (value == null) return DashboardShapeType.None;
            if (value == "None") return DashboardShapeType.None;
            if (value == "Circle") return DashboardShapeType.Circle;
            if (value == "ArrowUp") return DashboardShapeType.ArrowUp;
            if (value == "ArrowRight") return DashboardShapeType.ArrowRight;
            if (value == "ArrowDown") return DashboardShapeType.ArrowDown;
            if (value == "ArrowLeft") return DashboardShapeType.ArrowLeft;
            if (value == "Dash") return DashboardShapeType.Dash;
            return DashboardShapeType.None;
        }

        /// <summary>
        /// Sort direction: only the short tokens "Asc" and "Desc" are recognized, so "Ascending" or
        /// "asc" yields None.
        /// </summary>
        public static DashboardSortingType ReadSortingType(string value)
        {
            if (value == null) return DashboardSortingType.None;
            if (value == "None") return DashboardSortingType.None;
            if (value == "Asc") return DashboardSortingType.Asc;
            if (value == "Desc") return DashboardSortingType.Desc;
            return DashboardSortingType.None;
        }

        /// <summary>
        /// String filter rule with None as fallback; ReadDashboardStringRuleOperator reads mostly
        /// the same spellings into another enum with a different fallback.
        /// </summary>
        public static DashboardStringRuleType ReadStringRuleType(string value)
        {
            if (value == null) return DashboardStringRuleType.None;
            if (value == "None") return DashboardStringRuleType.None;
            if (value == "Equals") return DashboardStringRuleType.Equals;
            if (value == "NotEquals") return DashboardStringRuleType.NotEquals;
            if (value == "Contains") return DashboardStringRuleType.Contains;
            if (value == "NotContains") return DashboardStringRuleType.NotContains;
            if (value == "StartsWith") return DashboardStringRuleType.StartsWith;
            if (value == "EndsWith") return DashboardStringRuleType.EndsWith;
            return DashboardStringRuleType.None;
        }

        /// <summary>
        /// Line dash style: Solid for null and unknown input.
        /// </summary>
        public static DashboardChartLineStyle ReadDashboardChartLineStyle(string value)
        {
            if (value == null) return DashboardChartLineStyle.Solid;
            if (value == "Solid") return DashboardChartLineStyle.Solid;
            if (value == "Dashed") return DashboardChartLineStyle.Dashed;
            if (value == "Dotted") return DashboardChartLineStyle.Dotted;
            if (value == "DashDot") return DashboardChartLineStyle.DashDot;
            if (value == "DashDotDot") return DashboardChartLineStyle.DashDotDot;
            return DashboardChartLineStyle.Solid;
        }

        /// <summary>
        /// Chart line kind: there is no "None" branch, but null, "None" and any unknown token all
        /// reach the final return and give None.
        /// </summary>
        public static DashboardChartLineType ReadDashboardChartLineType(string value)
        {
            if (value == null) return DashboardChartLineType.None;
            if (value == "Data") return DashboardChartLineType.Data;
            if (value == "FixedValue") return DashboardChartLineType.FixedValue;
            if (value == "Highest") return DashboardChartLineType.Highest;
            if (value == "Lowest") return DashboardChartLineType.Lowest;
            if (value == "Average") return DashboardChartLineType.Average;
            return DashboardChartLineType.None;
        }

        /// <summary>
        /// Text alignment: Inherit for null and unknown input, so a missing value defers to
        /// whatever Inherit resolves to elsewhere.
        /// </summary>
        public static DashboardTextAlignment ReadTextAlignment(string value)
        {
            if (value == null) return DashboardTextAlignment.Inherit;
            if (value == "Inherit") return DashboardTextAlignment.Inherit;
            if (value == "Left") return DashboardTextAlignment.Left;
            if (value == "Center") return DashboardTextAlignment.Center;
            if (value == "Right") return DashboardTextAlignment.Right;
            return DashboardTextAlignment.Inherit;
        }

        /// <summary>
        /// Time rule: only "CustomRange" and "AllTime" leave None.
        /// </summary>
        public static DashboardTimeRuleType ReadTimeRuleType(string value)
        {
            if (value == null) return DashboardTimeRuleType.None;
            if (value == "None") return DashboardTimeRuleType.None;
            if (value == "CustomRange") return DashboardTimeRuleType.CustomRange;
            if (value == "AllTime") return DashboardTimeRuleType.AllTime;
            return DashboardTimeRuleType.None;
        }

        /// <summary>
        /// Tree map bound color: "Red" is the only alternative to Green.
        /// </summary>
        public static DashboardTreeMapBoundColorType ReadTreeMapBoundColorType(string value)
        {
            if (value == null) return DashboardTreeMapBoundColorType.Green;
            if (value == "Green") return DashboardTreeMapBoundColorType.Green;
            if (value == "Red") return DashboardTreeMapBoundColorType.Red;
            return DashboardTreeMapBoundColorType.Green;
        }

        /// <summary>
        /// Tree map coloring: "Gradient" alone leaves SingleColor.
        /// </summary>
        public static DashboardTreeMapColorType ReadTreeMapColorType(string value)
        {
            if (value == null) return DashboardTreeMapColorType.SingleColor;
            if (value == "SingleColor") return DashboardTreeMapColorType.SingleColor;
            if (value == "Gradient") return DashboardTreeMapColorType.Gradient;
            return DashboardTreeMapColorType.SingleColor;
        }

        /// <summary>
        /// Tree map layout: "SliceAndDice" and "Strip" are the alternatives to Squarified, which
        /// also covers null and unknown text.
        /// </summary>
        public static DashboardTreeMapLayoutEnumType ReadTreeMapLayoutEnumType(string value)
        {
            if (value == null) return DashboardTreeMapLayoutEnumType.Squarified;
            if (value == "Squarified") return DashboardTreeMapLayoutEnumType.Squarified;
            if (value == "SliceAndDice") return DashboardTreeMapLayoutEnumType.SliceAndDice;
            if (value == "Strip") return DashboardTreeMapLayoutEnumType.Strip;
            return DashboardTreeMapLayoutEnumType.Squarified;
        }

        /// <summary>
        /// Trendline kind: each fit or average token maps to its same-named member, and None covers
        /// null and unknown input. Example: "Linear" without the "Fit" suffix yields None.
        /// </summary>
        public static DashboardTrendlineType ReadTrendlineType(string value)
        {
            if (value == null) return DashboardTrendlineType.None;
            if (value == "None") return DashboardTrendlineType.None;
            if (value == "LinearFit") return DashboardTrendlineType.LinearFit;
            if (value == "QuadraticFit") return DashboardTrendlineType.QuadraticFit;
            if (value == "CubicFit") return DashboardTrendlineType.CubicFit;
            if (value == "QuarticFit") return DashboardTrendlineType.QuarticFit;
            if (value == "LogarithmicFit") return DashboardTrendlineType.LogarithmicFit;
            if (value == "ExponentialFit") return DashboardTrendlineType.ExponentialFit;
            if (value == "PowerLawFit") return DashboardTrendlineType.PowerLawFit;
            if (value == "SimpleAverage") return DashboardTrendlineType.SimpleAverage;
            if (value == "ExponentialAverage") return DashboardTrendlineType.ExponentialAverage;
            if (value == "ModifiedAverage") return DashboardTrendlineType.ModifiedAverage;
            if (value == "CumulativeAverage") return DashboardTrendlineType.CumulativeAverage;
            if (value == "WeightedAverage") return DashboardTrendlineType.WeightedAverage;
            return DashboardTrendlineType.None;
        }

        /// <summary>
        /// XMLA dimension kind: "Date" is the only alternative to Regular.
        /// </summary>
        public static DashboardXmlaDimensionEnumType ReadXmlaDimensionEnumType(string value)
        {
            if (value == null) return DashboardXmlaDimensionEnumType.Regular;
            if (value == "Regular") return DashboardXmlaDimensionEnumType.Regular;
            if (value == "Date") return DashboardXmlaDimensionEnumType.Date;
            return DashboardXmlaDimensionEnumType.Regular;
        }

        /// <summary>
        /// XMLA element kind: Dimension for null and unknown text.
        /// </summary>
        public static DashboardXmlaElementType ReadXmlaElementType(string value)
        {
            if (value == null) return DashboardXmlaElementType.Dimension;
            if (value == "Dimension") return DashboardXmlaElementType.Dimension;
            if (value == "Level") return DashboardXmlaElementType.Level;
            if (value == "Hierarchy") return DashboardXmlaElementType.Hierarchy;
            if (value == "Member") return DashboardXmlaElementType.Member;
            if (value == "Set") return DashboardXmlaElementType.Set;
            return DashboardXmlaElementType.Dimension;
        }
        
        /// <summary>
        /// Suffix formatting: "Auto" and single-letter tokens are accepted; null, empty and unknown
        /// strings give None, which has no token of its own. Example: lowercase "k" yields None
        /// rather than K because matching is case-sensitive.
        /// </summary>
        public static CPMKFormattingType ReadMKFormattingType(string value)
        {
            if ("Auto" == value) return CPMKFormattingType.Auto;  
            if ("T" == value) return CPMKFormattingType.T;
            if ("B" == value) return CPMKFormattingType.B;
            if ("M" == value) return CPMKFormattingType.M;
            if ("K" == value) return CPMKFormattingType.K;
            return CPMKFormattingType.None;
        }

        /// <summary>
        /// One of three readers that throw: any string other than the five listed, including null
        /// and "", raises a plain Exception whose message does not include the rejected value, so a
        /// caller must catch it or guarantee valid input.
        /// </summary>
        public static DashboardElementType ReadDashboardElementType(string value)
        {
            // Every branch that does not throw assigns this local, so the return always has a
            // value.
            DashboardElementType enumValue;

            if (value == "Field")
                enumValue = DashboardElementType.Field;
            else if (value == "AdditionalTable")
                enumValue = DashboardElementType.AdditionalTable;
            else if (value == "ServiceAdditionalTable")
                enumValue = DashboardElementType.ServiceAdditionalTable;
            else if (value == "Binding")
                enumValue = DashboardElementType.Binding;
            else if (value == "MeasureColumn")
                enumValue = DashboardElementType.MeasureColumn;
            else
                throw new Exception("Unidentified string for DashboardElementType");

            return enumValue;
        }
        /// <summary>
        /// Center label mode: there is no null branch and the fallback is LabelValue, so null,
        /// "LabelValue" and any unknown text all give LabelValue.
        /// </summary>
        public static DashboardChartCenterLabelMode ReadDashboardChartCenterLabelMode(string value)
        {
            if (value == "None")
                return DashboardChartCenterLabelMode.None;
            if (value == "Label")
                return DashboardChartCenterLabelMode.Label;
            if (value == "Value")
                return DashboardChartCenterLabelMode.Value;

            // "LabelValue" has no branch of its own and is reached only through this fallback.
            return DashboardChartCenterLabelMode.LabelValue;
        }

        /// <summary>
        /// Legend position: only "Bottom" gives Bottom; everything else, including null, gives Top.
        /// </summary>
        public static DashboardChartLegendLocation ReadDashboardChartLegendLocation(string value)
        {
            if (value == "Bottom")
                return DashboardChartLegendLocation.Bottom;

            return DashboardChartLegendLocation.Top;
        }

        /// <summary>
        /// Legend alignment: Left is the fallback for null, "Left" and unknown strings.
        /// </summary>
        public static DashboardChartLegendHorizontalAlignment ReadDashboardChartLegendHorizontalAlignment(string value)
        {
            if (value == "Center")
                return DashboardChartLegendHorizontalAlignment.Center;
            if (value == "Right")
                return DashboardChartLegendHorizontalAlignment.Right;

            return DashboardChartLegendHorizontalAlignment.Left;
        }
        /// <summary>
        /// Throws for unmatched input, quoting the value in the message; a null input shows as
        /// empty quotes because string concatenation treats null as an empty string.
        /// </summary>
        public static PeriodRelation ReadPeriodRelation(string value)
        {
            // Assigned by each branch that does not throw.
            PeriodRelation enumValue;

            if (value == "All")
                enumValue = PeriodRelation.All;
            else if (value == "Previous")
                enumValue = PeriodRelation.Previous;
            else if (value == "Last")
                enumValue = PeriodRelation.Last;
            else if (value == "ToDate")
                enumValue = PeriodRelation.ToDate;
            else if (value == "This")
                enumValue = PeriodRelation.This;
            else if (value == "Next")
                enumValue = PeriodRelation.Next;
            else
                throw new Exception("Unidentified string for PeriodRelation: \"" + value + "\"");

            return enumValue;
        }

        /// <summary>
        /// Period unit, strict in the same way as ReadPeriodRelation: unknown text throws with the
        /// value quoted. Example: "Hour" is accepted by ReadDateAggregationType but raises an
        /// exception here.
        /// </summary>
        public static PeriodType ReadPeriodType(string value)
        {
            // Assigned by each branch that does not throw.
            PeriodType enumValue;

            if (value == "Day")
                enumValue = PeriodType.Day;
            else if (value == "Week")
                enumValue = PeriodType.Week;
            else if (value == "Month")
                enumValue = PeriodType.Month;
            else if (value == "Quarter")
                enumValue = PeriodType.Quarter;
            else if (value == "Semester")
                enumValue = PeriodType.Semester;
            else if (value == "Year")
                enumValue = PeriodType.Year;
            else
                throw new Exception("Unidentified string for PeriodType: \"" + value + "\"");

            return enumValue;
        }

        /// <summary>
        /// Grid lines: None is the fallback, covering null, "None" and unknown text.
        /// </summary>
        public static DashboardChartGridLinesMode ReadDashboardChartGridLinesMode(string value)
        {
            if (value == "Both")
                return DashboardChartGridLinesMode.Both;
            if (value == "Horizontal")
                return DashboardChartGridLinesMode.Horizontal;
            if (value == "Vertical")
                return DashboardChartGridLinesMode.Vertical;

            return DashboardChartGridLinesMode.None;
        }

        /// <summary>
        /// Axis titles: "Both", "XAxis" and "YAxis" are the tokens; anything else, including null,
        /// gives None.
        /// </summary>
        public static DashboardChartAxisTitlesMode ReadDashboardChartAxisTitlesMode(string value)
        {
            if (value == "Both")
                return DashboardChartAxisTitlesMode.Both;
            if (value == "XAxis")
                return DashboardChartAxisTitlesMode.XAxis;
            if (value == "YAxis")
                return DashboardChartAxisTitlesMode.YAxis;

            return DashboardChartAxisTitlesMode.None;
        }
        /// <summary>
        /// Conditional formatting style: null, "None" and unknown strings all give None.
        /// </summary>
        public static ConditionalFormattingStyle ReadConditionalFormattingStyle(string value)
        {
            if (value == "Rules") return ConditionalFormattingStyle.Rules;
            if (value == "Scales") return ConditionalFormattingStyle.Scales;
            if (value == "Bars") return ConditionalFormattingStyle.Bars;

            return ConditionalFormattingStyle.None;
        }

        /// <summary>
        /// Numeric rule operator: there is no "Equal" branch, so "Equal", null and unknown strings
        /// all give Equal through the fallback. Example: "&gt;" yields Equal, not GreaterThan.
        /// </summary>
        public static DashboardNumericRuleOperator ReadDashboardNumericRuleOperator(string value)
        {
            if (value == null) return DashboardNumericRuleOperator.Equal;
            if (value == "NotEqual") return DashboardNumericRuleOperator.NotEqual;
            if (value == "GreaterThan") return DashboardNumericRuleOperator.GreaterThan;
            if (value == "LessThan") return DashboardNumericRuleOperator.LessThan;
            if (value == "GreaterThanOrEqual") return DashboardNumericRuleOperator.GreaterThanOrEqual;
            if (value == "LessThanOrEqual") return DashboardNumericRuleOperator.LessThanOrEqual;
            return DashboardNumericRuleOperator.Equal;
        }

        /// <summary>
        /// Input kind: some tokens differ from the member names, so "String" gives StringValue and
        /// "Date" gives DateValue. "NumberValue" has no branch and reaches NumberValue only through
        /// the fallback, as do null and unknown text.
        /// </summary>
        public static ConditionalFormattingInputType ReadConditionalFormattingInputType(string value)
        {
            if (value == null) return ConditionalFormattingInputType.NumberValue;
            if (value == "Percentage") return ConditionalFormattingInputType.Percentage;
            if (value == "String") return ConditionalFormattingInputType.StringValue;
            if (value == "Date") return ConditionalFormattingInputType.DateValue;
            if (value == "Field") return ConditionalFormattingInputType.Field;            
            return ConditionalFormattingInputType.NumberValue;
        }

        /// <summary>
        /// String rule operator: there is no null branch and the fallback is NotEmpty, so null,
        /// "NotEmpty" and any unmatched text read as NotEmpty. Example: "equals" in lowercase
        /// returns NotEmpty, not Equals.
        /// </summary>
        public static DashboardStringRuleOperator ReadDashboardStringRuleOperator(string value)
        {
            if (value == "Equals") return DashboardStringRuleOperator.Equals;
            if (value == "NotEquals") return DashboardStringRuleOperator.NotEquals;
            if (value == "Contains") return DashboardStringRuleOperator.Contains;
            if (value == "NotContains") return DashboardStringRuleOperator.NotContains;
            if (value == "StartsWith") return DashboardStringRuleOperator.StartsWith;
            if (value == "EndsWith") return DashboardStringRuleOperator.EndsWith;
            if (value == "Empty") return DashboardStringRuleOperator.Empty;
            // "NotEmpty" has no branch of its own and is reached only through this fallback.
            return DashboardStringRuleOperator.NotEmpty;
        }
    }
}
