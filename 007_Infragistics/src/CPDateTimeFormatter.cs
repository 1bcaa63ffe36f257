using System;
using System.Globalization;
using System.Text;

namespace Infragistics
{
	/// <summary>
	/// Formats and parses dates with one fixed pattern, culture-invariant. Patterns use the .NET
	/// custom format letters; "S" (fraction of a second, as in "ss.SSS") is read as "f". A
	/// pattern that is one of the ISO8601DateParser type constants parses with ISO8601DateParser.
	/// </summary>
	public class CPDateTimeFormatter
	{
		private readonly string _netPattern;

		public CPDateTimeFormatter(string pattern)
		{
			Pattern = pattern;
			_netPattern = ToNetPattern(pattern);
		}

		public string Pattern { get; private set; }

		public string Format(DateTime date)
		{
			return date.ToString(_netPattern, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Returns null when the text does not match the pattern exactly.
		/// </summary>
		public DateTime? TryParse(string text)
		{
			DateTime result;
			if (Pattern == ISO8601DateParser.DATE_TIME_TYPE || Pattern == ISO8601DateParser.DATE_TYPE || Pattern == ISO8601DateParser.TIME_TYPE)
				return (DateTime?)ISO8601DateParser.TryParse(text);
			if (text != null && DateTime.TryParseExact(text, _netPattern, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out result))
				return result;
			return null;
		}

		private static string ToNetPattern(string pattern)
		{
			StringBuilder sb = new StringBuilder(pattern.Length);
			bool quoted = false;
			foreach (char c in pattern)
			{
				if (c == '\'')
					quoted = !quoted;
				sb.Append(!quoted && c == 'S' ? 'f' : c);
			}
			return sb.ToString();
		}
	}
}
