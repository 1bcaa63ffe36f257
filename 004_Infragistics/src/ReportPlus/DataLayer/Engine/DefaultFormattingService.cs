/*
 * Turns dates, fiscal periods and numbers into display strings. Date and number methods resolve a
 * CultureInfo from the spec's locale and otherwise fall back to the current or invariant culture,
 * per UseCurrentCulture. Fiscal periods are passed straight to NativeExprUtility. Numbers get a
 * .NET custom format string built in stages: decimals, grouping, magnitude suffix, currency or
 * percent, then the negative section. Only after that is the value scaled and formatted.
 */
using System;
using System.Globalization;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class DefaultFormattingService : BaseFormattingService
    {
        /// <summary>
        /// Chooses the fallback when no usable locale is given: true, the constructor's default,
        /// uses the thread's current culture, and false uses the invariant culture.
        /// </summary>
        public Boolean UseCurrentCulture { get; set; }

        public DefaultFormattingService()
        {
            this.UseCurrentCulture = true;
        }
        
        /// <summary>
        /// A null spec or locale skips the lookup. An unknown culture name throws inside
        /// CultureInfo.GetCultureInfo; the exception is caught and logged, so formatting still
        /// proceeds with the fallback culture.
        /// </summary>
        CultureInfo GetCultureInfo(FormattingSpec formatting)
        {
            CultureInfo xResult = null;
            var locale = formatting?.Locale;
            if (locale != null)
            {
                try
                {
                    xResult = CultureInfo.GetCultureInfo(locale);
                }
                catch
                {
                    LoggerFactory.Instance.GetLogger().Debug("culture not found: {}", locale);
                }
            }

            if (xResult != null)
            {
                return xResult;
            }
            
            if (this.UseCurrentCulture)
                return CultureInfo.CurrentCulture;
            else
                return CultureInfo.InvariantCulture;
        }

        public override string FormatAggregatedDate(DateTime value, DashboardDataType type, DashboardDateAggregationType aggregation, DateFormattingSpec formatting)
        {
            // An explicit DateFormat in the spec wins; otherwise the default for the data type and
            // aggregation level is used.
            var fmt = formatting?.DateFormat ?? GetDefaultDateAggregationFormat(type, aggregation);
            return this.FormatDate(value, type, fmt, GetCultureInfo(formatting));
        }

        /// <summary>
        /// localTimeZone is not read here; the value is formatted as given.
        /// </summary>
        public override string FormatDate(DateTime value, DashboardDataType type, DateFormattingSpec formatting, bool localTimeZone)
        {
            var fmt = formatting?.DateFormat ?? GetDefaultDateFormatForType(type);
            return this.FormatDate(value, type, fmt, GetCultureInfo(formatting));
        }

        private string FormatDate(DateTime value, DashboardDataType type, string dateFormat, CultureInfo culture)
        {
            // Special format tokens are resolved against the value before the type dispatch, so
            // every type helper sees the processed string.
            dateFormat = DashboardModelUtils.ProcessSpecialDateFormatting(dateFormat, value);

            switch (type)
            {
                case DashboardDataType.DateTime: return TypeHelperDateTime.ToString(value, dateFormat, culture);
                case DashboardDataType.Time: return TypeHelperTime.ToString(value, dateFormat, culture);
                case DashboardDataType.Date: return TypeHelperDate.ToString(value, dateFormat, culture);
            }
            // Types other than DateTime, Time and Date ignore both the format and the culture.
            return value.ToString();
        }

        public override string FormatFiscalYear(Int32 year)
        {
            return NativeExprUtility.FormatFiscalYearResult(year);
        }


        public override string FormatFiscalSemester(Int32 year, Int32 semester)
        {
            return NativeExprUtility.FormatFiscalSemesterResult(year, semester);
        }

        public override string FormatFiscalQuarter(Int32 year, Int32 quarter)
        {
            return NativeExprUtility.FormatFiscalQuarterResult(year, quarter);
        }
        
        /// <summary>
        /// spec must be non-null, since its fields are read directly; a NaN value gives an empty
        /// string. Trace for 2 decimals, grouping on, currency '€', parentheses for negatives and
        /// no suffix: "0.00" → "#,##0.00" → "'€'#,##0.00" → "'€'#,##0.00;('€'#,##0.00)".
        /// </summary>
        public override String FormatNumber(double value, NumberFormattingSpec spec, bool ignoreMkFormatting)
        {
            //if the value is NaN, return empty string
            if (Double.IsNaN(value))
            {
                return string.Empty;
            }
                   
            // ignoreMkFormatting forces no suffix and, through MkValue below, no scaling.
            var mKFormattingTypeOriginal = ignoreMkFormatting ? CPMKFormattingType.None : spec.MKFormat;
            
            var fmt = DecimalsFormat(spec.DecimalDigits);
            //do this first as it overrides the decimals format
            fmt = ThousandsFormat(fmt, spec.ShowGroupingSeparator);
            fmt = MkFormat(fmt, value, mKFormattingTypeOriginal, spec.Locale);
            if (spec.FormatType == DashboardNumberFormattingType.Currency)
            {
                // Quotes make the symbol a literal, so its characters are not read as format
                // specifiers; an empty symbol falls back to "$".
                var currencySymbol = string.IsNullOrEmpty(spec.CurrencySymbol) ? "$" : spec.CurrencySymbol;
                fmt = $"'{currencySymbol}'{fmt}";
            }
            
            if (spec.FormatType == DashboardNumberFormattingType.Percent)
            {
                fmt += "%";
            }
            fmt = NegativeFormat(fmt, spec.NegativeFormat == DashboardNegativeFormatType.Parenthesis);

            // Suffix detection above sees the original value; only the number that gets printed is
            // scaled here.
            value = CPMKFormattingUtils.MkValue(value, mKFormattingTypeOriginal);
            return TypeHelperNumber.ToString(value, fmt, GetCultureInfo(spec));
        }
        
        static string NegativeFormat(string fmt, bool useParenthesisForNegativeNumbers)
        {
            if (!useParenthesisForNegativeNumbers) return fmt;
            // The part after ';' is the .NET format section for negative numbers, and the number
            // inside it prints without a minus sign: -5 with "0" gives "(5)".
            return $"{fmt};({fmt})";
        }

        static string ThousandsFormat(string fmt, bool showThousandsSeparator)
        {
            if (!showThousandsSeparator) return fmt;
            return $"#,##{fmt}";
        }

        static string DecimalsFormat(int decimals)
        {
            // Zero or negative decimal counts give a whole-number format; 3 gives "0.000".
            if (decimals <= 0)
            {
                return "0";
            }
            
            return $"0.{TypeHelperString.Replicate("0", decimals)}";
        }

        static string MkFormat(string fmt, double value, CPMKFormattingType mKFormattingTypeOriginal, string locale)
        {
            var squareBracketEnclosedMKSuffix = CPMKFormattingUtils.AutoDetectMKSuffixForValue(value, mKFormattingTypeOriginal, locale);
            // A null suffix leaves the format unchanged; otherwise the suffix is appended in
            // single quotes so it prints literally.
            return squareBracketEnclosedMKSuffix == null ? fmt : $"{fmt}'{squareBracketEnclosedMKSuffix}'";
        }
    }
}
