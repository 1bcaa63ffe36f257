/*
 * Implements the formula language's date and time functions as ExprFunctionNode subclasses, each
 * overriding EvaluateFunction on an already-built argument array. Most of them also override
 * GetResultType to declare what they return. The functions that yield a single number share
 * ExprDatePartFunctionNode, which converts the first argument with ToDate, returns null when that
 * fails, and otherwise wraps the subclass's GetPart value with Number. The fiscal variants read
 * the fiscal start month from the second argument. Optional trailing arguments are read through
 * Arg and tested with IsMissing, while required ones are indexed directly.
 */
using System;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;

// The date and time functions of the formula language. Dates are UTC; an argument that isn't a
// date, a time or text holding a date gives a missing result.
namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions.Date
{
    /// <summary>
    /// A number taken from the date in the first argument.
    /// </summary>
    public abstract class ExprDatePartFunctionNode : ExprFunctionNode
    {
        /// <summary>
        /// The null check comes before GetPart, so subclasses only ever see a real date. A first
        /// argument that is missing or cannot be converted gives null rather than 0.
        /// </summary>
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            DateTime? date = ToDate(args[0]);
            if (date == null)
            {
                return null;
            }
            return Number(this.GetPart(date.Value, args));
        }

        protected abstract double GetPart(DateTime date, object[] args);

        /// <summary>
        /// The (int) cast truncates toward zero, so 7.9 becomes 7. Used by FQUARTER, FSEMESTER,
        /// FYEAR2 and FMONTH2, whose descriptors all require two arguments.
        /// </summary>
        protected static int FiscalMonth(object[] args)
        {
            return (int)ToDouble(args[1]);
        }
    }

    /// <summary>
    /// DATE(year, month, day, hour, minute, second): the parts left out are 1 for month and day
    /// and 0 for the time.
    /// </summary>
    public class ExprFunctionNodeDate : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            // Six slots for year, month, day, hour, minute and second. A slot stays null when its
            // argument is missing, leaving the value for that part to CreateDateTime.
            double?[] parts = new double?[6];
            for (int i = 0; i < parts.Length; i++)
            {
                object arg = Arg(args, i);
                parts[i] = IsMissing(arg) ? (double?)null : ToDouble(arg);
            }
            // Only the year is required. DATE(2020) still reaches CreateDateTime, while a missing
            // year returns null before it.
            if (parts[0] == null)
            {
                return null;
            }
            return NativeExprUtility.CreateDateTime(parts[0], parts[1], parts[2], parts[3], parts[4], parts[5]);
        }

        protected override DashboardDataType? GetResultType(object[] argTypes)
        {
            return DashboardDataType.DateTime;
        }
    }

    public class ExprFunctionNodeTime : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            // Only the hour is required. Minute and second fall back to 0 here, and fractions are
            // truncated, so TIME(9.7, 30) builds TimeValue(9, 30, 0, 0).
            if (IsMissing(args[0]))
            {
                return null;
            }
            object minute = Arg(args, 1);
            object second = Arg(args, 2);
            return new TimeValue((int)ToDouble(args[0]), IsMissing(minute) ? 0 : (int)ToDouble(minute), IsMissing(second) ? 0 : (int)ToDouble(second), 0);
        }

        protected override DashboardDataType? GetResultType(object[] argTypes)
        {
            return DashboardDataType.Time;
        }
    }

    public class ExprFunctionNodeNow : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            // Unlike DATE, which stops with null when the year is missing, this passes all six
            // parts as null and leaves the result entirely to CreateDateTime.
            return NativeExprUtility.CreateDateTime(null, null, null, null, null, null);
        }

        protected override DashboardDataType? GetResultType(object[] argTypes)
        {
            return DashboardDataType.DateTime;
        }
    }

    public class ExprFunctionNodeToday : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            // UtcNow.Date drops the time of day, and the kind is set to Utc explicitly. Late in
            // the evening west of UTC, this already gives the next calendar day.
            return DateTime.SpecifyKind(DateTime.UtcNow.Date, DateTimeKind.Utc);
        }

        protected override DashboardDataType? GetResultType(object[] argTypes)
        {
            return DashboardDataType.Date;
        }
    }

    /// <summary>
    /// DATEVALUE(text, format, locale): the date written in the text.
    /// </summary>
    public class ExprFunctionNodeDatevalue : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            // A DateTime argument is passed through as is, so the format and locale are not used
            // in that case.
            if (args[0] is DateTime)
            {
                return args[0];
            }
            string text = ToText(args[0]);
            if (text == null)
            {
                return null;
            }
            // The descriptor's minimum is one parameter, so format and locale are optional and go
            // through Arg before ToText.
            return NativeExprUtility.ParseStringDate(text, ToText(Arg(args, 1)), ToText(Arg(args, 2)));
        }

        protected override DashboardDataType? GetResultType(object[] argTypes)
        {
            return DashboardDataType.DateTime;
        }
    }

    /// <summary>
    /// FORMATDATE(date, format, locale), the format as in .NET date formats.
    /// </summary>
    public class ExprFunctionNodeFormatdate : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            DateTime? date = ToDate(args[0]);
            if (date == null)
            {
                return null;
            }
            // args[1] is indexed directly because the descriptor's minimum of two parameters makes
            // the format required. Only the locale goes through Arg.
            return NativeExprUtility.FormatDate(date.Value, ToText(args[1]), ToText(Arg(args, 2)));
        }

        protected override DashboardDataType? GetResultType(object[] argTypes)
        {
            return DashboardDataType.String;
        }
    }

    public class ExprFunctionNodeMonthname : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            DateTime? date = ToDate(args[0]);
            // The locale is optional; when it is left out, the result of ToText for the missing
            // argument is what GetMonthname receives.
            return date == null ? null : NativeExprUtility.GetMonthname(date.Value, ToText(Arg(args, 1)));
        }

        protected override DashboardDataType? GetResultType(object[] argTypes)
        {
            return DashboardDataType.String;
        }
    }

    public class ExprFunctionNodeMonthshortname : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            DateTime? date = ToDate(args[0]);
            return date == null ? null : NativeExprUtility.GetMonthshortname(date.Value, ToText(Arg(args, 1)));
        }

        protected override DashboardDataType? GetResultType(object[] argTypes)
        {
            return DashboardDataType.String;
        }
    }

    /// <summary>
    /// FYEAR(date, fiscalMonth): the fiscal year as text, such as "FY 2017".
    /// </summary>
    public class ExprFunctionNodeFyear : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            DateTime? date = ToDate(args[0]);
            // Unlike the fiscal part functions, FYEAR checks the fiscal month with IsMissing and
            // returns null without it.
            if (date == null || IsMissing(args[1]))
            {
                return null;
            }
            // GetFiscalYear yields the number that FYEAR2 returns as is. Here
            // FormatFiscalYearResult turns it into text.
            return NativeExprUtility.FormatFiscalYearResult(NativeExprUtility.GetFiscalYear(date.Value, (int)ToDouble(args[1])));
        }

        protected override DashboardDataType? GetResultType(object[] argTypes)
        {
            return DashboardDataType.String;
        }
    }

    public class ExprFunctionNodeFquarter : ExprDatePartFunctionNode
    {
        protected override double GetPart(DateTime date, object[] args)
        {
            return NativeExprUtility.GetFiscalQuarter(date, FiscalMonth(args));
        }
    }

    public class ExprFunctionNodeFsemester : ExprDatePartFunctionNode
    {
        protected override double GetPart(DateTime date, object[] args)
        {
            return NativeExprUtility.GetFiscalSemester(date, FiscalMonth(args));
        }
    }

    public class ExprFunctionNodeYear : ExprDatePartFunctionNode
    {
        protected override double GetPart(DateTime date, object[] args)
        {
            return NativeExprUtility.GetYear(date);
        }
    }

    public class ExprFunctionNodeQuarter : ExprDatePartFunctionNode
    {
        protected override double GetPart(DateTime date, object[] args)
        {
            return NativeExprUtility.GetQuarter(date);
        }
    }

    public class ExprFunctionNodeMonth : ExprDatePartFunctionNode
    {
        protected override double GetPart(DateTime date, object[] args)
        {
            return NativeExprUtility.GetMonth(date);
        }
    }

    public class ExprFunctionNodeDay : ExprDatePartFunctionNode
    {
        protected override double GetPart(DateTime date, object[] args)
        {
            return NativeExprUtility.GetDay(date);
        }
    }

    public class ExprFunctionNodeHour : ExprDatePartFunctionNode
    {
        protected override double GetPart(DateTime date, object[] args)
        {
            return NativeExprUtility.GetHour(date);
        }
    }

    public class ExprFunctionNodeMinute : ExprDatePartFunctionNode
    {
        protected override double GetPart(DateTime date, object[] args)
        {
            return NativeExprUtility.GetMinute(date);
        }
    }

    public class ExprFunctionNodeSecond : ExprDatePartFunctionNode
    {
        protected override double GetPart(DateTime date, object[] args)
        {
            return NativeExprUtility.GetSecond(date);
        }
    }

    public class ExprFunctionNodeMillisecond : ExprDatePartFunctionNode
    {
        protected override double GetPart(DateTime date, object[] args)
        {
            return NativeExprUtility.GetMillisecond(date);
        }
    }

    public class ExprFunctionNodeWeekday : ExprDatePartFunctionNode
    {
        protected override double GetPart(DateTime date, object[] args)
        {
            return NativeExprUtility.GetWeekday(date);
        }
    }

    public class ExprFunctionNodeWeeknum : ExprDatePartFunctionNode
    {
        protected override double GetPart(DateTime date, object[] args)
        {
            return NativeExprUtility.GetWeeknum(date);
        }
    }
    public class ExprFunctionNodeSemester : ExprDatePartFunctionNode
    {
        protected override double GetPart(DateTime date, object[] args)
        {
            // Integer division maps months 1 to 6 to 1 and months 7 to 12 to 2. For October: (10 -
            // 1) / 6 + 1 = 1 + 1 = 2.
            return (date.Month - 1) / 6 + 1;
        }
    }

    /// <summary>
    /// FYEAR2(date, fiscalMonth): the fiscal year as a number.
    /// </summary>
    public class ExprFunctionNodeFyear2 : ExprDatePartFunctionNode
    {
        protected override double GetPart(DateTime date, object[] args)
        {
            return NativeExprUtility.GetFiscalYear(date, FiscalMonth(args));
        }
    }

    /// <summary>
    /// FMONTH2(date, fiscalMonth): the month within the fiscal year, 1 for the fiscal month.
    /// </summary>
    public class ExprFunctionNodeFmonth2 : ExprDatePartFunctionNode
    {
        protected override double GetPart(DateTime date, object[] args)
        {
            // Shifts the month so the fiscal start month becomes 1. The + 12 keeps the left side
            // non-negative for the modulo. With fiscal month 10, October gives (10 - 10 + 12) % 12
            // + 1 = 1, and March gives (3 - 10 + 12) % 12 + 1 = 6.
            return (date.Month - FiscalMonth(args) + 12) % 12 + 1;
        }
    }

    /// <summary>
    /// DATEDIFF(startDate, endDate, unit): endDate - startDate in the unit: "TD" days with the
    /// fraction, "D" whole days, "H" whole hours, "DH" the hours beyond the whole days.
    /// </summary>
    public class ExprFunctionNodeDatediff : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            DateTime? start = ToDate(args[0]);
            DateTime? end = ToDate(args[1]);
            string unit = ToText(args[2]);
            if (start == null || end == null || unit == null)
            {
                return null;
            }
            // Every unit starts from total seconds. A start after the end gives a negative span,
            // and Truncate then rounds toward zero: -1.5 days gives -1 for D and -1.5 for TD.
            double seconds = (end.Value - start.Value).TotalSeconds;
            // ToUpperInvariant makes the unit match case-insensitive, so "dh" works like "DH".
            switch (unit.ToUpperInvariant())
            {
                case "TD":
                    return Number(seconds / 86400);
                case "D":
                    return Number(System.Math.Truncate(seconds / 86400));
                case "H":
                    return Number(System.Math.Truncate(seconds / 3600));
                case "DH":
                    // The remainder keeps the dividend's sign. For 30 hours, 108000 % 86400 =
                    // 21600 seconds, giving 6. For -30 hours it gives -21600 seconds, which is -6.
                    return Number(System.Math.Truncate(seconds % 86400 / 3600));
                default:
                    // Any other unit throws, unlike the null returned when an argument is missing.
                    throw new Exception("Unknown lapse " + unit);
            }
        }
    }

    /// <summary>
    /// The last day of the date's month, at midnight.
    /// </summary>
    public class ExprFunctionNodeEndofmonth : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            DateTime? date = ToDate(args[0]);
            if (date == null)
            {
                return null;
            }
            // DaysInMonth accounts for leap years, so a February date in a leap year gives the
            // 29th at 00:00 UTC. The time of the input is dropped.
            return new DateTime(date.Value.Year, date.Value.Month, DateTime.DaysInMonth(date.Value.Year, date.Value.Month), 0, 0, 0, DateTimeKind.Utc);
        }

        protected override DashboardDataType? GetResultType(object[] argTypes)
        {
            return DashboardDataType.DateTime;
        }
    }

    /// <summary>
    /// DATETIMEFROMUNIXTS(millis): the date that many milliseconds after 1970-01-01 UTC.
    /// </summary>
    public class ExprFunctionNodeDatetimefromunixts : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            if (IsMissing(args[0]))
            {
                return null;
            }
            // AddMilliseconds takes a double, so 86400000 gives the epoch plus one day and
            // negative values go before the epoch. A result outside DateTime's range throws
            // ArgumentOutOfRangeException.
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(ToDouble(args[0]));
        }

        protected override DashboardDataType? GetResultType(object[] argTypes)
        {
            return DashboardDataType.DateTime;
        }
    }

    /// <summary>
    /// APPLYTIMEZONE(date, timeZone): the UTC date as local time in the time zone.
    /// </summary>
    public class ExprFunctionNodeApplytimezone : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            DateTime? date = ToDate(args[0]);
            string timeZone = ToText(args[1]);
            if (date == null || timeZone == null)
            {
                return null;
            }
            // The time zone name is passed as given; what it may name and how it is resolved are
            // left to ApplyTimeZone.
            return NativeDataLayerUtility.ApplyTimeZone(date.Value, timeZone);
        }

        protected override DashboardDataType? GetResultType(object[] argTypes)
        {
            return DashboardDataType.DateTime;
        }
    }
}
