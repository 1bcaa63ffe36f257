/*
 * Builds the SQLite dialect that turns dashboard expression functions into SQLite SQL text, and
 * the loader that runs those queries through Microsoft.Data.Sqlite. Dates are handled as integer
 * seconds since 1970 throughout: the generators read and build them with strftime and unixepoch
 * using the 'unixepoch' modifier, and the loader turns returned longs back into DateTime values
 * from that base. Each generator receives the SQL already generated for every argument, together
 * with the argument nodes, and reads constants or inferred types from those nodes when its output
 * depends on them. MONTHNAME, MONTHSHORTNAME, APPLYTIMEZONE and the STDEV aggregate are not built
 * into SQLite, so the loader's connection-setup callback registers C# implementations for them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.Reveal.Core;
using Infragistics.Reveal.Core.Query;
using Infragistics.Reveal.Core.Sql;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Providers.Sql;
using Microsoft.Data.Sqlite;

namespace Infragistics.Reveal.Providers.SQLite
{
    /// <summary>
    /// Exposes the SQLite dialect and query loader as shared static instances that are created when
    /// the class is first used.
    /// </summary>
    public static class SQLiteConnector
    {
        /// <summary>
        /// Entries with a generator object emit custom SQL, and entries with a string (LEN to
        /// LENGTH, MID to SUBSTR) map onto SQLite's own function names. The time-parameter callback
        /// keeps only the hours, minutes, seconds and milliseconds of a TimeSpan and places them on
        /// a fixed UTC day.
        /// </summary>
        public static readonly SqlDialect sqlDialect =
            new SqlDialectBuilder().SetSupportsCTE(true).SetParameterPlaceholderType(SqlParameterPlaceholderType.Named).SetCollate(true).SetPrefersOrdinals(true)
                .SetNullSortingBehavior(NullSortingBehavior.NullIsSmallestValue)
                .SetGetTimeParameterValueFunc(tspan => NativeDateUtility.CreateUTCDateForYear(2000, 1, 1, tspan.Hours, tspan.Minutes, tspan.Seconds, tspan.Milliseconds))

                .SupportsFunction(Functions.APPLYTIMEZONE)
                .SupportsFunction(Functions.DATE, new DateFunctionExpressionGenerator())
                .SupportsFunction(Functions.DATEADD, new DateAddExpressionGenerator())
                .SupportsFunction(Functions.DATEDIFF, new DateDiffExpressionGenerator())
                .SupportsFunction(Functions.DATETRUNC, new DateTruncExpressionGenerator())
                .SupportsFunction(Functions.DAY, new GetDateTimeComponentFunctionExpressionGenerator("%d"))
                .SupportsFunction(Functions.FORMATDATE, new FormatDateExpressionGenerator())
                .SupportsFunction(Functions.HOUR, new GetDateTimeComponentFunctionExpressionGenerator("%H"))
                .SupportsFunction(Functions.MINUTE, new GetDateTimeComponentFunctionExpressionGenerator("%M"))
                .SupportsFunction(Functions.MONTH, new GetDateTimeComponentFunctionExpressionGenerator("%m"))
                .SupportsFunction(Functions.MONTHNAME)
                .SupportsFunction(Functions.MONTHSHORTNAME)
                .SupportsFunction(Functions.MILLISECOND, new GetMillisecondsExpressionGenerator())
                .SupportsFunction(Functions.SECOND, new GetDateTimeComponentFunctionExpressionGenerator("%S"))
                .SupportsFunction(Functions.WEEKDAY, new GetDateTimeComponentFunctionExpressionGenerator("%w", 1))
                .SupportsFunction(Functions.WEEKNUM, new GetDateTimeComponentFunctionExpressionGenerator("%V"))
                .SupportsFunction(Functions.YEAR, new GetDateTimeComponentFunctionExpressionGenerator("%Y"))

                .SupportsFunction(Functions.FALSE, new FixedExpressionGenerator("0"))
                .SupportsFunction(Functions.IF, new IfExpressionGenerator())
                .SupportsFunction(Functions.NOT)
                .SupportsFunction(Functions.TRUE, new FixedExpressionGenerator("1"))

                .SupportsFunction(Functions.CONCATENATE, new ConcatenateExpressionGenerator())
                .SupportsFunction(Functions.FIND, new FindExpressionGenerator())
                .SupportsFunction(Functions.LEN, "LENGTH")
                .SupportsFunction(Functions.LOWER)
                .SupportsFunction(Functions.MID, "SUBSTR")
                .SupportsFunction(Functions.REPLACE)
                .SupportsFunction(Functions.TRIM)
                .SupportsFunction(Functions.UPPER)

                .SupportsFunction(Functions.ABS)
                .SupportsFunction(Functions.MOD)
                .SupportsFunction(Functions.EXP)
                .SupportsFunction(Functions.LOG, new LogExpressionGenerator())
                .SupportsFunction(Functions.LOG10)
                .SupportsFunction(Functions.RAND, new FixedExpressionGenerator(RandBetweenExpressionGenerator.RAND_EXPRESSION))
                .SupportsFunction(Functions.RANDBETWEEN, new RandBetweenExpressionGenerator())
                .SupportsFunction(Functions.SIGN)
                .SupportsFunction(Functions.SQRT)
                .SupportsFunction(Functions.TRUNC)

                .SupportsFunction(Functions.ISEMPTY, new IsEmptyExpressionGenerator())
                .SupportsFunction(Functions.SORTINTERVAL, new SortIntervalExpressionGenerator())
                .MapAggregationFunction(Functions.AGG_STD_DEV, "STDEV")

                // no function supported for variance
                .MapAggregationFunction(Functions.AGG_VARIANCE, null)
                .Build();

        public static readonly ISqlQueryLoader sqlQueryLoader = new SQLiteQueryLoader();
    }

    /// <summary>
    /// Adapts SystemDataQueryLoader to SQLite by giving it four callbacks: open a connection,
    /// prepare that connection, convert a returned date value to DateTime, and convert a DateTime
    /// into the value sent to SQLite.
    /// </summary>
    internal class SQLiteQueryLoader : ISqlQueryLoader
    {
        private readonly SystemDataQueryLoader systemDataQueryLoader;

        internal SQLiteQueryLoader()
        {
            systemDataQueryLoader = new SystemDataQueryLoader(
                ds =>
                {
                    // The connection string is read from the data source's "ConnectionString"
                    // property, and the connection is returned without being opened. Because of
                    // the cast, a non-string property value throws.
                    return new SqliteConnection((string)ds.Properties.GetObjectValue("ConnectionString"));
                },
                conn =>
                {
                    // The cast assumes the connection came from the factory above. APPLYTIMEZONE
                    // takes a seconds value and a zone name, and it returns SQL NULL without
                    // calling the converter when the zone is NULL.
                    SqliteConnection sqliteConn = (SqliteConnection)conn;

                    // declare SQL functions
                    sqliteConn.CreateFunction<double, string, long?>("APPLYTIMEZONE", (val, tz) => tz == null ? (long?)null : ApplyTimeZoneFunction.ApplyTimeZone(val, tz), true);
                    // SQLite tells functions apart by name and argument count, so the one- and
                    // two-argument MONTHNAME forms can coexist; the one-argument form passes a
                    // null locale. The final true marks each function as deterministic.
                    sqliteConn.CreateFunction<double, string>("MONTHNAME", val => MonthNameFunction.MonthName(val, null), true);
                    sqliteConn.CreateFunction<double, string, string>("MONTHNAME", (val, locale) => MonthNameFunction.MonthName(val, locale), true);
                    // MONTHSHORTNAME is registered in the same one- and two-argument pair as
                    // MONTHNAME.
                    sqliteConn.CreateFunction<double, string, string>("MONTHSHORTNAME", (val, locale) => MonthShortNameFunction.MonthShortName(val, locale), true);
                    sqliteConn.CreateFunction<double, string>("MONTHSHORTNAME", val => MonthShortNameFunction.MonthShortName(val, null), true);

                    // Provides the STDEV aggregate that the dialect maps AGG_STD_DEV onto; SQLite
                    // has no such aggregate of its own.
                    SqliteDatasetStorage.RegisterStdDev(sqliteConn);
                },

                // convert SQL value to DateTime
                (object dbObject, DashboardDataType fieldType) =>
                {
                    // The raw value must arrive as a boxed long, so a REAL or TEXT value makes the
                    // unboxing throw. fieldType is ignored, so date and datetime fields convert
                    // the same way. Example: 90 becomes date1970 plus 1 minute 30 seconds.
                    long seconds = (long)dbObject;
                    return BaseDatasetStorage.date1970.AddSeconds(seconds);
                },

                // convert DateTimes to the SQL data type
                dtv => SqliteDatasetStorage.DateTimeValueSecondsResolution(dtv));
        }

        /// <summary>
        /// Logs the SQL text at debug level, then passes every argument unchanged to the wrapped
        /// loader and returns that loader's task handle.
        /// </summary>
        public TaskHandle RunDataQuery(IServiceLocator serviceMan, BaseDataSource ds, BaseDataSourceItem dsItem, string sqlQuery, CPDictionary queryParameters, List<Field> fieldList, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            logger.Debug("[Sqlite Conn] Query: {}", sqlQuery);
            return systemDataQueryLoader.RunDataQuery(serviceMan, ds, dsItem, sqlQuery, queryParameters, fieldList, loader, handler, errorHandler);
        }

        private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("SQLiteQueryLoader");
    }


    /// <summary>
    /// DATETRUNC(part, date): the part must be a constant string, and the result is the
    /// unix-seconds value for the start of the period that contains the date.
    /// </summary>
    internal class DateTruncExpressionGenerator : ISqlExpressionGenerator
    {
        public string GenerateExpression(FunctionNode node, List<string> arguments, List<ExpressionNode> argumentsNodes, Func<ExpressionNode, DashboardDataType> inferNodeType)
        {
            // The part is compared with C# ==, which is ordinal and case-sensitive, so it must
            // match the Functions constants exactly.
            string part = ConstantNode.StringValue(argumentsNodes[0]);
            string dateNoOffset = arguments[1];
            string dateWithOffset = dateNoOffset;

            // Quarters and semesters have no SQLite 'start of' modifier, so the code builds a
            // 'YYYY-MM-01' string and converts it back to seconds.
            if (part == Functions.DATE_TRUNC_DATE_PART_QUARTER || part == Functions.DATE_TRUNC_DATE_PART_SEMESTER)
            {
                int step = part == Functions.DATE_TRUNC_DATE_PART_QUARTER ? 3 : 6; // 3 months per quarter and 6 months per semester
                StringBuilder sbDate = new StringBuilder();
                // The month is cast to a number, reduced by 1, integer-divided by the step,
                // multiplied back and raised by 1. Example: month 8 with quarters gives 7/3=2,
                // 2*3+1=7; month 5 with semesters gives 4/6=0, 0*6+1=1.
                sbDate.Append("cast(strftime('%s', ");
                sbDate.Append("strftime('%Y', ");
                sbDate.Append(dateWithOffset);
                sbDate.Append(", 'unixepoch'");
                sbDate.Append(")");
                sbDate.Append("||'-'||");
                // Prefixing '00' and keeping the last two characters zero-pads the month: 7
                // becomes '007' and then '07', and 10 becomes '0010' and then '10'.
                sbDate.Append("substr('00'||");
                sbDate.Append("(((cast(strftime('%m',");
                sbDate.Append(dateWithOffset);
                sbDate.Append(", 'unixepoch'");
                sbDate.Append(") as numeric)-1)/");
                sbDate.Append(step);
                sbDate.Append("*");
                sbDate.Append(step);
                sbDate.Append(")+1)");
                sbDate.Append(",-2)");
                sbDate.Append("||'-01'");
                // strftime('%s') returns text, so the cast turns the seconds back into a number.
                sbDate.Append(") as NUMERIC)");

                dateWithOffset = NativeDataLayerUtility.GetStringFromBuilder(sbDate);
            }
            else if (part == Functions.DATE_TRUNC_DATE_PART_WEEK)
            {
                // 'weekday 0' moves forward to the next Sunday, or stays put on a Sunday, and '-6
                // days' then steps back to that week's Monday. A Wednesday and the Sunday after it
                // therefore both truncate to the same Monday.
                dateWithOffset = "unixepoch(" + dateWithOffset + ", 'unixepoch', 'start of day', 'weekday 0', '-6 days')";
            }
            else if (part == Functions.DATE_TRUNC_DATE_PART_DAY || part == Functions.DATE_TRUNC_DATE_PART_MONTH || part == Functions.DATE_TRUNC_DATE_PART_YEAR)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("unixepoch(");

                sb.Append(dateWithOffset);
                sb.Append(", 'unixepoch', 'start of ");
                // The part text is inserted verbatim, so it must be a word SQLite accepts after
                // 'start of'.
                sb.Append(part);
                sb.Append("' ");

                sb.Append(")");

                dateWithOffset = NativeDataLayerUtility.GetStringFromBuilder(sb);
            }
            else if (part == Functions.DATE_TRUNC_DATE_PART_HOUR || part == Functions.DATE_TRUNC_DATE_PART_MINUTE)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("unixepoch(");

                sb.Append("strftime('");
                // For an hour the minutes are replaced by the literal 00, and for a minute they
                // are kept as %M; seconds become 00 in both cases, and unixepoch turns the text
                // back into seconds.
                sb.Append("%Y-%m-%d %H:" + (part == Functions.DATE_TRUNC_DATE_PART_HOUR ? "00" : "%M") + ":00");
                sb.Append("', ");
                sb.Append(dateWithOffset);
                sb.Append(", 'unixepoch')");

                sb.Append(")");

                dateWithOffset = NativeDataLayerUtility.GetStringFromBuilder(sb);
            }
            else
            {
                // Any other part value makes generation fail instead of producing SQL.
                throw new Exception("Invalid date aggregation " + part);
            }

            return dateWithOffset;
        }
    }

    /// <summary>
    /// Extracts one date component with a strftime specifier and casts the text to REAL, optionally
    /// adding a fixed offset.
    /// </summary>
    internal class GetDateTimeComponentFunctionExpressionGenerator : ISqlExpressionGenerator
    {
        /// <summary>
        /// dc is the strftime format specifier used to extract the component, such as %m for the
        /// month.
        /// </summary>
        readonly string dc;
        /// <summary>
        /// The value added to the extracted component. 0 means nothing is added and no parentheses
        /// are written.
        /// </summary>
        readonly int offset;

        internal GetDateTimeComponentFunctionExpressionGenerator(string dc, int offset)
        {
            this.dc = dc;
            this.offset = offset;
        }

        internal GetDateTimeComponentFunctionExpressionGenerator(string dc) : this(dc, 0)
        {
        }

        public virtual string GenerateExpression(FunctionNode node, List<string> arguments, List<ExpressionNode> argumentsNodes, Func<ExpressionNode, DashboardDataType> inferNodeType)
        {
            StringBuilder e = new StringBuilder();

            // The parentheses keep "component + offset" together as one operand inside whatever
            // expression surrounds it.
            if (offset != 0)
            {
                e.Append("(");
            }

            e.Append("cast(strftime('");
            e.Append(dc);
            e.Append("', ");
            e.Append(arguments[0]);
            // The cast turns zero-padded text into a number: '08' becomes 8.0.
            e.Append(", 'unixepoch') as real)");

            if (offset != 0)
            {
                // WEEKDAY uses %w, which gives 0 for Sunday, so adding 1 yields 1 through 7.
                e.Append(" + ");
                e.Append(offset);
                e.Append(")");
            }

            return e.ToString();
        }
    }

    /// <summary>
    /// MILLISECOND reads %f, which is seconds with a three-digit fraction, and keeps only the
    /// fractional part.
    /// </summary>
    internal class GetMillisecondsExpressionGenerator : GetDateTimeComponentFunctionExpressionGenerator
    {
        internal GetMillisecondsExpressionGenerator() : base("%f")
        {
        }

        public override string GenerateExpression(FunctionNode node, List<string> arguments, List<ExpressionNode> argumentsNodes, Func<ExpressionNode, DashboardDataType> inferNodeType)
        {
            // * and % bind equally and evaluate left to right, and SQLite's % works on integers.
            // Example: 12.345 becomes 12345, and 12345 % 1000 gives 345.
            return base.GenerateExpression(node, arguments, argumentsNodes, inferNodeType) + " * 1000 % 1000";
        }
    }

    /// <summary>
    /// SORTINTERVAL(value, b1, b2, ...) labels the value with the first bucket whose upper boundary
    /// it does not exceed, prefixing the label with the bucket index.
    /// </summary>
    internal class SortIntervalExpressionGenerator : ISqlExpressionGenerator
    {
        public string GenerateExpression(FunctionNode node, List<string> arguments, List<ExpressionNode> argumentsNodes, Func<ExpressionNode, DashboardDataType> inferNodeType)
        {
            var str = new StringBuilder();
            // Despite its name, min holds arguments[0], the value being tested against every
            // boundary.
            var min = arguments[0];
            // The first bucket's lower label is the SQL literal '<'. After each WHEN, prev moves
            // on to the current boundary.
            var prev = "'<'";
            str.Append("CASE ");
            // Example: with boundaries 10 and 20, a value of 5 gives '0[<, 10]', 15 gives '1[10,
            // 20]' and 25 gives '[>20]'. With no boundaries only the ELSE branch is written.
            for (var i = 1; i < arguments.Count; i++)
            {
                str.Append("WHEN ");
                str.Append(min);
                str.Append(" <= ");
                var cur = arguments[i];
                str.Append(cur);
                str.Append(" THEN ");
                str.Append(i - 1);
                str.Append(" || '[' || (");
                str.Append(prev);
                str.Append(") || ', ' || (");
                str.Append(cur);
                str.Append(") || ']' ");
                prev = cur;
            }

            str.Append("ELSE '[>' || (");
            str.Append(prev);
            str.Append(") || ']' ");
            str.Append("END");
            return str.ToString();
        }
    }

    /// <summary>
    /// Emits the same SQL text for every call and ignores the arguments. TRUE and FALSE use it with
    /// 1 and 0, since SQLite represents booleans as integers.
    /// </summary>
    internal class FixedExpressionGenerator : ISqlExpressionGenerator
    {
        readonly string expression;

        internal FixedExpressionGenerator(string expression)
        {
            this.expression = expression;
        }

        public string GenerateExpression(FunctionNode node, List<string> arguments, List<ExpressionNode> argumentsNodes, Func<ExpressionNode, DashboardDataType> inferNodeType)
        {
            return expression;
        }
    }

    // SQLite's RANDOM() returns a signed 64-bit integer, so its absolute value is divided by the largest long to get a value between 0 and 1.
    internal class RandBetweenExpressionGenerator : ISqlExpressionGenerator
    {
        /// <summary>
        /// RAND uses this same text through a FixedExpressionGenerator, so RAND and RANDBETWEEN
        /// share one formula.
        /// </summary>
        public static readonly string RAND_EXPRESSION = "ABS(RANDOM()) / 9223372036854775807.0";
        /// <summary>
        /// RANDBETWEEN(min, max) scales the 0-to-1 value: with min 5, max 15 and a random value of
        /// 0.5 it gives 0.5*10+5 = 10. The result is not rounded, and the min SQL appears twice in
        /// the output.
        /// </summary>
        public string GenerateExpression(FunctionNode node, List<string> arguments, List<ExpressionNode> argumentsNodes, Func<ExpressionNode, DashboardDataType> inferNodeType)
        {
            var str = new StringBuilder();
            str.Append("(");
            str.Append(RAND_EXPRESSION);
            str.Append(" * ");
            str.Append(" (");
            str.Append(arguments[1]);
            str.Append(" - ");
            var min = arguments[0];
            str.Append(min);
            str.Append(")");
            str.Append(" + ");
            str.Append(min);
            str.Append(")");
            return str.ToString();
        }
    }

    /// <summary>
    /// DATEDIFF(start, end, lapse) subtracts unix-seconds values, end minus start, and scales the
    /// difference according to a constant lapse code.
    /// </summary>
    internal class DateDiffExpressionGenerator : ISqlExpressionGenerator
    {
        public string GenerateExpression(FunctionNode node, List<string> arguments, List<ExpressionNode> argumentsNodes, Func<ExpressionNode, DashboardDataType> inferNodeType)
        {
            // A null string value means the lapse is not a constant, which throws. The lapse is
            // then uppercased, so codes match regardless of case.
            var lapseExpr = ConstantNode.StringValue(argumentsNodes[2]);
            if (lapseExpr == null) throw new Exception("lapse must be a constant");
            lapseExpr = lapseExpr.ToUpperInvariant();
            var str = new StringBuilder();
            // Only TD casts the difference to REAL, which gives fractional days. The other codes
            // keep integer division when the dates are integer seconds.
            var castToReal = lapseExpr == "TD";
            if (castToReal)
            {
                str.Append("CAST(");
            }
            // Example with a difference of 90000: H gives 25, D gives 1, TD gives about 1.0417,
            // and DH gives 90000 % 86400 = 3600, divided by 3600 = 1.
            str.Append("(");
            str.Append(arguments[1]);
            str.Append(" - ");
            str.Append(arguments[0]);
            str.Append(")");
            if (castToReal)
            {
                str.Append("AS REAL)");
            }

            if (lapseExpr == "H")
            {
                // time diff between two posix dates in seconds
                str.Append(" / 3600");
            }
            else if (lapseExpr == "D" || lapseExpr == "TD")
            {
                // time diff between two posix dates in seconds
                str.Append(" / 86400");
            }
            else if (lapseExpr == "DH")
            {
                // the number of hours between the day parts of the date
                str.Append(" % 86400 / 3600");
            }
            else
            {
                // Any other lapse code fails generation.
                throw new Exception("Unknown lapse " + lapseExpr);
            }

            return str.ToString();
        }
    }

    /// <summary>
    /// LOG(value, base) is written with its arguments swapped, as LOG(base, value). The
    /// one-argument form is passed through unchanged.
    /// </summary>
    internal class LogExpressionGenerator : ISqlExpressionGenerator
    {
        public string GenerateExpression(FunctionNode node, List<string> args, List<ExpressionNode> argumentsNodes, Func<ExpressionNode, DashboardDataType> inferNodeType)
        {
            // to keep the implementation consistent between the two DBs and since a two-argument log function is not natively available in SQLite
            // we'll convert LOG(value, base) to LOG(base, value) after the tree was already validated and type inferred 
            if (args.Count != 1)
            {
                // Example: LOG(8, 2) is emitted as LOG(2, 8).
                return SqlGeneratorVisitor.GetFunctionInvocationExpression("LOG", new List<string> { args[1], args[0] });
            }
            else
            {
                return SqlGeneratorVisitor.GetFunctionInvocationExpression("LOG", args);
            }
        }
    }

    /// <summary>
    /// ISEMPTY(x) is true for NULL, and for text values it is also true for the empty string.
    /// </summary>
    internal class IsEmptyExpressionGenerator : ISqlExpressionGenerator
    {
        public string GenerateExpression(FunctionNode node, List<string> arguments, List<ExpressionNode> argumentsNodes, Func<ExpressionNode, DashboardDataType> inferNodeType)
        {
            if (arguments.Count != 1)
            {
                throw new Exception("IS EMPTY function requires exactly one parameter");
            }

            StringBuilder sb = new StringBuilder();

            ExpressionNode c = argumentsNodes[0];

            // The inferred type decides the test: a text value also counts '' as empty, while
            // numbers and dates are checked only for NULL.
            if (inferNodeType(c) == DashboardDataType.String)
            {
                sb.Append("(");
                sb.Append(arguments[0]);
                sb.Append(" IS NULL OR ");
                sb.Append(arguments[0]);
                sb.Append(" = '')");
            }
            else
            {
                // Wrapping the argument in parentheses makes IS NULL apply to the whole argument
                // expression.
                sb.Append("(");
                sb.Append(arguments[0]);
                sb.Append(") IS NULL");
            }

            return sb.ToString();
        }
    }

    /// <summary>
    /// CONCATENATE joins its arguments with SQLite's || operator, formatting each one as text
    /// according to its inferred type.
    /// </summary>
    internal class ConcatenateExpressionGenerator : ISqlExpressionGenerator
    {
        public string GenerateExpression(FunctionNode node, List<string> arguments, List<ExpressionNode> argumentsNodes, Func<ExpressionNode, DashboardDataType> inferNodeType)
        {
            StringBuilder str = new StringBuilder();
            for (var i = 0; i < arguments.Count; i++)
            {
                if (i > 0)
                {
                    str.Append(" || ");
                }

                str.Append(FormatForConcatenate(argumentsNodes[i], arguments[i], inferNodeType));
            }

            return str.ToString();
        }

        /// <summary>
        /// Returns the SQL for one concatenated piece. Dates become ISO-style text, numbers get
        /// compact decimal text, and everything else is used as is.
        /// </summary>
        private static string FormatForConcatenate(ExpressionNode node, string expression, Func<ExpressionNode, DashboardDataType> inferDataTypeFunc)
        {
            DashboardDataType inferredType = inferDataTypeFunc(node);

            if (DashboardModelUtils.IsDateOrDateTime(inferredType))
            {
                // The seconds value is rendered as text like 'YYYY-MM-DDTHH:MM:SS', with no zone
                // suffix.
                return "strftime('%Y-%m-%dT%H:%M:%S', " + expression + ", 'unixepoch')";
            }
            else if (inferredType == DashboardDataType.Number)
            {
                // Numbers are printed with two decimals, then trailing zeros and then a trailing
                // dot are trimmed: 3.50 becomes '3.5', 10.00 becomes '10', and 12.345 becomes
                // '12.35'. A NULL number becomes '' so that it does not turn the whole
                // concatenation into NULL.
                return "CASE WHEN (" + expression + ") IS NULL THEN '' ELSE rtrim(rtrim(printf('%.2f', " + expression + "), '0'), '.') END";
            }
            else
            {
                return expression;
            }
        }
    }

    /// <summary>
    /// FIND(needle, haystack[, start]) maps to INSTR(haystack, needle), which returns a 1-based
    /// position, or 0 when the needle is not found.
    /// </summary>
    internal class FindExpressionGenerator : ISqlExpressionGenerator
    {
        public string GenerateExpression(FunctionNode node, List<string> arguments, List<ExpressionNode> argumentsNodes, Func<ExpressionNode, DashboardDataType> inferNodeType)
        {
            if (argumentsNodes.Count == 3)
            {
                // The plain INSTR form is used only when start is the literal constant 1. ToInt
                // falls back to -1, so any other constant, or any non-constant, takes the general
                // branch.
                var start = argumentsNodes[2];
                //  when start is 1
                if (start is ConstantNode && NativeDataLayerUtility.ToInt(((ConstantNode)start).Value, -1) == 1)
                {
                    return SqlGeneratorVisitor.GetFunctionInvocationExpression("INSTR", new List<string> { arguments[1], arguments[0] });
                }
                else
                {
                    // Searches the suffix that starts at start and shifts the match back into
                    // full-string positions; NULLIF and COALESCE keep a miss at 0. Example:
                    // 'abcabc' with needle 'c' and start 4 gives SUBSTR 'abc', INSTR 3, and 3+4-1
                    // = 6.
                    StringBuilder sb = new StringBuilder();
                    sb.Append("COALESCE(NULLIF(");
                    sb.Append("INSTR(");
                    sb.Append("SUBSTR(");
                    sb.Append(arguments[1]);
                    sb.Append(", ");
                    var start_pos = arguments[2];
                    sb.Append(start_pos);
                    sb.Append(")");
                    sb.Append(", ");
                    sb.Append(arguments[0]);
                    sb.Append(")");
                    sb.Append(", 0)");
                    sb.Append(" + ");
                    sb.Append(start_pos + " - 1");
                    sb.Append(", 0)");
                    return sb.ToString();
                }
            }
            else
            {
                // FIND(needle, haystack) vs INSTR(haystack, needle)
                arguments.Reverse();
                // Reverse reorders the caller's argument list in place, and that list is then used
                // as INSTR's arguments.
                return SqlGeneratorVisitor.GetFunctionInvocationExpression("INSTR", arguments);
            }
        }
    }

    /// <summary>
    /// DATEADD(date, unit, value) works on unix seconds. Days are added arithmetically and months
    /// through a SQLite date modifier.
    /// </summary>
    internal class DateAddExpressionGenerator : ISqlExpressionGenerator
    {
        public string GenerateExpression(FunctionNode node, List<string> arguments, List<ExpressionNode> argumentsNodes, Func<ExpressionNode, DashboardDataType> inferNodeType)
        {
            var date = arguments[0];
            var expr = argumentsNodes[1];

            var str = new StringBuilder();
            var val = arguments[2];

            // The unit must be a constant node. The cast below also requires that constant's value
            // to be a string.
            if (!(expr is ConstantNode))
            {
                throw new Exception("interval must be a constant");
            }

            string unit = (string)((ConstantNode)expr).Value;
            // A day is 86400 seconds, so adding 2 days adds 172800 to the date.
            if (unit == "day")
            {
                str.Append("(");
                str.Append(date);
                str.Append(" + ");
                str.Append(val);
                str.Append(" * 86400");
                str.Append(")");
            }
            else if (unit == "month")
            {
                // Builds a modifier such as '2 months' from the value, and unixepoch returns the
                // shifted date in seconds.
                str.Append("unixepoch(");
                str.Append(date);
                str.Append(", 'unixepoch', ");
                str.Append(val);
                str.Append(" || ' months')");
            }
            else
            {
                // Any unit other than "day" or "month" throws an exception without a message.
                throw new Exception();
            }

            return str.ToString();
        }
    }

    /// <summary>
    /// IF(condition, then, else) becomes a SQL CASE expression.
    /// </summary>
    internal class IfExpressionGenerator : ISqlExpressionGenerator
    {
        public string GenerateExpression(FunctionNode node, List<string> arguments, List<ExpressionNode> argumentsNodes, Func<ExpressionNode, DashboardDataType> inferNodeType)
        {
            // With fewer than three arguments it returns null instead of SQL text.
            if (arguments.Count < 3)
            {
                return null;
            }

            // Example: IF(a > 1, 'x', 'y') becomes CASE WHEN a > 1 THEN 'x' ELSE 'y' END.
            StringBuilder str = new StringBuilder();
            str.Append("CASE ");
            str.Append("WHEN ");
            str.Append(arguments[0]);
            str.Append(" THEN ");
            str.Append(arguments[1]);
            str.Append(" ELSE ");
            str.Append(arguments[2]);
            str.Append(" END");

            return NativeDataLayerUtility.GetStringFromBuilder(str);
        }
    }

    /// <summary>
    /// DATE(year[, month[, day[, hour, minute, second]]]) assembles an ISO-style date string from
    /// its parts and returns it as integer unix seconds.
    /// </summary>
    internal class DateFunctionExpressionGenerator : ISqlExpressionGenerator
    {
        public string GenerateExpression(FunctionNode node, List<string> arguments, List<ExpressionNode> argumentsNodes, Func<ExpressionNode, DashboardDataType> inferNodeType)
        {
            int count = arguments.Count;

            StringBuilder str = new StringBuilder();
            str.Append("cast(strftime('%s', ");

            // joinedParamCount counts the pieces already written and picks the separator before
            // the next one: '-' before month and day, 'T' before hour, and ':' before minute and
            // second. Six arguments give Y-M-DTh:m:s.
            var joinedParamCount = 0;
            for (var i = 0; i < count; i++)
            {
                if (joinedParamCount > 0)
                {
                    str.Append("||");
                    if (joinedParamCount < 3)
                    {
                        str.Append("'-'");
                    }
                    else if (joinedParamCount == 3)
                    {
                        str.Append("'T'");
                    }
                    else
                    {
                        str.Append("':'");
                    }
                    str.Append("||");
                }

                // convert expression to zero-padded string
                str.Append("printf('%02d', ");
                // Each part goes through printf('%02d'), so 3 becomes '03'. Parts of two or more
                // digits, such as the year, are written unchanged.
                str.Append(arguments[i]);
                str.Append(")");
                joinedParamCount++;
            }

            // Missing parts default to the first: two arguments get day 01, and one argument gets
            // month and day 01.
            if (count == 2)
            {
                str.Append("||'-01'");
            }
            else if (count == 1)
            {
                str.Append("||'-01-01'");
            }

            // strftime('%s') returns text, so the cast makes the result an integer seconds value.
            str.Append(") as int)");

            return str.ToString();
        }
    }
}
