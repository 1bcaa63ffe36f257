/*
 * Static helpers the data layer calls for platform work. They convert loosely typed values,
 * including Newtonsoft JValue tokens, to numbers, booleans and strings under the invariant
 * culture, and they format and parse dates. They also move data between JSON dictionaries or lists
 * and typed arrays, sort with stable comparisons or index mappings, and turn exceptions into
 * ReportPlusError callbacks. There are no static fields, so each method works only on its
 * arguments or on process-wide settings such as the current culture and the local time zone. A
 * permutation from the Get...SortMapping methods can be applied with SortDoubleArrayWithMapping or
 * SortObjectArrayWithMapping, so one ordering can reorder several parallel arrays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Platform helpers of the data layer: null wrapping, conversions, dates, JSON containers,
    /// array sorting and copying, locking and error plumbing.
    /// </summary>
    public class NativeDataLayerUtility
    {
        #region Null wrapping

        /// <summary>
        /// The wrap and unwrap methods are identities: values pass through unchanged and null stays
        /// null.
        /// </summary>
        public static object WrapNull() { return null; }
        public static object WrapNull(object value) { return value; }
        public static object UnwrapNull(object value) { return value; }
        /// <summary>
        /// A JSON null parsed by Newtonsoft arrives as a JValue of type Null rather than a C# null;
        /// this turns it into null and leaves every other value as it is.
        /// </summary>
        public static object UnwrapJsonNull(object value) { return value is JValue && ((JValue)value).Type == JTokenType.Null ? null : value; }
        public static bool IsNull(object value) { return value == null; }
        public static bool IsNotNull(object value) { return value != null; }
        public static bool IsNullInt(int? value) { return value == null; }
        public static bool IsNullDouble(double? value) { return value == null; }
        public static bool IsNullBool(bool? value) { return value == null; }
        public static int? WrapInt(int value) { return value; }
        public static double? WrapDouble(double value) { return value; }
        public static bool? WrapBool(bool value) { return value; }
        /// <summary>
        /// Casting a null nullable throws InvalidOperationException; the overload below returns
        /// defaultValue instead.
        /// </summary>
        public static int UnwrapInt(int? value) { return (int)value; }
        public static int UnwrapInt(int? value, int defaultValue) { return value ?? defaultValue; }
        public static double UnwrapDouble(double? value) { return (double)value; }
        public static bool UnwrapBool(bool? value) { return (bool)value; }

        /// <summary>
        /// Only null and the zero-length string count as empty; whitespace text and zero do not.
        /// </summary>
        public static bool IsEmptyValue(object value)
        {
            return value == null || (value is string && ((string)value).Length == 0);
        }

        #endregion

        #region Conversions

        /// <summary>
        /// Only boxed primitive numeric types count, so numeric text or a JValue holding a number
        /// gives false.
        /// </summary>
        public static bool IsNumber(object value)
        {
            return value is double || value is int || value is long || value is float || value is decimal
                || value is short || value is byte || value is uint || value is ulong || value is ushort || value is sbyte;
        }

        public static bool IsBool(object value) { return value is bool; }

        /// <summary>
        /// Never throws: null, unparsable text and values Convert cannot handle all give NaN; true
        /// gives 1 and false gives 0.
        /// </summary>
        public static double ToDouble(object value)
        {
            if (value == null)
                return double.NaN;
            if (value is double)
                return (double)value;
            if (value is bool)
                return (bool)value ? 1 : 0;
            // A date becomes its OLE Automation value, whole days from the OLE base date plus the
            // time of day as a fraction, so noon adds 0.5.
            if (value is DateTime)
                return ((DateTime)value).ToOADate();
            if (value is string)
            {
                double d;
                // NumberStyles.Any with the invariant culture accepts a sign, an exponent and
                // comma group separators, so "1e3" reads as 1000 and "1,5" as 15.
                return double.TryParse((string)value, NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? d : double.NaN;
            }
            // A JSON token is unwrapped and its inner value converted by the same rules; a null
            // JValue gives NaN.
            if (value is JValue)
                return ToDouble(((JValue)value).Value);
            // The remaining types (int, long, decimal and the like) go through Convert; an
            // unsupported type throws inside and becomes NaN.
            try
            {
                return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return double.NaN;
            }
        }

        public static int ToInt(object value) { return ToInt(value, 0); }

        /// <summary>
        /// Integer text parses directly; other numeric text is read as a double and truncated
        /// toward zero, so "3.9" gives 3 and "-3.9" gives -3.
        /// </summary>
        public static int ToInt(object value, int defaultValue)
        {
            if (value == null)
                return defaultValue;
            if (value is int)
                return (int)value;
            if (value is string)
            {
                int i;
                if (int.TryParse((string)value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                    return i;
                double d;
                return double.TryParse((string)value, NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? (int)d : defaultValue;
            }
            if (value is JValue)
                return ToInt(((JValue)value).Value, defaultValue);
            try
            {
                // Convert.ToInt32 rounds a double to the nearest even integer (2.5 gives 2, 3.5
                // gives 4), unlike the truncation applied to numeric text above; an overflow
                // throws and yields defaultValue.
                return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Text is true only for "true" in any letter case or exactly "1", so "yes" or "2" give
        /// false. Numbers are true when non-zero, and any other type gives false.
        /// </summary>
        public static bool ToBoolean(object value)
        {
            if (value == null)
                return false;
            if (value is bool)
                return (bool)value;
            if (value is string)
            {
                var s = (string)value;
                return string.Equals(s, "true", StringComparison.OrdinalIgnoreCase) || s == "1";
            }
            if (value is JValue)
                return ToBoolean(((JValue)value).Value);
            if (IsNumber(value))
                return ToDouble(value) != 0;
            return false;
        }

        public static object ToObject(double value) { return value; }
        public static object ToObject(object value) { return value; }

        public static string IntToString(int value) { return value.ToString(CultureInfo.InvariantCulture); }
        public static string IntToString(long value) { return value.ToString(CultureInfo.InvariantCulture); }
        public static string CharToString(char c) { return c.ToString(); }

        public static string CreateStringFromCharacters(char[] buffer, int from, int length)
        {
            return new string(buffer, from, length);
        }

        public static string GetStringFromBuilder(StringBuilder builder) { return builder.ToString(); }

        public static int StringIndexOf(string s, string value) { return s.IndexOf(value, StringComparison.Ordinal); }
        public static string StringSubstring(string s, int start) { return s.Substring(start); }
        public static string StringSubstring(string s, int start, int length) { return s.Substring(start, length); }

        public static int CompareLiteralCaseInsensitive(string a, string b) { return string.Compare(a, b, StringComparison.OrdinalIgnoreCase); }
        public static int CompareLiteralCaseSensitive(string a, string b) { return string.CompareOrdinal(a, b); }

        public static string PlatformIndependentNewLine() { return "\n"; }
        public static string PlatformNewLine() { return Environment.NewLine; }

        /// <summary>
        /// Formats a number with at least minDecimals and at most maxDecimals fraction digits,
        /// invariant culture and no grouping.
        /// </summary>
        public static string FormatDecimal(double value, int minDecimals, int maxDecimals)
        {
            // Example: minDecimals 1 and maxDecimals 3 build "0.0##", so 2.12345 gives "2.123" and
            // 2 gives "2.0". With maxDecimals zero or less, minDecimals is ignored and the format
            // is the integer form "0".
            var format = "0";
            if (maxDecimals > 0)
                format += "." + new string('0', minDecimals) + new string('#', Math.Max(0, maxDecimals - minDecimals));
            return value.ToString(format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Null becomes the text "null". Dates use the XML round-trip form and doubles the "R"
        /// format, so the text parses back to the same value; other formattable values use the
        /// invariant culture.
        /// </summary>
        public static string FilterValueToString(object value)
        {
            if (value == null)
                return "null";
            if (value is DateTime)
                return SerializeXmlDateTime((DateTime)value);
            if (value is double)
                return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            if (value is IFormattable)
                return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            return value.ToString();
        }

        /// <summary>
        /// A spreadsheet cell value as text: text as is, numbers, dates and booleans invariantly.
        /// </summary>
        public static string CellValueToString(object value)
        {
            // Unlike FilterValueToString, a missing cell gives null rather than the text "null".
            if (value == null)
                return null;
            return value as string ?? FilterValueToString(value);
        }

        public static void CloseStream(Stream stream)
        {
            if (stream != null)
                stream.Dispose();
        }

        /// <summary>
        /// Wraps the name in double quotes and doubles any embedded quote, as SQLite identifier
        /// quoting requires: a"b becomes "a""b", and null becomes an empty quoted identifier.
        /// </summary>
        public static string GetSafeSqliteIdentifier(string name)
        {
            return "\"" + (name ?? "").Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Returns the extension without its dot: "report.xlsx" gives "xlsx", a name without an
        /// extension gives the empty string, and null gives null.
        /// </summary>
        public static string GetFileExtension(string fileName)
        {
            if (fileName == null)
                return null;
            var ext = Path.GetExtension(fileName);
            return string.IsNullOrEmpty(ext) ? ext : ext.Substring(1);
        }

        public static string NewUuid() { return Guid.NewGuid().ToString(); }

        public static string GetSerializationClassName(object o) { return o.GetType().Name; }

        public static bool MatchesDateFormat(string value, string pattern)
        {
            if (value == null || pattern == null)
                return false;
            DateTime dt;
            // An exact match is required under the invariant culture with no extra whitespace, so
            // a single-digit month fails "yyyy-MM-dd".
            return DateTime.TryParseExact(value, pattern, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt);
        }

        #endregion

        #region Dates

        public static long GetCurrentTime() { return NativeDateUtility.GetCurrentTime(); }
        public static long GetElapsedMilliseconds(long startTime) { return NativeDateUtility.GetElapsedMilliseconds(startTime); }

        public static int GetYear(DateTime date) { return date.Year; }
        public static int GetMonth(DateTime date) { return date.Month; }
        public static int GetDay(DateTime date) { return date.Day; }
        public static int GetHour(DateTime date) { return date.Hour; }
        public static int GetMinute(DateTime date) { return date.Minute; }

        public static int CompareDates(DateTime d1, DateTime d2) { return DateTime.Compare(d1, d2); }

        /// <summary>
        /// Based on UTC now; a negative count gives a time in the past.
        /// </summary>
        public static DateTime GetDateTimeWithMinutesFromNow(int minutes) { return DateTime.UtcNow.AddMinutes(minutes); }

        public static DateTime TruncateDate(DateTime value) { return value.Date; }

        public static DateTime TruncateMilliseconds(DateTime value)
        {
            // Drops the sub-second ticks while keeping Kind: 12:30:45.678 becomes 12:30:45.000.
            return new DateTime(value.Ticks - value.Ticks % TimeSpan.TicksPerSecond, value.Kind);
        }

        /// <summary>
        /// A time of day is represented as that time on 2000-01-01 (UTC), the reference date of time values.
        /// </summary>
        public static DateTime DateTimeFromTime(TimeValue time)
        {
            // The DateTime constructor throws ArgumentOutOfRangeException if a field is out of
            // range, for example hour 24.
            return new DateTime(2000, 1, 1, time.hour, time.minute, time.second, time.millisecond, DateTimeKind.Utc);
        }

        public static TimeValue TimeFromDateTime(DateTime dt)
        {
            return new TimeValue(dt.Hour, dt.Minute, dt.Second, dt.Millisecond);
        }

        public static string FormatDate(DateTime date) { return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); }
        public static string FormatDateTime(DateTime date) { return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }

        public static string SerializeXmlDateTime(DateTime date)
        {
            // RoundtripKind keeps the Kind in the text: UTC ends with Z, local carries its offset
            // and unspecified has neither.
            return XmlConvert.ToString(date, XmlDateTimeSerializationMode.RoundtripKind);
        }

        public static DateTime? DeserializeXmlDateTime(string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;
            DateTime dt;
            // Anything DateTime.TryParse accepts under the invariant culture is read, not only the
            // XML form; unparsable text gives null rather than throwing.
            if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out dt))
                return dt;
            return null;
        }

        public static string GetCurrentTimeZone() { return TimeZoneInfo.Local.Id; }

        public static string GetUserLanguage() { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName; }

        /// <summary>
        /// Converts a UTC date to the wall-clock time of the given zone (IANA or Windows id).
        /// An unknown or empty zone leaves the date unchanged.
        /// </summary>
        public static DateTime ApplyTimeZone(DateTime utcDate, string timeZoneId)
        {
            if (string.IsNullOrEmpty(timeZoneId))
                return utcDate;
            TimeZoneInfo tz;
            if (!TimeZoneConverter.TZConvert.TryGetTimeZoneInfo(timeZoneId, out tz))
                return utcDate;
            // The input's Kind is overwritten with Utc, so a local or unspecified value is taken
            // as UTC as it stands. The result is marked Unspecified because it is the wall-clock
            // time of another zone.
            var utc = DateTime.SpecifyKind(utcDate, DateTimeKind.Utc);
            return DateTime.SpecifyKind(TimeZoneInfo.ConvertTimeFromUtc(utc, tz), DateTimeKind.Unspecified);
        }

        #endregion

        #region JSON

        /// <summary>
        /// Both plain dictionaries and Newtonsoft JObject are recognised, because values may arrive
        /// in either form.
        /// </summary>
        public static bool IsJsonObject(object value) { return value is IReadOnlyDictionary<string, object> || value is IDictionary<string, object> || value is JObject; }
        public static bool IsJsonList(object value) { return value is IList || value is JArray; }
        /// <summary>
        /// Only these two concrete types count; a List&lt;object&gt; holding strings does not.
        /// </summary>
        public static bool IsStringList(object value) { return value is List<string> || value is string[]; }

        /// <summary>
        /// A Dictionary is returned as the same instance, so changes reach the caller's data. A
        /// JObject is converted through DictionaryJsonConverter, and other string-keyed pair
        /// sequences are copied into a new dictionary. Any other value gives null.
        /// </summary>
        public static Dictionary<string, object> GetJsonObject(object value)
        {
            if (value == null)
                return null;
            if (value is Dictionary<string, object>)
                return (Dictionary<string, object>)value;
            if (value is JObject)
                return ((JObject)value).ToObject<Dictionary<string, object>>(JsonSerializer.Create(new JsonSerializerSettings { Converters = { new DictionaryJsonConverter() } }));
            if (value is IEnumerable<KeyValuePair<string, object>>)
                return ((IEnumerable<KeyValuePair<string, object>>)value).ToDictionary(p => p.Key, p => p.Value);
            return null;
        }

        /// <summary>
        /// A missing key or a null value gives null, and an existing CPList is returned as is. Any
        /// other enumerable is copied, with JObject items becoming dictionaries and other JSON
        /// tokens their plain values.
        /// </summary>
        public static CPList GetJsonList(IReadOnlyDictionary<string, object> json, string name)
        {
            if (json == null || !json.ContainsKey(name) || json[name] == null)
                return null;
            var value = json[name];
            if (value is CPList)
                return (CPList)value;
            var list = new CPList();
            foreach (var o in (IEnumerable)value)
                list.Add(o is JObject ? GetJsonObject(o) : o is JToken ? ((JToken)o).ToObject<object>() : o);
            return list;
        }

        public static object[] GetJsonObjectArray(IReadOnlyDictionary<string, object> json, string name)
        {
            return GetJsonObjectArray(json, name, false);
        }

        /// <summary>
        /// Reads a list as an array; with convertingDates, tagged date objects and date strings
        /// become DateTime values; other strings, such as a total label, stay as they are.
        /// </summary>
        public static object[] GetJsonObjectArray(IReadOnlyDictionary<string, object> json, string name, bool convertingDates)
        {
            var list = GetJsonList(json, name);
            if (list == null)
                return null;
            var result = new object[list.Count];
            for (int i = 0; i < result.Length; i++)
            {
                var o = list[i];
                if (convertingDates && o != null)
                {
                    if (IsJsonObject(o))
                        o = JsonUtility.LoadJsonObjectUnwrappingDates(o);
                    else if (o is string)
                        o = (object)DeserializeXmlDateTime((string)o) ?? o;
                }
                result[i] = o;
            }
            return result;
        }

        public static double[] GetJsonDoubleArray(IReadOnlyDictionary<string, object> json, string name)
        {
            var list = GetJsonList(json, name);
            if (list == null)
                return null;
            var result = new double[list.Count];
            for (int i = 0; i < result.Length; i++)
                result[i] = ToDouble(list[i]);
            return result;
        }

        public static int[] GetJsonIntArray(IReadOnlyDictionary<string, object> json, string name)
        {
            var list = GetJsonList(json, name);
            if (list == null)
                return null;
            var result = new int[list.Count];
            for (int i = 0; i < result.Length; i++)
                result[i] = ToInt(list[i], 0);
            return result;
        }

        public static List<string> GetJsonKeysList(IReadOnlyDictionary<string, object> json)
        {
            return new List<string>(json.Keys);
        }

        public static CPList GetKeysList(IDictionary<string, object> dictionary)
        {
            var list = new CPList();
            foreach (var key in dictionary.Keys)
                list.Add(key);
            return list;
        }

        public static List<string> GetCPDictionaryKeys(IDictionary<string, object> dictionary)
        {
            return new List<string>(dictionary.Keys);
        }

        /// <summary>
        /// Items with their own JSON form are serialized through ToJson and dates through
        /// JsonUtility.SaveDateToJson. Everything else is copied unchanged, so nested lists are not
        /// converted.
        /// </summary>
        public static object ListToJson(object value)
        {
            var result = new List<object>();
            foreach (var o in (IEnumerable)value)
                result.Add(o is IJSONSerializable ? ((IJSONSerializable)o).ToJson() : (o is DateTime ? JsonUtility.SaveDateToJson((DateTime)o) : o));
            return result;
        }

        /// <summary>
        /// Unlike ListToJson, IJSONSerializable items are left unchanged here; only dates are
        /// converted, and only when convertingDates is set.
        /// </summary>
        public static object ObjectArrayToJson(object[] values, bool convertingDates)
        {
            var result = new List<object>(values.Length);
            foreach (var o in values)
                result.Add(convertingDates && o is DateTime ? JsonUtility.SaveDateToJson((DateTime)o) : o);
            return result;
        }

        public static object IntArrayToJson(int[] values) { return new List<object>(values.Cast<object>()); }
        public static object DoubleArrayToJson(double[] values) { return new List<object>(values.Cast<object>()); }

        public static Dictionary<string, object> TypedDictionaryToJson(NativeTypedDictionary dictionary)
        {
            return new Dictionary<string, object>(dictionary.GetValuesDictionary());
        }

        /// <summary>
        /// Failures are reported through errorHandler and null is returned, so callers check for
        /// null before using the text.
        /// </summary>
        public static string SerializeToJson(object json, DataLayerErrorBlock errorHandler)
        {
            try
            {
                return JsonConvert.SerializeObject(json);
            }
            catch (Exception e)
            {
                errorHandler(new ReportPlusError(ReportPlusErrorCode.Other, e.Message, e));
                return null;
            }
        }

        public static Dictionary<string, object> DeserializeFromJson(string json, DataLayerErrorBlock errorHandler)
        {
            try
            {
                return JsonConvert.DeserializeObject<Dictionary<string, object>>(json, new DictionaryJsonConverter());
            }
            catch (Exception e)
            {
                errorHandler(new ReportPlusError(ReportPlusErrorCode.Other, e.Message, e));
                return null;
            }
        }

        public static Dictionary<string, object> ParseJson(string json)
        {
            return NativeJSONUtility.Deserialize(json);
        }

        #endregion

        #region Arrays and lists

        /// <summary>
        /// Clone makes a shallow copy, so the elements of an object array are shared with the
        /// original.
        /// </summary>
        public static object[] CopyObjectArray(object[] array) { return array == null ? null : (object[])array.Clone(); }
        public static double[] CopyDoubleArray(double[] array) { return array == null ? null : (double[])array.Clone(); }
        public static CPList CopyList(IEnumerable list) { var copy = new CPList(); foreach (var o in list) copy.Add(o); return copy; }

        /// <summary>
        /// When the array is null or already no longer than length, the same array is returned, not
        /// a copy; otherwise the first length elements are copied into a new array.
        /// </summary>
        public static object[] TruncateObjectArray(object[] array, int length)
        {
            if (array == null || array.Length <= length)
                return array;
            var result = new object[length];
            Array.Copy(array, result, length);
            return result;
        }

        public static double[] TruncateDoubleArray(double[] array, int length)
        {
            if (array == null || array.Length <= length)
                return array;
            var result = new double[length];
            Array.Copy(array, result, length);
            return result;
        }

        /// <summary>
        /// Builds a new array with source spliced in before position index: target [a,b,c], source
        /// [x,y] and index 1 give [a,x,y,b,c]. index must lie in 0..target.Length.
        /// </summary>
        public static object[] InsertObjectArrayIntoAnother(object[] target, object[] source, int index)
        {
            var result = new object[target.Length + source.Length];
            Array.Copy(target, 0, result, 0, index);
            Array.Copy(source, 0, result, index, source.Length);
            Array.Copy(target, index, result, index + source.Length, target.Length - index);
            return result;
        }

        public static double[] InsertDoubleArrayIntoAnother(double[] target, double[] source, int index)
        {
            var result = new double[target.Length + source.Length];
            Array.Copy(target, 0, result, 0, index);
            Array.Copy(source, 0, result, index, source.Length);
            Array.Copy(target, index, result, index + source.Length, target.Length - index);
            return result;
        }

        /// <summary>
        /// Stack&lt;T&gt; enumerates from top to bottom, and the constructor pushes in enumeration
        /// order. The Reverse is therefore needed to keep the top element on top; copying directly
        /// would invert the stack.
        /// </summary>
        public static Stack<object> CloneStack(Stack<object> stack)
        {
            return new Stack<object>(stack.Reverse());
        }

        public static bool IsEmptyStack(Stack<object> stack) { return stack.Count == 0; }

        /// <summary>
        /// These sorts go through StableSort rather than List.Sort, which is unstable, so items the
        /// comparer calls equal keep their input order.
        /// </summary>
        public static void SortList(List<object> list, DataLayerCompareBlock compare)
        {
            StableSort(list, (a, b) => compare(a, b));
        }

        public static void SortArray<T>(List<T> list, DataLayerCompareBlock compare)
        {
            StableSort(list, (a, b) => compare(a, b));
        }

        /// <summary>
        /// List.Sort is used directly here because strings that are equal under ordinal comparison
        /// are indistinguishable, so stability cannot matter.
        /// </summary>
        public static void SortStringList(List<string> list)
        {
            list.Sort(string.CompareOrdinal);
        }

        public static void SortStringList(List<object> list)
        {
            // An item that is not a string throws InvalidCastException; null items sort first
            // under CompareOrdinal.
            StableSort(list, (a, b) => string.CompareOrdinal((string)a, (string)b));
        }

        /// <summary>
        /// Pairs each item with its original index and uses that index as the last tie-breaker,
        /// which makes List.Sort stable. The sorted values are then written back into the same
        /// list.
        /// </summary>
        private static void StableSort<T>(List<T> list, Comparison<T> comparison)
        {
            var sorted = list.Select((v, i) => new KeyValuePair<int, T>(i, v)).ToList();
            sorted.Sort((x, y) =>
            {
                int c = comparison(x.Value, y.Value);
                return c != 0 ? c : x.Key.CompareTo(y.Key);
            });
            for (int i = 0; i < sorted.Count; i++)
                list[i] = sorted[i].Value;
        }

        /// <summary>
        /// Only the first count values are copied and sorted into a new array, and values itself is
        /// left untouched. Descending order comes from reversing, so NaN, which Array.Sort puts
        /// first, ends up last.
        /// </summary>
        public static double[] SortDoubleArray(double[] values, bool ascending, int count)
        {
            var result = new double[count];
            Array.Copy(values, result, count);
            Array.Sort(result);
            if (!ascending)
                Array.Reverse(result);
            return result;
        }

        /// <summary>
        /// Returns a permutation of 0..count-1 in which position k holds the index of the element
        /// that belongs at k; values [3,1,2] ascending give [1,2,0]. Descending swaps the
        /// comparison arguments instead of reversing the result, so ties still keep index order.
        /// </summary>
        private static int[] GetSortMapping(int count, Comparison<int> compare, bool ascending)
        {
            var mapping = new int[count];
            for (int i = 0; i < count; i++)
                mapping[i] = i;
            var list = new List<int>(mapping);
            StableSort(list, (a, b) => ascending ? compare(a, b) : compare(b, a));
            return list.ToArray();
        }

        /// <summary>
        /// NaN values go last in either direction.
        /// </summary>
        public static int[] GetDoubleArraySortMapping(double[] values, bool ascending, int count)
        {
            // double.CompareTo treats two NaNs as equal and NaN as smaller than any number.
            return GetSortMapping(count, (a, b) => values[a].CompareTo(values[b]), ascending);
        }

        public static int[] GetDoubleArraySortMappingFromObjectArray(object[] values, bool ascending, int count)
        {
            return GetSortMapping(count, (a, b) => CompareNullsFirst(values[a], values[b], (x, y) => ToDouble(x).CompareTo(ToDouble(y))), ascending);
        }

        public static int[] GetStringArraySortMapping(object[] values, bool ascending, int count)
        {
            // Items are compared by their ToString text under the current culture, ignoring case,
            // so the order can change with the thread culture.
            return GetSortMapping(count, (a, b) => CompareNullsFirst(values[a], values[b], (x, y) => string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCultureIgnoreCase)), ascending);
        }

        public static int[] GetDateArraySortMapping(object[] values, bool ascending, int count)
        {
            // The non-null items must be mutually comparable; IComparable.CompareTo can throw on
            // mixed types.
            return GetSortMapping(count, (a, b) => CompareNullsFirst(values[a], values[b], (x, y) => ((IComparable)x).CompareTo(y)), ascending);
        }

        private static int CompareNullsFirst(object x, object y, Comparison<object> compare)
        {
            if (x == null)
                return y == null ? 0 : -1;
            if (y == null)
                return 1;
            return compare(x, y);
        }

        /// <summary>
        /// Applies a sort mapping in place through a temporary copy, because writing directly would
        /// overwrite values still to be read. Example: values [3,1,2] with mapping [1,2,0] become
        /// [1,2,3].
        /// </summary>
        public static void SortDoubleArrayWithMapping(double[] values, int[] mapping, int count)
        {
            var copy = new double[count];
            for (int i = 0; i < count; i++)
                copy[i] = values[mapping[i]];
            Array.Copy(copy, values, count);
        }

        public static void SortObjectArrayWithMapping(object[] values, int[] mapping, int count)
        {
            // A null array is skipped, so absent parallel columns can be passed.
            if (values == null)
                return;
            var copy = new object[count];
            for (int i = 0; i < count; i++)
                copy[i] = values[mapping[i]];
            Array.Copy(copy, values, count);
        }

        #endregion

        #region Errors, locks, files, services

        public static void Assert(bool condition, string message)
        {
            // Throws in every build, unlike Debug.Assert, which only runs in debug builds.
            if (!condition)
                throw new InvalidOperationException(message);
        }

        public static string GetStackTrace(Exception error)
        {
            // Without an exception, the current call stack is returned instead.
            return error != null ? error.StackTrace : Environment.StackTrace;
        }

        public static Exception ExceptionFromError(ReportPlusError error)
        {
            return new ReportPlusException(error);
        }

        public static void Lock(object locker, DataLayerLockBlock block)
        {
            // The lock is released even if the block throws, and the exception then propagates to
            // the caller.
            lock (locker)
            {
                block();
            }
        }

        /// <summary>
        /// Runs the block; an exception is handed to errorBlock as a ReportPlusError and false is
        /// returned.
        /// </summary>
        public static bool TryCatch(DataLayerBlock block, DataLayerErrorBlock errorBlock)
        {
            try
            {
                block();
                return true;
            }
            catch (Exception e)
            {
                // Every exception maps to ReportPlusErrorCode.Other with its message, and the
                // exception is kept with the error.
                errorBlock(new ReportPlusError(ReportPlusErrorCode.Other, e.Message, e));
                return false;
            }
        }

        public static bool SaveFile(Stream stream, string path, DataLayerErrorBlock errorHandler)
        {
            try
            {
                // Creates any missing parent folders, and File.Create overwrites an existing file.
                // Copying starts at the stream's current position, and any failure goes to
                // errorHandler with false returned.
                var dir = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(dir))
                    Directory.CreateDirectory(dir);
                using (var file = File.Create(path))
                {
                    stream.CopyTo(file);
                }
                return true;
            }
            catch (Exception e)
            {
                errorHandler(new ReportPlusError(ReportPlusErrorCode.Other, e.Message, e));
                return false;
            }
        }

        /// <summary>
        /// Each call creates a new service instance.
        /// </summary>
        public static ITabularDataService CreateTabularDataService() { return new TabularDataService(); }

        public static IXmlaDataService CreateXmlaDataService() { return new XmlaDataService(); }

        #endregion
    }
}
