/*
 * Turns each dashboard enumeration value into the fixed text token stored in serialized dashboard
 * JSON, with one static method per enum type, no shared state and no required call order. Each
 * method is a switch whose cases return string literals, so the output does not follow enum member
 * renames. A member with no case reaches the default branch. Most defaults return a fallback
 * token, so an unlisted or out-of-range value, such as an integer cast to the enum, is written
 * silently as that token; a few methods throw instead. ActionParameter.ToJson relies on
 * WriteActionParameterSourceType for its Type entry.
 */
using System;

namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Has only static methods and no fields, so callers never need an instance, and calls can run
    /// in any order or at the same time without sharing anything.
    /// </summary>
    public class DashboardEnumSerialization
    {
        /// <summary>
        /// Writes the source kind of an action parameter; ActionParameter.ToJson stores this string
        /// under "Type". Any value beyond Column, Literal and GlobalFilter takes the default. For
        /// example, (DashboardActionParameterSourceType)7 is written as "Column", the same token a
        /// real Column produces, so the two cannot be told apart in the output.
        /// </summary>
        public static string WriteActionParameterSourceType(DashboardActionParameterSourceType value)
        {
            switch (value)
            {
                case DashboardActionParameterSourceType.Column:         return "Column";
                case DashboardActionParameterSourceType.Literal:        return "Literal";
                case DashboardActionParameterSourceType.GlobalFilter:   return "GlobalFilter";
                // The fallback repeats the first case, so adding a member to the enum without
                // adding a case here stores it as a column source without any error.
                default:                                                return "Column";
            }
        }

        /// <summary>
        /// Only Blank and Self have cases. Any other value is written as "Blank", the same token
        /// the Blank case returns.
        /// </summary>
        public static string WriteUrlTargetType(DashboardUrlTargetType value)
        {
            switch (value)
            {
                case DashboardUrlTargetType.Blank:                      return "Blank";
                case DashboardUrlTargetType.Self:                       return "Self";
                default:                                                return "Blank";
            }
        }

        /// <summary>
        /// Writes the kind of target an action opens. A value other than OpenDashboard or OpenUrl
        /// falls back to "OpenDashboard", so an unmapped target is stored as opening a dashboard.
        /// </summary>
        public static string WriteActionTargetType(DashboardActionTargetType value)
        {
            switch (value)
            {
                case DashboardActionTargetType.OpenDashboard:           return "OpenDashboard";
                case DashboardActionTargetType.OpenUrl:                 return "OpenUrl";
                default:                                                return "OpenDashboard";
            }
        }

        /// <summary>
        /// Only SelectRow and Maximize have cases. Every other value becomes "SelectRow", so a new
        /// trigger member added without a case here is stored as a row selection.
        /// </summary>
        public static string WriteActionTriggerType(DashboardActionTriggerType value)
        {
            switch (value)
            {
                case DashboardActionTriggerType.SelectRow:              return "SelectRow";
                case DashboardActionTriggerType.Maximize:               return "Maximize";
                default:                                                return "SelectRow";
            }
        }

        /// <summary>
        /// Ten aggregation kinds map to their own names. The fallback is "Auto", the same token as
        /// the Auto case, so an unmapped value is stored as automatic aggregation instead of
        /// failing.
        /// </summary>
        public static string WriteAggregationType(DashboardAggregationType value)
        {
            switch (value)
            {
                case DashboardAggregationType.Auto:                     return "Auto";
                case DashboardAggregationType.CountRows:                return "CountRows";
                case DashboardAggregationType.CountNonEmpty:            return "CountNonEmpty";
                case DashboardAggregationType.CountDistinct:            return "CountDistinct";
                case DashboardAggregationType.Min:                      return "Min";
                case DashboardAggregationType.Max:                      return "Max";
                case DashboardAggregationType.Sum:                      return "Sum";
                case DashboardAggregationType.Avg:                      return "Avg";
                case DashboardAggregationType.StDev:                    return "StDev";
                case DashboardAggregationType.Variance:                 return "Variance";
                default:                                                return "Auto";
            }
        }

        /// <summary>
        /// Seven colours, None among them, have cases. An unlisted value is written as "Blue", not
        /// "None", so a missing case shows up as the first colour rather than as no colour.
        /// </summary>
        public static string WriteBandColorType(DashboardBandColorType value)
        {
            switch (value)
            {
                case DashboardBandColorType.Blue:                       return "Blue";
                case DashboardBandColorType.Green:                      return "Green";
                case DashboardBandColorType.Red:                        return "Red";
                case DashboardBandColorType.Yellow:                     return "Yellow";
                case DashboardBandColorType.Gray:                       return "Gray";
                case DashboardBandColorType.White:                      return "White";
                case DashboardBandColorType.None:                       return "None";
                default:                                                return "Blue";
            }
        }

        /// <summary>
        /// Percentage and NumberValue map to their own names; anything else is written as
        /// "Percentage".
        /// </summary>
        public static string WriteBandType(DashboardBandType value)
        {
            switch (value)
            {
                case DashboardBandType.Percentage:                      return "Percentage";
                case DashboardBandType.NumberValue:                     return "NumberValue";
                default:                                                return "Percentage";
            }
        }

        /// <summary>
        /// Three bound kinds have cases. An unlisted value is written as "NumberValue", the same
        /// token the first case returns.
        /// </summary>
        public static string WriteBoundValueType(DashboardBoundValueType value)
        {
            switch (value)
            {
                case DashboardBoundValueType.NumberValue:               return "NumberValue";
                case DashboardBoundValueType.LowestValue:               return "LowestValue";
                case DashboardBoundValueType.HighestValue:              return "HighestValue";
                default:                                                return "NumberValue";
            }
        }

        /// <summary>
        /// Maps 26 chart types to their own names, the most cases of any method here. The default
        /// "Column" matches the first case, so a value such as (DashboardChartType)500 traces
        /// through no case and is stored as a column chart.
        /// </summary>
        public static string WriteChartType(DashboardChartType value)
        {
            switch (value)
            {
                case DashboardChartType.Column:                         return "Column";
                case DashboardChartType.Line:                           return "Line";
                case DashboardChartType.Bar:                            return "Bar";
                case DashboardChartType.Area:                           return "Area";
                case DashboardChartType.Spline:                         return "Spline";
                case DashboardChartType.SplineArea:                     return "SplineArea";
                case DashboardChartType.StepArea:                       return "StepArea";
                case DashboardChartType.StepLine:                       return "StepLine";
                case DashboardChartType.Composite:                      return "Composite";
                case DashboardChartType.Bubble:                         return "Bubble";
                case DashboardChartType.Candlestick:                    return "Candlestick";
                case DashboardChartType.OHLC:                           return "OHLC";
                case DashboardChartType.Pie:                            return "Pie";
                case DashboardChartType.RadialLines:                    return "RadialLines";
                case DashboardChartType.RadialColumns:                  return "RadialColumns";
                case DashboardChartType.RadialPie:                      return "RadialPie";
                case DashboardChartType.Scatter:                        return "Scatter";
                case DashboardChartType.PolarArea:                      return "PolarArea";
                case DashboardChartType.PolarLines:                     return "PolarLines";
                case DashboardChartType.PolarScatter:                   return "PolarScatter";
                case DashboardChartType.StackedColumn:                  return "StackedColumn";
                case DashboardChartType.StackedArea:                    return "StackedArea";
                case DashboardChartType.StackedBar:                     return "StackedBar";
                case DashboardChartType.Doughnut:                       return "Doughnut";
                case DashboardChartType.Funnel:                         return "Funnel";
                case DashboardChartType.TimeSeries:                     return "TimeSeries";
                // A chart member added to the enum later needs its own case here; without one it
                // is saved as "Column".
                default:                                                return "Column";
            }
        }

        /// <summary>
        /// Highest and Lowest have cases; any other value is written as "Highest".
        /// </summary>
        public static string WriteChoroplethMapColorType(DashboardChoroplethMapColorType value)
        {
            switch (value)
            {
                case DashboardChoroplethMapColorType.Highest:           return "Highest";
                case DashboardChoroplethMapColorType.Lowest:            return "Lowest";
                default:                                                return "Highest";
            }
        }

        /// <summary>
        /// Three content modes have cases; an unlisted value falls back to "AspectFit", the first
        /// case's token.
        /// </summary>
        public static string WriteContentModeType(DashboardContentModeType value)
        {
            switch (value)
            {
                case DashboardContentModeType.AspectFit:                return "AspectFit";
                case DashboardContentModeType.AspectFill:               return "AspectFill";
                case DashboardContentModeType.FullSize:                 return "FullSize";
                default:                                                return "AspectFit";
            }
        }

        /// <summary>
        /// Five data types map to their own names. An unrecognised value is written as "String", so
        /// data of an unmapped type is stored as text.
        /// </summary>
        public static string WriteDataType(DashboardDataType value)
        {
            switch (value)
            {
                case DashboardDataType.String:                          return "String";
                case DashboardDataType.Number:                          return "Number";
                case DashboardDataType.Date:                            return "Date";
                case DashboardDataType.DateTime:                        return "DateTime";
                case DashboardDataType.Time:                            return "Time";
                default:                                                return "String";
            }
        }

        /// <summary>
        /// Eight aggregation levels from Year down to Minute map to their own names. An unlisted
        /// value is written as "Year", the coarsest level listed.
        /// </summary>
        public static string WriteDateAggregationType(DashboardDateAggregationType value)
        {
            switch (value)
            {
                case DashboardDateAggregationType.Year:                 return "Year";
                case DashboardDateAggregationType.Semester:             return "Semester";
                case DashboardDateAggregationType.Quarter:              return "Quarter";
                case DashboardDateAggregationType.Month:                return "Month";
                case DashboardDateAggregationType.Week:                 return "Week";
                case DashboardDateAggregationType.Day:                  return "Day";
                case DashboardDateAggregationType.Hour:                 return "Hour";
                case DashboardDateAggregationType.Minute:               return "Minute";
                default:                                                return "Year";
            }
        }

        /// <summary>
        /// Maps 22 date rules to their own names, from None through CustomRule. The fallback is
        /// "None", the first case's token, so a rule member with no case is stored as no rule at
        /// all.
        /// </summary>
        public static string WriteDateRuleType(DashboardDateRuleType value)
        {
            switch (value)
            {
                case DashboardDateRuleType.None:                        return "None";
                case DashboardDateRuleType.CustomRange:                 return "CustomRange";
                case DashboardDateRuleType.LastWeek:                    return "LastWeek";
                case DashboardDateRuleType.LastMonth:                   return "LastMonth";
                case DashboardDateRuleType.LastYear:                    return "LastYear";
                case DashboardDateRuleType.YearToDate:                  return "YearToDate";
                case DashboardDateRuleType.QuarterToDate:               return "QuarterToDate";
                case DashboardDateRuleType.MonthToDate:                 return "MonthToDate";
                case DashboardDateRuleType.AllTime:                     return "AllTime";
                case DashboardDateRuleType.Yesterday:                   return "Yesterday";
                case DashboardDateRuleType.Today:                       return "Today";
                case DashboardDateRuleType.ThisMonth:                   return "ThisMonth";
                case DashboardDateRuleType.ThisQuarter:                 return "ThisQuarter";
                case DashboardDateRuleType.ThisYear:                    return "ThisYear";
                case DashboardDateRuleType.PreviousMonth:               return "PreviousMonth";
                case DashboardDateRuleType.PreviousQuarter:             return "PreviousQuarter";
                case DashboardDateRuleType.PreviousYear:                return "PreviousYear";
                case DashboardDateRuleType.NextMonth:                   return "NextMonth";
                case DashboardDateRuleType.NextQuarter:                 return "NextQuarter";
                case DashboardDateRuleType.NextYear:                    return "NextYear";
                case DashboardDateRuleType.TrailingTwelveMonths:        return "TrailingTwelveMonths";
                case DashboardDateRuleType.CustomRule:                  return "CustomRule";
                // Because this fallback equals a real case, an unmapped rule is stored exactly as
                // an explicit None.
                default:                                                return "None";
            }
        }

        /// <summary>
        /// Four filter modes have cases; an unlisted value is written as "AllValues".
        /// </summary>
        public static string WriteFilterEnumType(DashboardFilterEnumType value)
        {
            switch (value)
            {
                case DashboardFilterEnumType.AllValues:                 return "AllValues";
                case DashboardFilterEnumType.FilterEmptyValues:         return "FilterEmptyValues";
                case DashboardFilterEnumType.SelectedValues:            return "SelectedValues";
                case DashboardFilterEnumType.FilterByRule:              return "FilterByRule";
                default:                                                return "AllValues";
            }
        }

        /// <summary>
        /// Small, Medium and Large map to their own names; any other value becomes "Small".
        /// </summary>
        public static string WriteFontSizeType(DashboardFontSizeType value)
        {
            switch (value)
            {
                case DashboardFontSizeType.Small:                       return "Small";
                case DashboardFontSizeType.Medium:                      return "Medium";
                case DashboardFontSizeType.Large:                       return "Large";
                default:                                                return "Small";
            }
        }

        /// <summary>
        /// Four gauge views have cases; an unlisted value is written as "Circular", the first
        /// case's token.
        /// </summary>
        public static string WriteGaugeViewType(DashboardGaugeViewType value)
        {
            switch (value)
            {
                case DashboardGaugeViewType.Circular:                   return "Circular";
                case DashboardGaugeViewType.Linear:                     return "Linear";
                case DashboardGaugeViewType.SingleValue:                return "SingleValue";
                case DashboardGaugeViewType.BulletGraph:                return "BulletGraph";
                default:                                                return "Circular";
            }
        }

        /// <summary>
        /// Equals, Contains and Between have cases. Any other operator is written as "Equals", the
        /// same token the first case returns.
        /// </summary>
        public static string WriteGlobalFilterBindingOperatorType(DashboardGlobalFilterBindingOperatorType value)
        {
            switch (value)
            {
                case DashboardGlobalFilterBindingOperatorType.Equals:   return "Equals";
                case DashboardGlobalFilterBindingOperatorType.Contains: return "Contains";
                case DashboardGlobalFilterBindingOperatorType.Between:  return "Between";
                default:                                                return "Equals";
            }
        }

        /// <summary>
        /// String, Number and DateTime use the same tokens that WriteDataType writes for those
        /// names. This enum has no Date or Time cases, and any other value becomes "String".
        /// </summary>
        public static string WriteGlobalVariableValueType(DashboardGlobalVariableValueType value)
        {
            switch (value)
            {
                case DashboardGlobalVariableValueType.String:           return "String";
                case DashboardGlobalVariableValueType.Number:           return "Number";
                case DashboardGlobalVariableValueType.DateTime:         return "DateTime";
                default:                                                return "String";
            }
        }

        /// <summary>
        /// Both cases use the same tokens as the latitude and longitude cases in
        /// WriteMapLocationType. An unlisted value is written as "LatitudeLongitudeSingleField".
        /// </summary>
        public static string WriteHeatMapLocationType(DashboardHeatMapLocationType value)
        {
            switch (value)
            {
                case DashboardHeatMapLocationType.LatitudeLongitudeSingleField:                     return "LatitudeLongitudeSingleField";
                case DashboardHeatMapLocationType.LatitudeLongitudeFields:                          return "LatitudeLongitudeFields";
                default:                                                                            return "LatitudeLongitudeSingleField";
            }
        }

        /// <summary>
        /// Writes the same three tokens as WriteLabelDisplayMode, with the same fallback. Any value
        /// other than the three listed becomes "Percentage".
        /// </summary>
        public static string WriteIndicatorDifferenceMode(DashboardIndicatorDifferenceMode value)
        {
            switch (value)
            {
                case DashboardIndicatorDifferenceMode.Percentage:       return "Percentage";
                case DashboardIndicatorDifferenceMode.Value:            return "Value";
                case DashboardIndicatorDifferenceMode.ValueAndPercentage: return "ValueAndPercentage";
                default:                                                return "Percentage";
            }
        }

        /// <summary>
        /// Eleven date filters map to their own names, and several of them share tokens with
        /// WriteDateRuleType, such as "PreviousYear" and "ThisMonth". An unlisted value is written
        /// as "AllTime".
        /// </summary>
        public static string WriteIndicatorTargetDateFilterType(DashboardIndicatorTargetDateFilterType value)
        {
            switch (value)
            {
                case DashboardIndicatorTargetDateFilterType.AllTime:    return "AllTime";
                case DashboardIndicatorTargetDateFilterType.CustomRange: return "CustomRange";
                case DashboardIndicatorTargetDateFilterType.YearToDate: return "YearToDate";
                case DashboardIndicatorTargetDateFilterType.QuarterToDate: return "QuarterToDate";
                case DashboardIndicatorTargetDateFilterType.MonthToDate: return "MonthToDate";
                case DashboardIndicatorTargetDateFilterType.PreviousYear: return "PreviousYear";
                case DashboardIndicatorTargetDateFilterType.PreviousQuarter: return "PreviousQuarter";
                case DashboardIndicatorTargetDateFilterType.PreviousMonth: return "PreviousMonth";
                case DashboardIndicatorTargetDateFilterType.ThisYear:   return "ThisYear";
                case DashboardIndicatorTargetDateFilterType.ThisQuarter: return "ThisQuarter";
                case DashboardIndicatorTargetDateFilterType.ThisMonth:  return "ThisMonth";
                default:                                                return "AllTime";
            }
        }

        /// <summary>
        /// Eleven comparison views map to their own names. An unlisted value falls back to
        /// "YearToDatePreviousYear", the first case's token.
        /// </summary>
        public static string WriteIndicatorVisualizationType(DashboardIndicatorVisualizationType value)
        {
            switch (value)
            {
                case DashboardIndicatorVisualizationType.YearToDatePreviousYear:                    return "YearToDatePreviousYear";
                case DashboardIndicatorVisualizationType.QuarterToDatePreviousQuarter:              return "QuarterToDatePreviousQuarter";
                case DashboardIndicatorVisualizationType.QuarterToDatePreviousYear:                 return "QuarterToDatePreviousYear";
                case DashboardIndicatorVisualizationType.MonthToDatePreviousMonth:                  return "MonthToDatePreviousMonth";
                case DashboardIndicatorVisualizationType.MonthToDatePreviousYear:                   return "MonthToDatePreviousYear";
                case DashboardIndicatorVisualizationType.LastYears:                                 return "LastYears";
                case DashboardIndicatorVisualizationType.LastQuarters:                              return "LastQuarters";
                case DashboardIndicatorVisualizationType.LastMonths:                                return "LastMonths";
                case DashboardIndicatorVisualizationType.LastDays:                                  return "LastDays";
                case DashboardIndicatorVisualizationType.LastHours:                                 return "LastHours";
                case DashboardIndicatorVisualizationType.LastMinutes:                               return "LastMinutes";
                default:                                                                            return "YearToDatePreviousYear";
            }
        }

        /// <summary>
        /// Percentage, Value and ValueAndPercentage have cases; anything else is written as
        /// "Percentage".
        /// </summary>
        public static string WriteLabelDisplayMode(DashboardLabelDisplayMode value)
        {
            switch (value)
            {
                case DashboardLabelDisplayMode.Percentage:              return "Percentage";
                case DashboardLabelDisplayMode.Value:                   return "Value";
                case DashboardLabelDisplayMode.ValueAndPercentage:      return "ValueAndPercentage";
                default:                                                return "Percentage";
            }
        }

        /// <summary>
        /// Three location kinds have cases. An unlisted value is written as "Geocoding", the first
        /// case's token, not as one of the latitude and longitude layouts.
        /// </summary>
        public static string WriteMapLocationType(DashboardMapLocationType value)
        {
            switch (value)
            {
                case DashboardMapLocationType.Geocoding:                return "Geocoding";
                case DashboardMapLocationType.LatitudeLongitudeSingleField:          return "LatitudeLongitudeSingleField";
                case DashboardMapLocationType.LatitudeLongitudeFields:  return "LatitudeLongitudeFields";
                default:                                                return "Geocoding";
            }
        }

        /// <summary>
        /// Standard, Satellite and Hybrid map to their own names; any other value becomes
        /// "Standard".
        /// </summary>
        public static string WriteMapVisualizationType(DashboardMapVisualizationType value)
        {
            switch (value)
            {
                case DashboardMapVisualizationType.Standard:            return "Standard";
                case DashboardMapVisualizationType.Satellite:           return "Satellite";
                case DashboardMapVisualizationType.Hybrid:              return "Hybrid";
                default:                                                return "Standard";
            }
        }

        /// <summary>
        /// Three negative number styles have cases; an unlisted value is written as "Empty".
        /// </summary>
        public static string WriteNegativeFormatType(DashboardNegativeFormatType value)
        {
            switch (value)
            {
                case DashboardNegativeFormatType.Empty:                 return "Empty";
                case DashboardNegativeFormatType.MinusSign:             return "MinusSign";
                case DashboardNegativeFormatType.Parenthesis:           return "Parenthesis";
                default:                                                return "Empty";
            }
        }

        /// <summary>
        /// Four formatting kinds have cases. An unlisted value is written as "None", the same token
        /// as the None case.
        /// </summary>
        public static string WriteNumberFormattingType(DashboardNumberFormattingType value)
        {
            switch (value)
            {
                case DashboardNumberFormattingType.None:                return "None";
                case DashboardNumberFormattingType.Number:              return "Number";
                case DashboardNumberFormattingType.Percent:             return "Percent";
                case DashboardNumberFormattingType.Currency:            return "Currency";
                default:                                                return "None";
            }
        }

        /// <summary>
        /// Eleven numeric rules map to their own names. The fallback "None" equals the first case,
        /// so an unmapped rule is stored as no rule.
        /// </summary>
        public static string WriteNumberRuleType(DashboardNumberRuleType value)
        {
            switch (value)
            {
                case DashboardNumberRuleType.None:                      return "None";
                case DashboardNumberRuleType.TopItems:                  return "TopItems";
                case DashboardNumberRuleType.TopPercent:                return "TopPercent";
                case DashboardNumberRuleType.BottomItems:               return "BottomItems";
                case DashboardNumberRuleType.BottomPercent:             return "BottomPercent";
                case DashboardNumberRuleType.AboveAverage:              return "AboveAverage";
                case DashboardNumberRuleType.AboveValue:                return "AboveValue";
                case DashboardNumberRuleType.BelowAverage:              return "BelowAverage";
                case DashboardNumberRuleType.BelowValue:                return "BelowValue";
                case DashboardNumberRuleType.AboveEqualsValue:          return "AboveEqualsValue";
                case DashboardNumberRuleType.BelowEqualsValue:          return "BelowEqualsValue";
                default:                                                return "None";
            }
        }

        /// <summary>
        /// Single, Range and ConditionalFormatting have cases; any other mode is written as
        /// "Single".
        /// </summary>
        public static string WriteScatterMapColorizationModeType(DashboardScatterMapColorizationModeType value)
        {
            switch (value)
            {
                case DashboardScatterMapColorizationModeType.Single:    return "Single";
                case DashboardScatterMapColorizationModeType.Range:     return "Range";
                case DashboardScatterMapColorizationModeType.ConditionalFormatting: return "ConditionalFormatting";
                default:                                                return "Single";
            }
        }

        /// <summary>
        /// Seven shapes, None among them, have cases. An unlisted value is written as "None", so it
        /// is stored as no shape.
        /// </summary>
        public static string WriteShapeType(DashboardShapeType value)
        {
            switch (value)
            {
                case DashboardShapeType.None:                           return "None";
                case DashboardShapeType.Circle:                         return "Circle";
                case DashboardShapeType.ArrowUp:                        return "ArrowUp";
                case DashboardShapeType.ArrowRight:                     return "ArrowRight";
                case DashboardShapeType.ArrowDown:                      return "ArrowDown";
                case DashboardShapeType.ArrowLeft:                      return "ArrowLeft";
                case DashboardShapeType.Dash:                           return "Dash";
                default:                                                return "None";
            }
        }

        /// <summary>
        /// None, Asc and Desc map to their own names; any other value is written as "None", meaning
        /// unsorted.
        /// </summary>
        public static string WriteSortingType(DashboardSortingType value)
        {
            switch (value)
            {
                case DashboardSortingType.None:                         return "None";
                case DashboardSortingType.Asc:                          return "Asc";
                case DashboardSortingType.Desc:                         return "Desc";
                default:                                                return "None";
            }
        }

        /// <summary>
        /// Seven string rules have cases, None among them, and the fallback is also "None".
        /// WriteDashboardStringRuleOperator, by contrast, has no None token and falls back to
        /// "NotEmpty".
        /// </summary>
        public static string WriteStringRuleType(DashboardStringRuleType value)
        {
            switch (value)
            {
                case DashboardStringRuleType.None:                      return "None";
                case DashboardStringRuleType.Equals:                    return "Equals";
                case DashboardStringRuleType.NotEquals:                 return "NotEquals";
                case DashboardStringRuleType.Contains:                  return "Contains";
                case DashboardStringRuleType.NotContains:               return "NotContains";
                case DashboardStringRuleType.StartsWith:                return "StartsWith";
                case DashboardStringRuleType.EndsWith:                  return "EndsWith";
                default:                                                return "None";
            }
        }

        /// <summary>
        /// Five line styles have cases; an unlisted value is written as "Solid".
        /// </summary>
        public static string WriteDashboardChartLineStyle(DashboardChartLineStyle value)
        {
            switch (value)
            {
                case DashboardChartLineStyle.Solid:                     return "Solid";
                case DashboardChartLineStyle.Dashed:                    return "Dashed";
                case DashboardChartLineStyle.Dotted:                    return "Dotted";
                case DashboardChartLineStyle.DashDot:                   return "DashDot";
                case DashboardChartLineStyle.DashDotDot:                return "DashDotDot";
                default:                                                return "Solid";
            }
        }

        /// <summary>
        /// Six chart line kinds have cases; an unlisted value falls back to "None", the first
        /// case's token.
        /// </summary>
        public static string WriteDashboardChartLineType(DashboardChartLineType value)
        {
            switch (value)
            {
                case DashboardChartLineType.None:                       return "None";
                case DashboardChartLineType.Data:                       return "Data";
                case DashboardChartLineType.FixedValue:                 return "FixedValue";
                case DashboardChartLineType.Highest:                    return "Highest";
                case DashboardChartLineType.Lowest:                     return "Lowest";
                case DashboardChartLineType.Average:                    return "Average";
                default:                                                return "None";
            }
        }

        /// <summary>
        /// Inherit, Left, Center and Right have cases; any other alignment is written as "Inherit".
        /// </summary>
        public static string WriteTextAlignment(DashboardTextAlignment value)
        {
            switch (value)
            {
                case DashboardTextAlignment.Inherit:                    return "Inherit";
                case DashboardTextAlignment.Left:                       return "Left";
                case DashboardTextAlignment.Center:                     return "Center";
                case DashboardTextAlignment.Right:                      return "Right";
                default:                                                return "Inherit";
            }
        }

        /// <summary>
        /// None, CustomRange and AllTime have cases; an unlisted value is written as "None".
        /// </summary>
        public static string WriteTimeRuleType(DashboardTimeRuleType value)
        {
            switch (value)
            {
                case DashboardTimeRuleType.None:                        return "None";
                case DashboardTimeRuleType.CustomRange:                 return "CustomRange";
                case DashboardTimeRuleType.AllTime:                     return "AllTime";
                default:                                                return "None";
            }
        }

        /// <summary>
        /// Only Green and Red have cases; every other value becomes "Green".
        /// </summary>
        public static string WriteTreeMapBoundColorType(DashboardTreeMapBoundColorType value)
        {
            switch (value)
            {
                case DashboardTreeMapBoundColorType.Green:              return "Green";
                case DashboardTreeMapBoundColorType.Red:                return "Red";
                default:                                                return "Green";
            }
        }

        /// <summary>
        /// SingleColor and Gradient have cases; an unlisted value is written as "SingleColor".
        /// </summary>
        public static string WriteTreeMapColorType(DashboardTreeMapColorType value)
        {
            switch (value)
            {
                case DashboardTreeMapColorType.SingleColor:             return "SingleColor";
                case DashboardTreeMapColorType.Gradient:                return "Gradient";
                default:                                                return "SingleColor";
            }
        }

        /// <summary>
        /// Three layouts have cases; an unlisted value falls back to "Squarified", the first case's
        /// token.
        /// </summary>
        public static string WriteTreeMapLayoutEnumType(DashboardTreeMapLayoutEnumType value)
        {
            switch (value)
            {
                case DashboardTreeMapLayoutEnumType.Squarified:         return "Squarified";
                case DashboardTreeMapLayoutEnumType.SliceAndDice:       return "SliceAndDice";
                case DashboardTreeMapLayoutEnumType.Strip:              return "Strip";
                default:                                                return "Squarified";
            }
        }

        /// <summary>
        /// Thirteen trendline kinds map to their own names, seven fits and five averages after
        /// None. An unlisted value is written as "None", so it is stored as having no trendline.
        /// </summary>
        public static string WriteTrendlineType(DashboardTrendlineType value)
        {
            switch (value)
            {
                case DashboardTrendlineType.None:                       return "None";
                case DashboardTrendlineType.LinearFit:                  return "LinearFit";
                case DashboardTrendlineType.QuadraticFit:               return "QuadraticFit";
                case DashboardTrendlineType.CubicFit:                   return "CubicFit";
                case DashboardTrendlineType.QuarticFit:                 return "QuarticFit";
                case DashboardTrendlineType.LogarithmicFit:             return "LogarithmicFit";
                case DashboardTrendlineType.ExponentialFit:             return "ExponentialFit";
                case DashboardTrendlineType.PowerLawFit:                return "PowerLawFit";
                case DashboardTrendlineType.SimpleAverage:              return "SimpleAverage";
                case DashboardTrendlineType.ExponentialAverage:         return "ExponentialAverage";
                case DashboardTrendlineType.ModifiedAverage:            return "ModifiedAverage";
                case DashboardTrendlineType.CumulativeAverage:          return "CumulativeAverage";
                case DashboardTrendlineType.WeightedAverage:            return "WeightedAverage";
                default:                                                return "None";
            }
        }

        /// <summary>
        /// Regular and Date have cases; any other dimension kind is written as "Regular".
        /// </summary>
        public static string WriteXmlaDimensionEnumType(DashboardXmlaDimensionEnumType value)
        {
            switch (value)
            {
                case DashboardXmlaDimensionEnumType.Regular:            return "Regular";
                case DashboardXmlaDimensionEnumType.Date:               return "Date";
                default:                                                return "Regular";
            }
        }

        /// <summary>
        /// Five element kinds have cases. An unlisted value is written as "Dimension", the first
        /// case's token.
        /// </summary>
        public static string WriteXmlaElementType(DashboardXmlaElementType value)
        {
            switch (value)
            {
                case DashboardXmlaElementType.Dimension:                return "Dimension";
                case DashboardXmlaElementType.Level:                    return "Level";
                case DashboardXmlaElementType.Hierarchy:                return "Hierarchy";
                case DashboardXmlaElementType.Member:                   return "Member";
                case DashboardXmlaElementType.Set:                      return "Set";
                default:                                                return "Dimension";
            }
        }

        /// <summary>
        /// Auto and the four single-letter members map to their own names. The default returns
        /// "None", a token that no case produces, so only the default branch can emit it, and every
        /// other value of CPMKFormattingType lands there.
        /// </summary>
        public static string WriteMKFormattingType(CPMKFormattingType value)
        {
            switch (value)
            {
                case CPMKFormattingType.Auto:                               return "Auto";
                case CPMKFormattingType.T:                                  return "T";
                case CPMKFormattingType.B:                                  return "B";
                case CPMKFormattingType.M:                                  return "M";
                case CPMKFormattingType.K:                                  return "K";
                default:                                                    return "None";
            }
        }

        /// <summary>
        /// Unlike most methods here, an unlisted DashboardElementType does not fall back to a
        /// token. Five members have cases, and any other value makes the call throw.
        /// </summary>
        public static string WriteDashboardElementType(DataLayer.Api.DashboardElementType value)
        {
            switch (value)
            {
                case DataLayer.Api.DashboardElementType.Field:              return "Field";
                case DataLayer.Api.DashboardElementType.AdditionalTable:    return "AdditionalTable";
                case DataLayer.Api.DashboardElementType.ServiceAdditionalTable:   return "ServiceAdditionalTable";
                case DataLayer.Api.DashboardElementType.Binding:            return "Binding";
                case DataLayer.Api.DashboardElementType.MeasureColumn:      return "MeasureColumn";
                // Throws System.Exception, so serializing the enclosing object stops with that
                // exception. A member added to the enum needs a case here before its values can be
                // written.
                default:                                                    throw new Exception("Unidentified string for DashboardElementType");
            }
        }

        /// <summary>
        /// None, Label and Value have their own cases. Every other value is written as
        /// "LabelValue", a token that only the default branch produces.
        /// </summary>
        public static string WriteDashboardChartCenterLabelMode(DashboardChartCenterLabelMode value)
        {
            switch (value)
            {
                case DashboardChartCenterLabelMode.None:                    return "None";
                case DashboardChartCenterLabelMode.Label:                   return "Label";
                case DashboardChartCenterLabelMode.Value:                   return "Value";
                default:                                                    return "LabelValue";
            }
        }

        /// <summary>
        /// Both, Horizontal and Vertical have cases. Any other value writes "None", which only the
        /// default produces.
        /// </summary>
        public static string WriteDashboardChartGridLinesMode(DashboardChartGridLinesMode value)
        {
            switch (value)
            {
                case DashboardChartGridLinesMode.Both:                      return "Both";
                case DashboardChartGridLinesMode.Horizontal:                return "Horizontal";
                case DashboardChartGridLinesMode.Vertical:                  return "Vertical";
                default:                                                    return "None";
            }
        }

        /// <summary>
        /// Both, XAxis and YAxis have cases; every other value is written as "None" by the default
        /// branch.
        /// </summary>
        public static string WriteDashboardChartAxisTitlesMode(DashboardChartAxisTitlesMode value)
        {
            switch (value)
            {
                case DashboardChartAxisTitlesMode.Both:                     return "Both";
                case DashboardChartAxisTitlesMode.XAxis:                    return "XAxis";
                case DashboardChartAxisTitlesMode.YAxis:                    return "YAxis";
                default:                                                    return "None";
            }
        }

        /// <summary>
        /// Six periods from Day to Year map to their own names. There is no fallback token: any
        /// other value, such as (PeriodType)99, reaches the default and throws System.Exception.
        /// </summary>
        public static string WritePeriodType(PeriodType value)
        {
            switch (value)
            {
                case PeriodType.Day:                return "Day";
                case PeriodType.Week:               return "Week";
                case PeriodType.Month:              return "Month";
                case PeriodType.Quarter:            return "Quarter";
                case PeriodType.Semester:           return "Semester";
                case PeriodType.Year:               return "Year";
                // Throwing here means a PeriodType member without a case cannot be serialized at
                // all, unlike the silent fallbacks above.
                default:                            throw new Exception("Unidentified string for PeriodType");
            }
        }

        /// <summary>
        /// Six relations map to their own names. As in WritePeriodType, any other value throws
        /// System.Exception instead of being written.
        /// </summary>
        public static string WritePeriodRelation(PeriodRelation value)
        {
            switch (value)
            {
                case PeriodRelation.All:            return "All";
                case PeriodRelation.Previous:       return "Previous";
                case PeriodRelation.Last:           return "Last";
                case PeriodRelation.ToDate:         return "ToDate";
                case PeriodRelation.This:           return "This";
                case PeriodRelation.Next:           return "Next";
                default:                            throw new Exception("Unidentified string for PeriodRelation");
            }
        }

        public static string WriteDashboardChartLegendLocation(DashboardChartLegendLocation value)
        {
            switch (value)
            {
                case DashboardChartLegendLocation.Bottom:           return "Bottom";
                // Only Bottom has a case, so every other legend location is written as "Top" by
                // this default.
                default:                                            return "Top";
            }
        }

        /// <summary>
        /// Center and Right have cases; any other alignment, including an out-of-range value, is
        /// written as "Left".
        /// </summary>
        public static string WriteDashboardChartLegendHorizontalAlignment(DashboardChartLegendHorizontalAlignment value)
        {
            switch (value)
            {
                case DashboardChartLegendHorizontalAlignment.Center:    return "Center";
                case DashboardChartLegendHorizontalAlignment.Right:     return "Right";
                default:                                                return "Left";
            }
        }

        /// <summary>
        /// Rules, Scales and Bars have cases; any other style is written as "None" by the default
        /// branch.
        /// </summary>
        public static string WriteConditionalFormattingStyle(ConditionalFormattingStyle value)
        {
            switch (value)
            {
                case ConditionalFormattingStyle.Rules:                  return "Rules";
                case ConditionalFormattingStyle.Scales:                 return "Scales";
                case ConditionalFormattingStyle.Bars:                   return "Bars";
                default:                                                return "None";
            }
        }

        /// <summary>
        /// Five comparison operators have cases. Every other value is written as "Equal", a token
        /// that no case produces.
        /// </summary>
        public static string WriteDashboardNumericRuleOperator(DashboardNumericRuleOperator value)
        {
            switch (value)
            {
                case DashboardNumericRuleOperator.NotEqual:             return "NotEqual";
                case DashboardNumericRuleOperator.GreaterThan:          return "GreaterThan";
                case DashboardNumericRuleOperator.LessThan:             return "LessThan";
                case DashboardNumericRuleOperator.GreaterThanOrEqual:   return "GreaterThanOrEqual";
                case DashboardNumericRuleOperator.LessThanOrEqual:      return "LessThanOrEqual";
                default:                                                return "Equal";
            }
        }

        /// <summary>
        /// Percentage and Field keep their member names, and any other value becomes "NumberValue".
        /// </summary>
        public static string WriteConditionalFormattingInputType(ConditionalFormattingInputType value)
        {
            switch (value)
            {
                case ConditionalFormattingInputType.Percentage:         return "Percentage";
                // Here the token differs from the member name: StringValue is written as "String",
                // and on the next line DateValue is written as "Date".
                case ConditionalFormattingInputType.StringValue:        return "String";
                case ConditionalFormattingInputType.DateValue:          return "Date";
                case ConditionalFormattingInputType.Field:              return "Field";
                default:                                                return "NumberValue";
            }
        }

        /// <summary>
        /// Seven operators map to their own names. Every other value is written as "NotEmpty", a
        /// fallback that is not the first case, unlike most methods here.
        /// </summary>
        public static string WriteDashboardStringRuleOperator(DashboardStringRuleOperator value)
        {
            switch (value)
            {
                case DashboardStringRuleOperator.Equals:                return "Equals";
                case DashboardStringRuleOperator.NotEquals:             return "NotEquals";
                case DashboardStringRuleOperator.Contains:              return "Contains";
                case DashboardStringRuleOperator.NotContains:           return "NotContains";
                case DashboardStringRuleOperator.StartsWith:            return "StartsWith";
                case DashboardStringRuleOperator.EndsWith:              return "EndsWith";
                case DashboardStringRuleOperator.Empty:                 return "Empty";
                default:                                                return "NotEmpty";
            }
        }
    }
}
