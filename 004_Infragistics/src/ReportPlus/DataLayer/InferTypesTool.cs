/*
 * Guesses a dashboard data type for each column of a raw table, plus a date format for date-like
 * text, by sampling rows spread over the table. InferTypes walks the sampled cells one column at a
 * time. It classes each non-empty value as Number, String, Date or DateTime, and fixes a column as
 * String once two samples disagree. Text values are tested against the static pattern list through
 * GetDateFormatMatching, and IncrementDateFormatUsage tallies each hit per column. After sampling,
 * GetMostUsedDateFormat picks the commonest pattern, which chooses between Date, Time and DateTime
 * and becomes the column's DateFormat.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Engine;

namespace Infragistics.ReportPlus.DataLayer
{
    public class InferTypesTool
    {
        /// <summary>
        /// Candidate patterns for text dates, tried in list order. The first match wins, so when a
        /// value fits several patterns the earlier entry takes precedence; for example, month-first
        /// slash patterns come before day-first ones. The list is bypassed entirely when the caller
        /// passes its own date format.
        /// </summary>
        private static readonly List<Object> InferDateFormats = InitializeDateFormats();

        private static List<object> InitializeDateFormats()
        {
            return new List<object>
                {
                    "dd-MMM-yyyy hh:mm:ss a",
                    "d-MMM-yyyy h:m:s a",
                    "dd-MMM-yyyy hh:mm:ss t",
                    "d-MMM-yyyy h:m:s t",
                    "dd-MMM-yyyy hh:mm:ss tt",
                    "dd-MMM-yyyy HH:mm:ss",
                    "d-MMM-yyyy h:m:s tt",
                    "MM/dd/yyyy",
                    "M/d/yyyy",
                    "MM/dd/yy",
                    "M/d/yy",
                    "d-MMM-yy",
                    "dd-MMM-yy",
                    "d-MMM-yyyy",
                    "dd-MMM-yyyy",
                    "MM/dd/yy HH:mm",
                    "M/d/yy H:m",
                    "MM/dd/yy HH:mm:ss",
                    "M/d/yy H:m:s",
                    "MM/dd/yyyy HH:mm",
                    "M/d/yyyy H:m",
                    "MM/dd/yyyy HH:mm:ss",
                    "M/d/yyyy H:m:s",
                    "dd/MM/yyyy",
                    "d/M/yyyy",
                    "d/MM/yy",
                    "dd/MM/yyyy HH:mm",
                    "d/M/yyyy H:m",
                    "dd/MM/yyyy HH:mm:ss",
                    "d/M/yyyy H:m:s",

                    // sortable patterns follow:
                    "yyyy-MM-dd HH:mm:ss Z",
                    "yyyy-MM-dd'T'HH:mm:ss 'Z'",
                    "yyyy-MM-dd'T'HH:mm:ss.FFF'Z'",
                    "yyyy-M-d H:m:s Z",
                    "yyyy-MM-dd HH:mm:ss z",
                    "yyyy-M-d H:m:s z",
                    "yyyy-MM-dd HH:mm:ss zz",
                    "yyyy-M-d H:m:s zz",
                    "yyyy-MM-dd HH:mm:ss zzz",
                    "yyyy-M-d H:m:s zzz",
                    "yyyy-MM-dd HH:mm:ss zzzz",
                    "yyyy-M-d H:m:s zzzz",
                    "yyyy-MM-dd HH:mm:ss zzzzz",
                    "yyyy-M-d H:m:s zzzzz",
                    "yyyy-MM-dd HH:mm:ss",
                    "yyyy-M-d H:m:s",
                    "yyyy-MM-dd HH:mm",
                    "yyyy-M-d H:m",
                    "yyyyMMdd",

                    // US formats 
                    "MM/dd/yyyy hh:mm:ss a",
                    "M/d/yyyy h:m:s a",
                    "MM/dd/yyyy hh:mm:ss t",
                    "M/d/yyyy h:m:s t",
                    "MM/dd/yyyy hh:mm:ss tt",
                    "M/d/yyyy h:m:s tt",

                    // Sortable Universal
                    "yyyy-MM-dd",
                    "yyyy-M-d",
                    "yyyy-MM-dd HH:mm:ss.S",
                    "yyyy-M-d H:m:s.S",
                    "yyyy-MM-dd HH:mm:ss.S ZZZZZ",
                    "yyyy-M-d H:m:s.S ZZZZZ",
                    "yyyy-MM-dd HH:mm:ss.S zzzzz",
                    "yyyy-M-d H:m:s.S zzzzz",

                    "HH:mm",
                    "H:m",
                    "HH:mm:ss",
                    "H:m:s",
                    "HH:mm:ss.S",
                    "H:m:s.S",
                    "hh:mm a",
                    "h:m a",
                    "hh:mm:ss a",
                    "h:m:s a",
                    "hh:mm:ss.S a",
                    "h:m:s.S a",
                    "hh:mm t",
                    "h:m t",
                    "hh:mm:ss t",
                    "h:m:s t",
                    "hh:mm:ss.S t",
                    "h:m:s.S t",
                    "hh:mm tt",
                    "h:m tt",
                    "hh:mm:ss tt",
                    "h:m:s tt",
                    "hh:mm:ss.S tt",
                    "h:m:s.S tt",

                    // ISO 8601 with timezone 
                    "yyyy-MM-dd'T'HH:mm:ssK",

                    "HH:mm:ss.FFF"
                };
        }

        /// <summary>
        /// Returns one InferTypesResultColumn per column in index order, sampling at most
        /// rowsToExplore rows. A non-empty userDateFormat is then the only date pattern tried.
        /// </summary>
        public static InferTypesResult InferTypes(IRawData data, int rowsToExplore, String userDateFormat)
        {
            int columns = data.GetColumnCount();
            int rows = data.GetRowCount();
            // Clamps the sample size to the table, so asking for more rows than exist reads each
            // row once.
            rowsToExplore = Math.Min(rows, rowsToExplore);
            // With nothing to sample, every column defaults to String and no date format is set.
            if (rowsToExplore == 0)
            {
                List<Object> resultColumns = new List<Object>();
                for (int i = 0; i < columns; i++)
                {
                    InferTypesResultColumn resultColumn = new InferTypesResultColumn();
                    resultColumn.Type = DashboardDataType.String;

                    resultColumns.Add(resultColumn);
                }
                return new InferTypesResult { Columns = resultColumns };
            }

            // Spacing between sampled rows. For 1000 rows and 100 to explore, step is 10 and rows
            // 0, 10, ..., 990 are read. For 50 rows with 100 requested, the clamp above makes step
            // 1.
            double step = (rows * 1.0 / rowsToExplore);
            if (step < 1)
            {
                step = 1;
            }

            // Per-column state: colDone marks columns already settled as String so later rows skip
            // them. colEmpty counts the empty or error cells read, and colType holds the type
            // agreed so far, with -1 meaning no non-empty value has been seen yet.
            bool[] colDone = new bool[columns];
            int[] colEmpty = new int[columns];
            int[] colType = new int[columns];
            int done = 0;

            // Maps a column index, as text from IntToString, to a dictionary of pattern to use
            // count. Only columns with at least one date match get an entry.
            Dictionary<String, Object> colDateFormatUses = new Dictionary<String, Object>();

            for (int c = 0; c < columns; c++)
            {
                colType[c] = -1;
            }

            for (int r = 0; r < rowsToExplore; r++)
            {
                // Stops early once every column is settled, or if the scaled position would pass
                // the last row.
                if (done == columns || r * step >= rows)
                {
                    break;
                }
                for (int c = 0; c < columns; c++)
                {
                    if (colDone[c])
                    {
                        continue;
                    }
                    int type = -1;
                    // Reads the row at the scaled position, so the sample is spread over the
                    // whole table.
                    object value = data.GetDataAt((int)(r * step), c);
                    // Empty cells and text starting with '#' don't vote on the type; they only add
                    // to the column's empty count.
                    if (NativeDataLayerUtility.IsEmptyValue(value) || IsExpressionError(value))
                    {
                        colEmpty[c] += 1;
                        continue;
                    }

                    if (value is String)
                    {
                        String str = (String)value;
                        String dateFormat = null;
                        bool numeric = false;

                        // A header containing "date" in any letter case makes date patterns win
                        // over numbers, so text that fits both a pattern and a number counts as a
                        // date. In other columns the number wins and date patterns are only tried
                        // on non-numeric text.
                        if (data.GetColumnName(c).ToLowerInvariant().Contains("date"))
                        {
                            dateFormat = GetDateFormatMatching(str, userDateFormat);
                            if (String.IsNullOrEmpty(dateFormat) && NativeStringUtility.IsNumeric(str))
                            {
                                numeric = true;
                                type = (int)DashboardDataType.Number;
                            }
                        }
                        else
                        {
                            if (NativeStringUtility.IsNumeric(str))
                            {
                                numeric = true;
                                type = (int)DashboardDataType.Number;
                            }
                            else
                            {
                                dateFormat = GetDateFormatMatching(str, userDateFormat);
                            }
                        }
                        // A date match makes the cell DateTime even if the column later ends up
                        // Date or Time. That refinement happens after sampling, from the tallied
                        // formats.
                        if (dateFormat != null)
                        {
                            IncrementDateFormatUsage(c, dateFormat, colDateFormatUses);
                            type = (int)DashboardDataType.DateTime;
                        }
                        else if (!numeric)
                        {
                            type = (int)DashboardDataType.String;
                        }
                    }
                    else if (value is DateTime)
                    {
                        // Native DateTime values give Date directly and record no format, so such
                        // columns get a null DateFormat.
                        type = (int)DashboardDataType.Date;
                    }
                    else if (value is short || value is int || value is long ||
                            value is double || value is decimal || value is Boolean)
                    {
                        // Boolean values count as numbers along with the listed numeric types.
                        type = (int)DashboardDataType.Number;
                    }
                    else
                    {
                        // unknown type, can't guess this column
                        type = (int)DashboardDataType.String;
                    }

                    // A result of 0, or a type that differs from what earlier samples gave,
                    // settles the column as String and marks it done. For example, Number followed
                    // by DateTime gives String. DateTime values matched by two different patterns
                    // still agree, since both are DateTime.
                    if (type == 0 || (colType[c] != -1 && colType[c] != type))
                    {
                        colType[c] = (int)DashboardDataType.String;
                        colDone[c] = true;
                        done++;
                    }
                    else
                    {
                        colType[c] = type;
                    }
                }
            }

            List<Object> columnsResult = new List<Object>();
            for (int i = 0; i < columns; i++)
            {
                int infT = colType[i];
                int colEmptySoFar = colEmpty[i];
                String dateFormat = null;
                DashboardDataType inferredType;
                // A column with no non-empty sample becomes String when every explored row was
                // counted empty, and Number otherwise.
                if (infT < 0)
                {
                    inferredType = colEmptySoFar == rowsToExplore ? DashboardDataType.String : DashboardDataType.Number;
                }
                else
                {
                    inferredType = (DashboardDataType)infT;
                }

                // A column is DateTime here only when every non-empty sample matched a pattern,
                // and each match was tallied, so the lookup below always finds the column's entry.
                if (inferredType == DashboardDataType.DateTime)
                {
                    String usedDateFormat = GetMostUsedDateFormat((Dictionary<String, object>)colDateFormatUses[NativeDataLayerUtility.IntToString(i)]);
                    if (usedDateFormat != null)
                    {
                        dateFormat = usedDateFormat;
                        // Refines the type by the winning pattern. A pattern with hours and
                        // minutes but no y, M or d becomes Time, as HH:mm does. One with both date
                        // and time parts stays DateTime, as dd-MMM-yyyy HH:mm:ss does. One without
                        // an H:m or h:m run becomes Date, as MM/dd/yyyy or yyyyMMdd do.
                        if (usedDateFormat.Contains("H:m") || usedDateFormat.Contains("h:m"))
                        {
                            if (!(usedDateFormat.Contains("y") || usedDateFormat.Contains("M") || usedDateFormat.Contains("d")))
                            {
                                inferredType = DashboardDataType.Time;
                            }
                        }
                        else
                        {
                            inferredType = DashboardDataType.Date;
                        }
                    }
                }

                InferTypesResultColumn resultColumn = new InferTypesResultColumn();
                resultColumn.Type = inferredType;
                resultColumn.DateFormat = dateFormat;
                columnsResult.Add(resultColumn);
            }
            return new InferTypesResult { Columns = columnsResult };
        }

        /// <summary>
        /// Adds one to the count for dateFormat under column col, creating the column's inner
        /// dictionary on first use. Counts are stored boxed as int.
        /// </summary>
        private static void IncrementDateFormatUsage(int col, string dateFormat, Dictionary<String, Object> colDateFormatUses)
        {
            Dictionary<String, Object> dateFormatUses = colDateFormatUses.ContainsKey(NativeDataLayerUtility.IntToString(col)) ?
                (Dictionary<String, Object>)colDateFormatUses[NativeDataLayerUtility.IntToString(col)] : null;
            if (dateFormatUses == null)
            {
                dateFormatUses = new Dictionary<String, Object>();
                colDateFormatUses[NativeDataLayerUtility.IntToString(col)] = dateFormatUses;
            }

            int uses = dateFormatUses.ContainsKey(dateFormat) ? (int)dateFormatUses[dateFormat] : 0;
            dateFormatUses[dateFormat] = uses + 1;
        }

        /// <summary>
        /// Returns the first pattern in the active list that MatchesDateFormat accepts for str, or
        /// null if none does. With a user format, the list holds only that pattern, so values that
        /// don't fit it are never treated as dates.
        /// </summary>
        private static String GetDateFormatMatching(String str, String userDateFormat)
        {
            List<Object> dateFormatList;
            if (String.IsNullOrEmpty(userDateFormat))
            {
                dateFormatList = InferDateFormats;
            }
            else
            {
                // construct a dynamic array with the user's date format as the first (and only) element 
                // so it performs wonderful and quick inferring
                dateFormatList = new List<Object>();
                dateFormatList.Add(userDateFormat);
            }

            int n = dateFormatList.Count;
            for (int i = 0; i < n; i++)
            {
                String ipPattern = (String)dateFormatList[i];
                if (NativeDataLayerUtility.MatchesDateFormat(str, ipPattern))
                {
                    return ipPattern;
                }
            }

            return null;
        }
        /// <summary>
        /// Returns the pattern with the highest count, or null for an empty dictionary. On a tie,
        /// the strict comparison keeps the first key reached, in the order GetKeysList yields them.
        /// </summary>
        private static String GetMostUsedDateFormat(Dictionary<String, Object> dateFormatUses)
        {
            int mostUses = 0;
            String mostUsed = null;
            CPList keys = NativeDataLayerUtility.GetKeysList(dateFormatUses);
            int n = keys.Count;
            for (int i = 0; i < n; i++)
            {
                String df = (String)keys[i];
                int uses = dateFormatUses.ContainsKey(df) ? (int)dateFormatUses[df] : 0;
                if (uses > mostUses)
                {
                    mostUsed = df;
                    mostUses = uses;
                }
            }
            return mostUsed;
        }

        /// <summary>
        /// Any text beginning with '#' is classed as an expression error by this check alone, so a
        /// value such as "#1" is skipped like an empty cell.
        /// </summary>
        private static bool IsExpressionError(object value)
        {
            return value is String && ((String)value).StartsWith("#");
        }
    }

    /// <summary>
    /// One column's inference result. DateAggregationType starts as None and InferTypes never
    /// changes it, so RawDataAnalyzer falls back to choosing the aggregation by Type.
    /// </summary>
    public class InferTypesResultColumn
    {
        public InferTypesResultColumn()
        {
            DateAggregationType = InferDateAggregationType.None;
        }
        public DashboardDataType Type { get;set; }
        public String DateFormat { get;set; }
        public InferDateAggregationType DateAggregationType { get;set; }
    }
    public class InferTypesResult
    {
        /// <summary>
        /// Holds InferTypesResultColumn objects typed as Object, one per column in index order;
        /// callers cast each entry.
        /// </summary>
        public List<Object> Columns { get;set; }
    }
}
