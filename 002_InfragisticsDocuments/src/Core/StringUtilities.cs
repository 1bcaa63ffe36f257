/*
 * Gathers string helpers: comparers and comparison modes exposed as properties, thin wrappers over
 * culture-aware compare and case mapping, and a flag set once in the static constructor from how
 * the current culture's substring search treats an embedded null character.
 */
using System;


using System.Globalization;

namespace Infragistics.Documents.Core
{
	internal static class StringUtilities
	{
		internal static readonly bool IsNls;

		/// <summary>
		/// String Utilities Constructor.
		/// </summary>
		static StringUtilities()
		{
			// fast hack for IsNsl
			const string test = "Hel" +
                "\0"+
 "lo";

			// The IndexOf search is culture-sensitive. If it treats the null as ignorable, it
			// matches at index 0 and IsNls is false. A literal match at index 3 makes it true.
			IsNls =
                !!(test.IndexOf("\0") > 0);
		}

		public static StringComparison StringComparisonInvariantCultureIgnoreCase { get { return StringComparison.InvariantCultureIgnoreCase; } }
		public static StringComparer StringComparerInvariantCultureIgnoreCase { get { return StringComparer.InvariantCultureIgnoreCase; } }
		public static StringComparison StringComparisonInvariantCulture { get { return StringComparison.InvariantCulture; } }
		public static StringComparer StringComparerInvariantCulture { get { return StringComparer.InvariantCulture; } }
		public static StringComparer StringComparerOrdinal { get { return StringComparer.Ordinal; } }
		public static StringComparer StringComparerOrdinalIgnoreCase { get { return StringComparer.OrdinalIgnoreCase; } }
		public static int StringCompare(string s1, string s2, CultureInfo cultureInfo, CompareOptions compareOptions) { return String.Compare(s1, s2, cultureInfo, compareOptions); }

		// wrapper methods to avoid the FxCop warning CA1310 when using char ToUpper or ToLower
		public static char ToLower(char ch, CultureInfo cultureInfo) { return Char.ToLower(ch, cultureInfo); }
		public static char ToUpper(char ch, CultureInfo cultureInfo) { return char.ToUpper(ch, cultureInfo); }
	}
}
