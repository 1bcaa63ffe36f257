/*
 * Static helpers for the data engine. They cover null-aware equality and type-based ordering,
 * Excel column letters, joining and merging string lists, finding where a group ends in sorted
 * rows, converting between fields, schema columns and dataset metadata, SQL identifier quoting,
 * storage limits from user settings, hex encoding, value-to-text conversion and GUID checking. The
 * three comparers share one rule: null comes first and a value of the wrong type sorts low. The
 * methods keep no shared state.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;
using System;
using System.Collections.Generic;
using System.Text;

namespace Infragistics.ReportPlus.DataLayer.Engine.Util
{
    public class EngineUtility
    {
        /// <summary>
        /// Two nulls are equal; otherwise a.Equals decides, so boxed int 1 and boxed double 1.0 are
        /// not equal.
        /// </summary>
        public static bool ObjectsAreEqual(object a, object b) {
            if (a == null)
            {
                return b == null;
            }
            return b != null && a.Equals(b);
        }

        /// <summary>
        /// Maps a zero-based index to bijective base-26 letters. For example, 0 gives A, 25 gives
        /// Z, and 26 gives AA (26/26-1=0 is A, 26%26=0 is A). Likewise 701 gives ZZ and 702 gives
        /// AAA.
        /// </summary>
        public static string GetExcelColumnName(int column)
        {
            if (column < 26)
            {
                return NativeDataLayerUtility.CharToString((char)('A' + column));
            }
            return GetExcelColumnName(column / 26 - 1) + NativeDataLayerUtility.CharToString((char)('A' + (column % 26)));
        }

        /// <summary>
        /// Date, DateTime and Time values compare as DateTime and Number values as double. Every
        /// other type compares as case-insensitive text.
        /// </summary>
        public static int CompareObjects(object a, object b, DashboardDataType type) {
            switch (type) {
                case DashboardDataType.Number:
                    return CompareNumbers(a, b);
                case DashboardDataType.Date:
                case DashboardDataType.DateTime:
                case DashboardDataType.Time:
                    return CompareDates(a, b);
                default:
                    return CompareStrings(a, b);
            }
        }

        /// <summary>
        /// Null a sorts before non-null b. A non-DateTime a returns -1; otherwise a non-DateTime b,
        /// null included, returns 1. For example, a date a with a null b gives 1.
        /// </summary>
        private static int CompareDates(object a, object b) {
            if (a == null)
            {
                return b == null ? 0 : -1;
            }
            if (!(a is DateTime))
            {
                return -1;
            }
            if (!(b is DateTime))
            {
                return 1;
            }
            return NativeDataLayerUtility.CompareDates((DateTime)a, (DateTime)b);
        }

        /// <summary>
        /// Returns fractional days and never a negative value. For example, 36 hours later gives
        /// 1.5, and a d2 equal to or before d1 gives 0.
        /// </summary>
        public static double GetDaysBetweenDates(DateTime d1, DateTime d2)
        {
            double d1Seconds = NativeExprUtility.GetSecondsSinceReferenceTime(d1);
            double d2Seconds = NativeExprUtility.GetSecondsSinceReferenceTime(d2);
            if (d2Seconds <= d1Seconds)
            {
                return 0;
            }
            return (d2Seconds - d1Seconds) / 86400;
        }

        /// <summary>
        /// Only boxed doubles count as numbers; a boxed int is treated as the wrong type. For
        /// example, an int 5 compared with 2.0 gives -1.
        /// </summary>
        private static int CompareNumbers(object a, object b) {
            if (a == null)
            {
                return b == null ? 0 : -1;
            }
            if (!(a is double))
            {
                return -1;
            }
            if (!(b is double))
            {
                return 1;
            }
            return ((double)a).CompareTo((double)b);
        }

        /// <summary>
        /// Both strings are lowercased with the invariant culture, then compared with
        /// string.CompareTo, which uses the current culture's ordering.
        /// </summary>
        private static int CompareStrings(object a, object b) {
            if (a == null)
            {
                return b == null ? 0 : -1;
            }
            if (!(a is string))
            {
                return -1;
            }
            if (!(b is string))
            {
                return 1;
            }
            return ((string)a).ToLowerInvariant().CompareTo(((string)b).ToLowerInvariant());
        }
        /// <summary>
        /// Joins the list with ", " and no prefix or suffix.
        /// </summary>
        public static String StringListToString(List<String> list)
        {
            return StringListToString(list, ", ", null, null);
        }

        /// <summary>
        /// A null or empty list gives only prefix plus suffix, and a null separator falls back to
        /// ", ". For example, ["a","b"] with "|", "(" and ")" gives "(a|b)".
        /// </summary>
        public static String StringListToString(List<String> list, String separator, String prefix, String suffix)
        {
            StringBuilder builder = new StringBuilder();
            if (prefix != null)
            {
                builder.Append(prefix);
            }
            if (separator == null)
            {
                separator = ", ";
            }
            if (list != null && list.Count > 0)
            {
                bool isFirst = true;
                foreach (String str in list)
                {
                    if (isFirst)
                    {
                        isFirst = false;
                    }
                    else
                    {
                        builder.Append(separator);
                    }
                    builder.Append(str);
                }
            }
            if (suffix != null)
            {
                builder.Append(suffix);
            }
            return NativeDataLayerUtility.GetStringFromBuilder(builder);
        }

        /// <summary>
        /// This works like StringListToString but calls ToString on each element, so the elements
        /// must be non-null.
        /// </summary>
        public static String CPListToString(CPList list, String separator, String prefix, String suffix)
        {
            StringBuilder builder = new StringBuilder();
            if (prefix != null)
            {
                builder.Append(prefix);
            }
            if (separator == null)
            {
                separator = ", ";
            }
            if (list != null && list.Count > 0)
            {
                int len = list.Count;
                for (int i = 0; i < len; i++) {
                    if (i > 0) {
                        builder.Append(separator);
                    }
                    builder.Append(list[i].ToString());
                }
            }
            if (suffix != null)
            {
                builder.Append(suffix);
            }
            return NativeDataLayerUtility.GetStringFromBuilder(builder);
        }

        /// <summary>
        /// Matching is ordinal and case-sensitive, and a null value matches a null entry.
        /// </summary>
        public static bool StringListContains(List<String> list, String value)
        {
            if (list == null || list.Count == 0)
            {
                return false;
            }
            foreach (String str in list)
            {
                if (str == null && value == null || value == str)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Both lists must be non-null. Everything in aList is kept, duplicates included. Items
        /// from bList are added only if not already present, and the check runs against the growing
        /// result. For example, [x,x] and [x,y,y] give [x,x,y].
        /// </summary>
        public static List<String> MergeStringLists(List<String> aList, List<String> bList)
        {
            List<String> mergedList = new List<String>();
            foreach (String str in aList)
            {
                mergedList.Add(str);
            }
            foreach (String str in bList)
            {
                if (!StringListContains(mergedList, str))
                {
                    mergedList.Add(str);
                }
            }
            return mergedList;
        }

        /// <summary>
        /// Rows must be sorted by the leading group columns, and scopeValues needs at least
        /// rowFieldCount-1 slots; it is overwritten with the row's group values. Example: with
        /// rowFieldCount 3, columns 0 and 1 are compared; if row 7 is the first to differ from row
        /// 4, the result is 6. With rowFieldCount 1, nothing is compared and lastRow is returned.
        /// </summary>
        public static int GetLastScopeRow(List<object> dataColumns, int row, int rowFieldCount, int lastRow, List<object> scopeValues) {
            // set the scope values
            for (int i = 0; i < rowFieldCount - 1; i++) {
                DataColumn dataColumn = (DataColumn)dataColumns[i];
                scopeValues[i] = dataColumn.GetObjectValue(row);
            }
            // find a row with a different value in one of the higher group fields
            // since the table has been sorted, once we encounter a different value we know we're done
            for (int i = row + 1; i <= lastRow; i++) {
                for (int j = 0; j < rowFieldCount - 1; j++) {
                    DataColumn dataColumn = (DataColumn)dataColumns[j];
                    if (!ObjectsAreEqual(dataColumn.GetObjectValue(i), NativeDataLayerUtility.UnwrapNull(scopeValues[j]))) {
                        return i - 1;
                    }
                }
            }
            return lastRow;
        }

        /// <summary>
        /// Copies the name, type, date format and label of each schema column into a DatasetField,
        /// keeping the schema order.
        /// </summary>
        public static DatasetMetadata GetMetadataFromSchema(List<TableSchemaColumn> schema) {
            DatasetMetadata metadata = new DatasetMetadata();
            int columnCount = schema.Count;
            DashboardDataType[] types = new DashboardDataType[columnCount];
            for (int i = 0; i < columnCount; i++)
            {
                TableSchemaColumn col = schema[i];
                DatasetField f = new DatasetField(col.Name, col.Type);
                f.DateFormat = col.DateFormat;
                f.Label = col.Label;
                metadata.AddField(f);
                types[i] = col.Type;
            }

            return metadata;
        }

        /// <summary>
        /// Round-trips the fields through metadata with a null table name to get schema columns.
        /// </summary>
        public static List<TableSchemaColumn> TableSchemaColumnList(List<Field> fields) {
            return DatasetMetadata.GetSchemaFromDatasetFields(EngineUtility.GetMetadataFromFields(null, fields).Fields);
        }

        public static DatasetMetadata GetMetadataFromFields(String tableName, List<Field> fields) {
            DatasetMetadata metadata = new DatasetMetadata(tableName);
            foreach (Field field in fields)
            {
                DatasetField f = new DatasetField(field.FieldName, field.FieldType);
                // The label comes from the field's display name rather than from a raw label
                // property.
                f.Label = DashboardModelUtils.GetFieldDisplayName(field);
                metadata.AddField(f);
            }
            return metadata;
        }

        public static List<Field> ToFieldList(List<DatasetField> fields) {
            List<Field> list = new List<Field>();
            for (int i = 0; i < fields.Count; i++)
            {
                DatasetField datasetField = fields[i];
                Field field = new Field(datasetField.Name, datasetField.Label, datasetField.Type);
                list.Add(field);
            }
            return list;
        }

        /// <summary>
        /// A new list is built on every call, so callers may change it.
        /// </summary>
        public static CPList GetGenericContentTypes() {
            CPList genericContentTypes = new CPList();
            genericContentTypes.Add("application/octet-stream");
            genericContentTypes.Add("application/binary");
            genericContentTypes.Add("application/javascript");
            return genericContentTypes;
        }

        /// <summary>
        /// Keeps the given spec if it is already a date spec; otherwise it casts the context's
        /// default for the type, which must therefore be a DateFormattingSpec.
        /// </summary>
        public static DateFormattingSpec GetDateFormattingSpec(IDataLayerContext context, FormattingSpec formatting, DashboardDataType type)
        {
            if (formatting is DateFormattingSpec)
            {
                return (DateFormattingSpec)formatting;
            }
            return (DateFormattingSpec)context.Formatting.GetDefaultFormattingSpec(type);
        }

        public static DateFormattingSpec GetDateAggregationFormattingSpec(IDataLayerContext context, FormattingSpec formatting, DashboardDataType type, DashboardDateAggregationType aggregation)
        {
            if (formatting is DateFormattingSpec)
            {
                return (DateFormattingSpec)formatting;
            }
            return context.Formatting.GetDefaultDateAggregationFormattingSpec(type, aggregation);
        }

        /// <summary>
        /// Each style escapes its own closing character by doubling it. For example, a]b becomes
        /// [a]]b] and a`b becomes `a``b`. This differs from the backslash escaping used for
        /// BigQuery identifiers. None and any other delimiter value return the identifier
        /// unchanged.
        /// </summary>
        public static String DelimitSqlIdentifier(String identifier, SqlIdentifierDelimiterType delimiter)
        {
            switch (delimiter) {                
                case SqlIdentifierDelimiterType.Brackets:
                    return "[" + (identifier == null ? identifier : identifier.Replace("]", "]]")) + "]";
				case SqlIdentifierDelimiterType.DoubleQuote:
					// Double quotes inside the name are escaped by doubling.
					return "\"" + NativeStringUtility.Replace(identifier, "\"", "\"\"") + "\"";
				case SqlIdentifierDelimiterType.BackTick:
                    // Back ticks inside the name are escaped by doubling.
                    return "`" + (identifier == null ? identifier : identifier.Replace("`", "``")) + "`";
                case SqlIdentifierDelimiterType.None:
                    return identifier;
                default:
                    return identifier;
            }            
        }

        /// <summary>
        /// All four limits stay null unless both the settings service and its settings exist. A
        /// null requestContext requests settings with a null user context.
        /// </summary>
        public static DatasetStorageParams DatasetStorageParams(IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext)
        {
            long? maxMemoryCells = null;
            long? maxStorageCells = null;
            long? maxTotalStringsSize = null;
            int? maxStringCellSize = null;
            IUserSettingsService userSettingsService = dataLayerContext.UserSettingsService;
            if (userSettingsService != null)
            {
                UserSettings settings = userSettingsService.GetUserSettings(requestContext != null ? requestContext.UserContext : null);
                if (settings != null)
                {
                    maxMemoryCells = settings.MaxInMemoryCells;
                    maxStorageCells = settings.MaxStorageCells;
                    maxTotalStringsSize = settings.MaxTotalStringsSize;
                    maxStringCellSize = settings.MaxStringCellSize;
                }
            }
            return new DatasetStorageParams(maxMemoryCells, maxStorageCells, maxTotalStringsSize, maxStringCellSize);
        }
        /// <summary>
        /// Hex-encodes the UTF-8 bytes of the input, with the case set by the flag. For example,
        /// "A" gives "41".
        /// </summary>
        public static string HexEncodeString(string input, bool allUppercase)
        {
            byte[] utf8 = NativeStringUtility.UTF8EncodeString(input);
            var rspUtility = NativeRequestUtility.Utility();
            string encoded = rspUtility.ToHexString(utf8);

            if (allUppercase)
            {
                encoded = encoded.ToUpper();
            }
            else
            {
                encoded = encoded.ToLower();
            }

            return encoded;
        }
        /// <summary>
        /// Columns are added in index order; GetLastScopeRow casts each entry of such a list to
        /// DataColumn.
        /// </summary>
        public static List<Object> GetDataColumns(IDataTable table) {
            List<Object> dataColumns = new List<Object>();
            int columnCount = table.ColumnCount;
            for (int i = 0; i < columnCount; i++)
            {
                dataColumns.Add(table.GetDataColumn(i));
            }
            return dataColumns;
        }

        /// <summary>
        /// The double test comes before the null test. Null gives empty text, and a DateTime is
        /// written without fraction or zone, with a literal T between the date and the time.
        /// </summary>
        public static String ObjectToString(Object o)
        {
            if(o is double)
            {
                return NativeDataLayerUtility.FormatDecimal((double)o, 0, 2);
            } else if(o == null)
            {
                return "";
            } else if(o is DateTime)
            {
                CPDateTimeFormatter dateTimeFormatter = new CPDateTimeFormatter("yyyy-MM-dd'T'HH:mm:ss");
                return dateTimeFormatter.Format((DateTime)o);
            }
            return o.ToString();
        }

        /// <summary>
        /// Each element must be a boxed int; unboxing a long or double throws InvalidCastException.
        /// </summary>
        public static int[] ToIntArray(List<Object> intList) {
            int[] intArray = new int[intList.Count];
            for (int i = 0; i < intList.Count; i++) {
                intArray[i] = (int)intList[i];
            }
            return intArray;
        }

        public static bool IsValidGuid(String str) {

            // The pattern is anchored and requires groups of 8, 4, 4, 4 and 12 hex digits
            // separated by hyphens, in either case. Braces or surrounding spaces fail the match.
            return NativeStringUtility.RegexMatch("^[0-9A-Fa-f]{8}-([0-9A-Fa-f]{4}-){3}[0-9A-Fa-f]{12}$", str);
        }
    }
}
