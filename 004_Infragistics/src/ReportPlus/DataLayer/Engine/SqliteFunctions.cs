using System;
using System.Data.SQLite;

using Infragistics.ReportPlus.DataLayer.Engine.Expressions;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// Takes epoch seconds and a time-zone id and returns epoch seconds as a whole number; any
    /// other argument types yield NULL.
    /// </summary>
    [SQLiteFunction(Name = "APPLYTIMEZONE", Arguments = 2, FuncType = FunctionType.Scalar, FuncFlags = SQLiteFunctionFlags.SQLITE_DETERMINISTIC)]
    public class ApplyTimeZoneFunction : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args.Length != 2)
                return null;
            
            var value = args[0];

            var str = args[1];

            if (value == null || str == null)
                return null;

            double epochSeconds;
            if (value is long)
            {
                var v = (long)value;
                epochSeconds = (double)v;
            } else if(value is int)
            {
                var v = (int)value;
                epochSeconds = (double)v;
            }
            else if (value is double)
            {
                var v = (double)value;
                epochSeconds = v;
            }
            else
            {
                return null;
            }
            var timeZone = str as string;
            if (timeZone == null)
                return null;
            return ApplyTimeZone(epochSeconds, timeZone);
        }

        internal static long ApplyTimeZone(double v, string timeZoneId)
        {
            // Fractional input seconds are kept through AddSeconds, but the result is floored to
            // whole seconds.
            return SqliteDatasetStorage.DateTimeValueSecondsResolution(NativeDataLayerUtility.ApplyTimeZone(SqliteDatasetStorage.date1970.AddSeconds(v), timeZoneId));
        }
    }

    /// <summary>
    /// Gets translated month name of abreviated value from expression month_name();
    /// </summary>
    /// <returns>The month name of the given date</returns>
    [SQLiteFunction(Name = "MONTHNAME", Arguments = -1, FuncType = FunctionType.Scalar, FuncFlags = SQLiteFunctionFlags.SQLITE_DETERMINISTIC)]
    public class MonthNameFunction : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args.Length == 0)
                return null;
            var value = Convert.ToDouble(args[0]);
            string locale = null;
            if (args.Length > 1)
                locale = args[1] as string;
            return MonthName(value, locale);
        }

        internal static string MonthName(double v, string locale)
        {
            return NativeExprUtility.GetMonthname(SqliteDatasetStorage.date1970.AddSeconds(v), locale);
        }
    }

    /// <summary>
    /// Gets translated month short name of the given date.
    /// </summary>
    /// <returns>The short name of the given date</returns>
    [SQLiteFunction(Name = "MONTHSHORTNAME", Arguments = -1, FuncType = FunctionType.Scalar, FuncFlags = SQLiteFunctionFlags.SQLITE_DETERMINISTIC)]
    public class MonthShortNameFunction : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args.Length == 0)
                return null;
            var value = Convert.ToDouble(args[0]);
            string locale = null;
            if (args.Length > 1)
                locale = args[1] as string;
            return MonthShortName(value, locale);
        }

        internal static string MonthShortName(double v, string locale)
        {
            return NativeExprUtility.GetMonthshortname(SqliteDatasetStorage.date1970.AddSeconds(v), locale);
        }
    }

    /// <summary>
    /// Sample variance of the values of a group, as the Microsoft.Data.Sqlite "variance" aggregate
    /// computes it (Welford's algorithm); empty values are left out, and fewer than two values
    /// give 0.
    /// </summary>
    [SQLiteFunction(Name = "VARIANCE", Arguments = 1, FuncType = FunctionType.Aggregate)]
    public class VarianceFunction : SQLiteFunction
    {
        public override void Step(object[] args, int stepNumber, ref object contextData)
        {
            if (args[0] == null || args[0] is DBNull)
                return;
            var context = (ResultAccumulator)(contextData ?? new ResultAccumulator());
            context.Add(Convert.ToDouble(args[0]));
            contextData = context;
        }

        public override object Final(object contextData)
        {
            var context = (ResultAccumulator)(contextData ?? new ResultAccumulator());
            return context.Count < 2 ? 0d : context.SquareOfDistances / (context.Count - 1);
        }
    }

    /// <summary>
    /// Sample standard deviation of the values of a group, as the Microsoft.Data.Sqlite "stdev"
    /// aggregate computes it: the square root of VARIANCE.
    /// </summary>
    [SQLiteFunction(Name = "STDEV", Arguments = 1, FuncType = FunctionType.Aggregate)]
    public class StDevFunction : VarianceFunction
    {
        public override object Final(object contextData)
        {
            return Math.Sqrt((double)base.Final(contextData));
        }
    }
}
