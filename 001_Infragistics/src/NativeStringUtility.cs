/*
 * Static string helpers built on the framework: null-tolerant searching and comparison, number
 * parsing and formatting with an explicit or current culture, URL and email validation and
 * parsing, URI component encoding, UTF-8 and Base64 conversion, and StringBuilder access. Many
 * methods pass straight through to one framework call, so they throw on null input wherever that
 * call does. The email pattern is compiled once into a static field, and the URL checks share
 * IsWellFormedUrl, which also turns away file-scheme URLs.
 */
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Globalization;
using System.Net.Mail;
using System.Net;

namespace Infragistics
{
    public class NativeStringUtility
    {
        /// <summary>
        /// Matched case-insensitively; one static instance serves IsValidEmailAddress and, through
        /// it, GetDomainFromAddress.
        /// </summary>
        private static Regex validEmailRegex = new Regex(@"^(?!\.)(""([^""\r\\]|\\[""\r\\])*""|([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\.)\.)*)(?<!\.)@[a-z0-9][\w\.-]*[a-z0-9]\.[a-z][a-z\.]*[a-z]$", RegexOptions.IgnoreCase);

        public static string GenerateUID()
        {
            // The default GUID format is 36 characters: 32 hex digits and four hyphens.
            return Guid.NewGuid().ToString();
        }

        public static string[] Split(string stringToSplit, string byString)
        {
            // Splits on the whole separator string and keeps empty entries: "a,,b" split by ","
            // gives three parts, the middle one empty.
            return stringToSplit.Split(byString, System.StringSplitOptions.None);
        }

        public static bool Contains(string val, string containsThis)
        {
            if (val == null)
            {
                return false;
            }

            // Both sides are lowered with the current culture to make the test case-insensitive; a
            // null val gives false, but a null containsThis throws.
            return val.ToLower().Contains(containsThis.ToLower());
        }

        public static bool StartsWith(string val, string startsWith)
        {
            if (val == null)
            {
                return false;
            }

            // string.StartsWith(string) compares with the current culture, and a null val gives
            // false; EndsWith below behaves the same way.
            return val.StartsWith(startsWith);
        }

        public static bool EndsWith(string val, string endsWith)
        {
            if (val == null)
            {
                return false;
            }

            return val.EndsWith(endsWith);
        }

        public static string Format(string val, CPDictionary replacements)
        {
            string newVal = val;
            // Each key is replaced in turn on the running result, so a later key can match text
            // that an earlier replacement put in; values must be strings or the cast throws.
            foreach (string key in replacements.Keys)
            {
                newVal = Replace(newVal, key, (string)replacements[key]);
            }
            return newVal;
        }

        public static string Substring(string val, int start, int length)
        {
            return val.Substring(start, length);
        }

        public static string SubstringToIndex(string val, int startIndexInclusive, int endIndexExclusive)
        {
            // Turns an end-exclusive index pair into a length: ("hello", 1, 3) gives "el".
            return val.Substring(startIndexInclusive, endIndexExclusive - startIndexInclusive);
        }

        /// <summary>
        /// Returns the text between the first start marker and the next end marker after it, so
        /// ("a[b]c", "[", "]") gives "b"; with no end marker the rest after start comes back, and
        /// when start is absent the whole input is returned unchanged.
        /// </summary>
        public static string Find(string val, string start, string end)
        {
            int startIndex = val.IndexOf(start, 0);
            if (startIndex >= 0)
            {
                startIndex += start.Length;
                int endIndex = val.IndexOf(end, startIndex);
                if (endIndex == -1)
                {
                    return val.Substring(startIndex, val.Length - startIndex);
                }

                if (endIndex == startIndex)
                {
                    return "";
                }

                return val.Substring(startIndex, endIndex - startIndex);
            }

            return val;
        }

        public static string Replace(string original, string oldVal, string newVal)
        {
            return original.Replace(oldVal, newVal);
        }

        public static string RemoveLastPathComponent(string path)
        {
            if (null == path)
                return null;

            // Cuts at the last '/': "a/b/c" gives "a/b", "/a" and "abc" both give an empty string,
            // and null stays null.
            var lastSlashIndex = path.LastIndexOf('/');
            if (lastSlashIndex < 0)
            {
                return "";
            }
            return path.Substring(0, lastSlashIndex);
        }

        public static string ToString(object obj)
        {
            if (obj == null)
            {
                // Null maps to an empty string rather than throwing.
                return "";
            }

            return obj.ToString();
        }

        public static System.IO.Stream ToNativeData(string value)
        {
            // The new MemoryStream is positioned at 0 over the UTF-8 bytes; a null value throws
            // inside GetBytes.
            return new System.IO.MemoryStream(Encoding.UTF8.GetBytes(value));
        }

        public static string ConvertNumberToString(double value)
        {
            // Uses the current culture, so the decimal separator can differ from
            // ConvertNumberToStringWithFormat, which always uses the invariant culture.
            return value.ToString();
        }

        public static string ConvertNumberToStringWithFormat(double value, int decimalPlaces)
        {
            // Builds a format such as "{0:f2}": 3.14159 with 2 places gives "3.14", with a period
            // under every culture.
            return String.Format(CultureInfo.InvariantCulture, "{0:f" + decimalPlaces + "}", value);
        }

        public static string ConvertNumberToStringWithFormatEx(double value, int decimalPlaces, bool showGroupingSeparator)
        {
            // 'n' adds group separators and 'f' omits them, both under the current culture: 1234.5
            // with 1 place gives "1,234.5" or "1234.5" under en-US.
            string type = showGroupingSeparator ? "n" : "f";
            return String.Format("{0:" + type +  decimalPlaces + "}", value);
        }

        public static double ConvertToDouble(string numberVal)
        {
            // Throws on null or unparsable text; the overload with failValue returns a fallback
            // instead.
            return double.Parse(numberVal, CultureInfo.InvariantCulture);
        }

        public static bool IsNullOrWhiteSpace(string colName)
        {
            return String.IsNullOrWhiteSpace(colName);
        }

        public static double ConvertToDouble(string numberVal, double failValue)
        {
            double val;
            // Invariant culture with float syntax and thousands separators: "1,234.5" gives
            // 1234.5, while "abc" or null gives failValue.
            if (!double.TryParse(numberVal, (NumberStyles.Float | NumberStyles.AllowThousands), CultureInfo.InvariantCulture, out val))
            {
                return failValue;
            }

            return val;
        }

        public static int ConvertToInt(string numberVal, int failValue)
        {
            int val;
            // Integer syntax only, so "42" parses but "4.2" and "1,000" give failValue.
            if (!int.TryParse(numberVal, (NumberStyles.Integer), CultureInfo.InvariantCulture, out val))
            {
                return failValue;
            }

            return val;
        }

        public static string Trim(string val)
        {
            return val.Trim();
        }


        public static string CombinePath(string baseUrl, string relativeUrl)
        {
            // baseUrl must be absolute or the Uri constructor throws; the relative part is
            // resolved by URI rules, replacing the last segment of the base path unless that path
            // ends in a slash.
            return (new Uri(new Uri(baseUrl), relativeUrl)).ToString();
        }

        public static bool IsValidEmailAddress(string s)
        {
            // Regex.IsMatch throws on a null input.
            return validEmailRegex.IsMatch(s);
        }

		public static bool RegexMatch(string pattern, string input)
		{
			// A new Regex is built on each call; matching is case-sensitive and finds the pattern
			// anywhere in input unless it is anchored.
			Regex test = new Regex(pattern);
			return test.IsMatch(input);
		}

		public static string RegexReplace(string input, string pattern, string replacement)
		{
			return Regex.Replace(input, pattern, replacement);
		}

		public static int IndexOf(string containingString, string containedString)
		{
			return containingString.IndexOf(containedString);
		}

		public static int IndexOf(string containingString, string containedString, int startIndex)
		{
			return containingString.IndexOf(containedString, startIndex);
		}

		public static int LastIndexOf(string containingString, string containedString)
		{
			return containingString.LastIndexOf(containedString);
		}

		public static string EncodeURIPath(string slashSeparatedString)
		{
			// The rules for what gets percent-encoded come from HierarchicalUriComponents, chosen
			// by the component type passed in; the two methods below differ only in that type.
			return HierarchicalUriComponents.EncodeUriComponent(slashSeparatedString, HierarchicalUriComponents.Type.PATH);
		}

		public static string EncodeURIPathSegment(string pathSegment)
		{
			return HierarchicalUriComponents.EncodeUriComponent(pathSegment, HierarchicalUriComponents.Type.PATH_SEGMENT);
		}

		public static string EncodeURIQueryParam(string queryParamNameOrValue)
		{
			return HierarchicalUriComponents.EncodeUriComponent(queryParamNameOrValue, HierarchicalUriComponents.Type.QUERY_PARAM);
		}

        public static string URLDecodeString(string val)
        {
            // Decodes percent escapes such as "%20" into a space but leaves '+' as it is.
            return Uri.UnescapeDataString(val);
        }
        public static Char CharAt(string s, int i)
        {
            return s[i];
        }

        public static ushort WideCharAt(string s, int i)
        {
            // Returns a single UTF-16 code unit, so a character outside the Basic Multilingual
            // Plane comes back as one surrogate half.
            return s[i];
        }

        public static string GetMultibyteCharForString(string s, int i)
        {
            // Returns the whole text element that starts at i, such as both surrogates of an emoji
            // or a letter with its combining marks.
            return StringInfo.GetNextTextElement(s, i);
        }

        public static string CharToString(Char c)
        {
            return c.ToString();
        }

        public static bool Contains(string s, char c)
        {
            return s.IndexOf(c) >= 0;
        }

        public static string PlatformNewLine()
        {
            return Environment.NewLine;
        }

        public static bool IsNumeric(string value)
        {
            double tmp;
            // NumberStyles.Any allows signs, parentheses, thousands separators, exponents and the
            // invariant currency symbol, so "(1,000)" counts as numeric and ParseNumber turns it
            // into -1000.
            return double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out tmp);
        }

        public static double ParseNumber(string s)
        {
            return double.Parse(s, NumberStyles.Any, CultureInfo.InvariantCulture);
        }

        public static string NativeErrorToString(System.Exception e)
        {
            // Gives only the stack trace, not the message, and that trace is null for an exception
            // that was never thrown.
            return e.StackTrace;
        }


		public static string NativeErrorMessage(System.Exception e)
		{
			return e.Message;
		}

        public static bool IsValidUrl(string url)
        {
            return IsWellFormedUrl(url);
        }

        public static string GetUrlDomain(string url)
        {
            try
            {
                // Any failure in the Uri constructor, including null or relative input, yields
                // null instead of an exception; GetUrlScheme follows the same rule.
                var uri = new System.Uri(url);
                return uri.Host;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string GetUrlScheme(string url)
        {
            try
            {
                var uri = new System.Uri(url);
                return uri.Scheme;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string GetDomainFromAddress(string address)
        {
            // Only text that matches the regex reaches MailAddress, whose host part is returned;
            // anything else yields null.
            if (IsValidEmailAddress(address))
            {
                MailAddress ma = new MailAddress(address);
                return ma.Host;
            }
            return null;
        }

        public static bool IsValidSimpleUrl(string url)
        {
            if (!IsWellFormedUrl(url))
                return false;

            Uri validatedUri;
            // Beyond IsWellFormedUrl, this also requires an absolute URI with an http or https
            // scheme.
            if (!Uri.TryCreate(url, UriKind.Absolute, out validatedUri))
                return false;

            return ((validatedUri.Scheme == Uri.UriSchemeHttp) || (validatedUri.Scheme == Uri.UriSchemeHttps));
        }

        public static bool StrictUrlValidate(string url)
        {
            return IsWellFormedUrl(url);
        }

        private static bool IsWellFormedUrl(string url)
        {
            UriKind urlKind = UriKind.Absolute;
            // Passes when either the strict well-formed check or the lenient TryCreate accepts the
            // text as an absolute URI.
            if (!Uri.IsWellFormedUriString(url, urlKind) && !Uri.TryCreate(url, urlKind, out Uri? u))
                return false;

            // test to see if it's a file scheme - it may pass thru the steps above
            try
            {
                // WebRequest.Create maps the scheme to a request type: a file URL yields a
                // FileWebRequest and is rejected, and a scheme with no registered handler throws
                // and is rejected as well.
                var req = WebRequest.Create(url);
                if (req is FileWebRequest)
                    return false;
            }
            catch
            {
                return false;
            }

            return true;
        }


        public static bool IsValidPhoneNumber(string val)
        {
            return false;
        }

        public static bool IsCultureInvariantNumber(string value)
        {
            double tmp;
            // Float allows no thousands separators or parentheses, so "1,000" fails here even
            // though IsNumeric accepts it.
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out tmp);
        }

        public static double ParseCultureInvariantNumber(string s)
        {
            return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static int Compare(String left, String right)
        {
            // Same null rule as StringPropertySortComparer: null sorts first, and a non-null left
            // against a null right gives 1 from CompareTo.
            if (left == null)
            {
                return right == null ? 0 : -1;
            }

            return left.CompareTo(right);
        }

        public static int CompareOrdinal(String left, String right)
        {
            // Compares character codes with no culture, so "Z" sorts before "a".
            return String.CompareOrdinal(left, right);
        }

        public static bool IsWhiteSpace(char c)
        {
            return Char.IsWhiteSpace(c);
        }


		public static StringBuilder CreateStringBuilder(int initialCapacity)
        {
            return new StringBuilder(initialCapacity);
        }

        public static StringBuilder CreateStringBuilder()
        {
            return new StringBuilder();
        }

        public static StringBuilder Append(StringBuilder sb,
            String s, int startIndex, int count)
        {
            return sb.Append(s, startIndex, count);
        }

        public static String GetStringFromBuilder(StringBuilder sb)
        {
            return sb.ToString();
        }

        public static int GetStringBuilderLength(StringBuilder builder)
        {
            return builder.Length;
        }

        public static String ToLowerInvariant(String s)
        {
            // Null input gives null through the null-conditional operator instead of throwing.
            return s?.ToLowerInvariant();
        }

        public static String ToHex(int s)
        {
			// Uppercase hex with no prefix: 255 gives "FF", and -1 gives "FFFFFFFF" from its
			// two's-complement bits.
			return String.Format(CultureInfo.InvariantCulture, "{0:X}", s);
		}

        public static Byte[] Base64Decode(String s)
        {
            return Convert.FromBase64String(s);
        }

        public static Byte[] UTF8EncodeString(String value)
        {
            return System.Text.Encoding.UTF8.GetBytes(value);
        }

        public static String UTF8DecodeString(System.Array data)
        {
            // data must really be a byte array, because the cast throws InvalidCastException for
            // any other array type.
            return System.Text.Encoding.UTF8.GetString((byte[])data);
        }

		public static long LengthOfBytesUsingUTF8Encoding(String str)
        {
			// Counts encoded bytes, not chars: "é" is one char but two UTF-8 bytes.
			return (long)System.Text.Encoding.UTF8.GetByteCount(str);
        }
    }
}
