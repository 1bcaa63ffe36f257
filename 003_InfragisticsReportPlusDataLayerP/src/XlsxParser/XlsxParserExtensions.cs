/*
 * Lets the xlsx parser code call the native string and date helpers in method form. Each extension
 * passes its receiver as the first argument of the matching NativeStringUtility or
 * NativeDateUtility method and returns that result unchanged. Fallback arguments such as failValue
 * therefore behave exactly as the helpers define them.
 */
using System;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser
{
    /// <summary>
    /// Extension forms of the core string, char and date helpers, as the xlsx parser files call
    /// them (reference.CharAt(0), value.ConvertToInt(-1), date.AddToUTCDate(...)).
    /// </summary>
    internal static class XlsxParserExtensions
    {
        public static char CharAt(this string s, int i) { return NativeStringUtility.CharAt(s, i); }
        public static string CharToString(this char c) { return NativeStringUtility.CharToString(c); }
        public static int ConvertToInt(this string value, int failValue) { return NativeStringUtility.ConvertToInt(value, failValue); }
        public static double ConvertToDouble(this string value, double failValue) { return NativeStringUtility.ConvertToDouble(value, failValue); }
        public static string RegexReplace(this string input, string pattern, string replacement) { return NativeStringUtility.RegexReplace(input, pattern, replacement); }
        public static DateTime AddToUTCDate(this DateTime date, int years, int months, int days, int hours, int minutes, int seconds) { return NativeDateUtility.AddToUTCDate(date, years, months, days, hours, minutes, seconds); }
    }
}
