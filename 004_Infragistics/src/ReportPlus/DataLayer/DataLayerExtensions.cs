/*
 * Wraps static helpers from JsonUtility, NativeDataLayerUtility, NativeStringUtility,
 * NativeDateUtility, CPStringUtility, EngineUtility and DashboardModelUtils as extension methods,
 * so callers write json.LoadInt(name) instead of JsonUtility.LoadInt(json, name). The members that
 * forward pass their arguments unchanged. Only IsDateBasedDataType, IsDateOrDateTime,
 * UnwrapDouble, IsNullDateTime and GetActiveFields hold logic of their own. Save methods extend
 * the mutable Dictionary and Load methods extend IReadOnlyDictionary, which Dictionary also
 * implements, so a dictionary built for writing can be read back with the same calls.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Extension forms of the JSON, string and conversion helpers, as the model and provider
    /// files call them (json.LoadString(...), dic.SaveObject(...), url.SubstringToIndex(...)).
    /// </summary>
    public static class DataLayerExtensions
    {
        /// <summary>
        /// How each Save helper treats null or default values is decided in JsonUtility, not here.
        /// </summary>
        public static void SaveObject(this Dictionary<string, object> json, string name, object value) { JsonUtility.SaveObject(json, name, value); }
        public static void SaveJsonObject(this Dictionary<string, object> json, string name, object value) { JsonUtility.SaveJsonObject(json, name, value); }
        public static void SaveStringList(this Dictionary<string, object> json, string name, List<string> value) { JsonUtility.SaveStringList(json, name, value); }
        public static void SaveInt(this Dictionary<string, object> json, string name, int value) { JsonUtility.SaveInt(json, name, value); }
        public static void SaveDouble(this Dictionary<string, object> json, string name, double value) { JsonUtility.SaveDouble(json, name, value); }
        public static void SaveBool(this Dictionary<string, object> json, string name, bool value) { JsonUtility.SaveBool(json, name, value); }
        /// <summary>
        /// The Optional forms take nullable values, so an absent value can be passed on as distinct
        /// from zero or false.
        /// </summary>
        public static void SaveOptionalBool(this Dictionary<string, object> json, string name, bool? value) { JsonUtility.SaveOptionalBool(json, name, value); }
        public static void SaveOptionalInt(this Dictionary<string, object> json, string name, int? value) { JsonUtility.SaveOptionalInt(json, name, value); }
        public static void SaveOptionalDouble(this Dictionary<string, object> json, string name, double? value) { JsonUtility.SaveOptionalDouble(json, name, value); }
        public static void SaveContainer(this Dictionary<string, object> json, string name, object value) { JsonUtility.SaveContainer(json, name, value); }

        /// <summary>
        /// Load overloads without a default leave the missing-key result to JsonUtility. Those with
        /// a default pass it through, as CreateWidgetRequest does with 1440 for Expiration.
        /// </summary>
        public static string LoadString(this IReadOnlyDictionary<string, object> json, string name) { return JsonUtility.LoadString(json, name); }
        public static string LoadString(this IReadOnlyDictionary<string, object> json, string name, string defaultValue) { return JsonUtility.LoadString(json, name, defaultValue); }
        public static int LoadInt(this IReadOnlyDictionary<string, object> json, string name) { return JsonUtility.LoadInt(json, name); }
        public static int LoadInt(this IReadOnlyDictionary<string, object> json, string name, int defaultValue) { return JsonUtility.LoadInt(json, name, defaultValue); }
        public static double LoadDouble(this IReadOnlyDictionary<string, object> json, string name, double defaultValue) { return JsonUtility.LoadDouble(json, name, defaultValue); }
        public static bool LoadBool(this IReadOnlyDictionary<string, object> json, string name) { return JsonUtility.LoadBool(json, name); }
        public static bool LoadBool(this IReadOnlyDictionary<string, object> json, string name, bool defaultValue) { return JsonUtility.LoadBool(json, name, defaultValue); }
        public static int? LoadOptionalInt(this IReadOnlyDictionary<string, object> json, string name) { return JsonUtility.LoadOptionalInt(json, name); }
        public static double? LoadOptionalDouble(this IReadOnlyDictionary<string, object> json, string name) { return JsonUtility.LoadOptionalDouble(json, name); }
        public static bool? LoadOptionalBool(this IReadOnlyDictionary<string, object> json, string name) { return JsonUtility.LoadOptionalBool(json, name); }
        public static List<string> LoadStringList(this IReadOnlyDictionary<string, object> json, string name) { return JsonUtility.LoadStringList(json, name); }
        public static CPList GetJsonList(this IReadOnlyDictionary<string, object> json, string name) { return NativeDataLayerUtility.GetJsonList(json, name); }

        /// <summary>
        /// Extends object, so it is offered on every value. CreateWidgetRequest's JSON constructor
        /// calls the same helper directly on raw dictionary entries.
        /// </summary>
        public static Dictionary<string, object> GetJsonObject(this object value) { return NativeDataLayerUtility.GetJsonObject(value); }
        public static double ToDouble(this object value) { return NativeDataLayerUtility.ToDouble(value); }
        /// <summary>
        /// Extends List&lt;object&gt; only, so a List&lt;int&gt; or a list of any other element
        /// type does not pick it up.
        /// </summary>
        public static int[] ToIntArray(this List<object> list) { return EngineUtility.ToIntArray(list); }

        public static string GetClassTypeName(this object o) { return JsonUtility.GetClassTypeName(o); }
        /// <summary>
        /// Date, DateTime and Time all count as date based here. IsDateOrDateTime below leaves Time
        /// out, so for a Time type this returns true and that one returns false.
        /// </summary>
        public static bool IsDateBasedDataType(this DashboardDataType type) { return type == DashboardDataType.Date || type == DashboardDataType.DateTime || type == DashboardDataType.Time; }
        public static bool IsDateOrDateTime(this DashboardDataType type) { return type == DashboardDataType.Date || type == DashboardDataType.DateTime; }
        public static string FormatDecimal(this double value, int minDecimals, int maxDecimals) { return NativeDataLayerUtility.FormatDecimal(value, minDecimals, maxDecimals); }
        /// <summary>
        /// Null becomes defaultValue and any other value is kept. For example, a null value with
        /// default 0 gives 0, while 2.5 stays 2.5.
        /// </summary>
        public static double UnwrapDouble(this double? value, double defaultValue) { return value ?? defaultValue; }
        /// <summary>
        /// Tests only for the absent value. DateTime.MinValue or any other sentinel date counts as
        /// not null.
        /// </summary>
        public static bool IsNullDateTime(this DateTime? value) { return value == null; }
        public static long ToUnixTimeMillis(this DateTime value) { return NativeDateUtility.ToUnixTimeMillis(value); }
        /// <summary>
        /// Returns TransposedFields when the spec is transposed and Fields otherwise, so callers
        /// need not branch on IsTransposed. No copy of the chosen list is made here.
        /// </summary>
        public static List<Field> GetActiveFields(this TabularDataSpec spec) { return spec.IsTransposed ? spec.TransposedFields : spec.Fields; }
        /// <summary>
        /// Lets the list chosen by GetActiveFields be searched by name in one chain:
        /// spec.GetActiveFields().GetField(name).
        /// </summary>
        public static Field GetField(this List<Field> fields, string fieldName) { return DashboardModelUtils.GetField(fields, fieldName); }

        public static string SubstringToIndex(this string value, int startIndexInclusive, int endIndexExclusive) { return NativeStringUtility.SubstringToIndex(value, startIndexInclusive, endIndexExclusive); }
        public static string GetFileExtension(this string fileName) { return NativeDataLayerUtility.GetFileExtension(fileName); }
        public static bool IsNumeric(this string value) { return NativeStringUtility.IsNumeric(value); }
        public static double ParseNumber(this string value) { return NativeStringUtility.ParseNumber(value); }
        /// <summary>
        /// Extension calls compile to static calls, so this can be invoked on a null string
        /// reference without a NullReferenceException here. Whether null counts as blank is
        /// CPStringUtility's rule.
        /// </summary>
        public static bool IsBlank(this string value) { return CPStringUtility.IsBlank(value); }
        public static string GetUrlDomain(this string url) { return NativeStringUtility.GetUrlDomain(url); }
    }
}
