/*
 * Turns an Excel-style number format code into parsed sections and renders numbers, dates, times
 * and text through them. The constructor splits the code into sections and parses each one once
 * into a token list plus flags such as decimal count, thousands scaling and elapsed time. If
 * parsing fails, or there are five or more sections, the formatter is invalid and TryFormatValue
 * returns false. TryFormatValue turns DateTime and TimeSpan values into day serials and writes
 * booleans and error values directly. Other non-numbers go to a text section; numbers get a
 * section from ChooseSection and are rendered by FormatNumber or TryFormatDate.
 * GetCellFunctionFormat reads the same parsed flags.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// What a section of a number format says about itself (for the CELL function).
	/// </summary>
	internal interface IValueFormatterSectionInfo
	{
		/// <summary>
		/// The content of the section's last bracket that is not a currency, an elapsed-time code
		/// or a condition; null when there is none.
		/// </summary>
		string Color { get; }
		/// <summary>
		/// True when a '(' appears as a literal outside quotes and brackets.
		/// </summary>
		bool HasParentheses { get; }
		/// <summary>
		/// True when the section contains any quoted string, even an empty or unterminated one.
		/// </summary>
		bool HasVerbatimString { get; }
	}

	/// <summary>
	/// Formats values with a number format code such as "#,##0.00;[Red](#,##0.00)" or
	/// "d-mmm-yy": up to four sections (positive; negative; zero; text), conditions, colors,
	/// digits, thousands, percents, exponents, fractions, dates, times and literal text.
	/// </summary>
	internal class ValueFormatter
	{
		/// <summary>
		/// Parse starts every section as Number, switches it to Date on any date or AM/PM token,
		/// and to Text when '@' appears with no digit, date or General token.
		/// </summary>
		internal enum SectionType
		{
			General,
			Number,
			Date,
			Text,
		}

		#region Member Variables

		private readonly Workbook _workbook;
		private readonly string _format;
		private readonly CultureInfo _culture;
		/// <summary>
		/// The sections in the order they appear in the code; a valid formatter holds one to four
		/// of them.
		/// </summary>
		private readonly List<Section> _sections = new List<Section>();
		private readonly bool _isValid;

		#endregion // Member Variables

		public ValueFormatter(Workbook workbook, string format, CultureInfo culture)
		{
			_workbook = workbook;
			// A null or empty code behaves as "General".
			_format = string.IsNullOrEmpty(format) ? "General" : format;
			_culture = culture ?? CultureInfo.CurrentCulture;

			// Section parsing throws FormatException for an unclosed '[' or a condition operand
			// that is not a number, and this marks the formatter invalid.
			try
			{
				foreach (string text in SplitSections(_format))
					_sections.Add(new Section(text));
				// SplitSections returns at least one string, so only a count above four fails
				// here, e.g. "0;0;0;@;0".
				_isValid = _sections.Count > 0 && _sections.Count <= 4;
			}
			catch (FormatException)
			{
				_isValid = false;
			}
		}

		public bool IsValid
		{
			get { return _isValid; }
		}

		public IValueFormatterSectionInfo GetSectionInfo(int index)
		{
			// An index past the last section returns null rather than throwing.
			return index < _sections.Count ? _sections[index] : null;
		}

		// The text of the value as the format shows it.
		public string FormatValue(object value, Workbook workbook)
		{
			string result;
			// When the formatter is invalid or a date has no serial, the value's own culture text
			// is shown instead.
			if (!this.TryFormatValue(value, null, out result))
				return value == null ? string.Empty : Convert.ToString(value, _culture);
			return result;
		}

		public bool TryFormatValue(double value, string textValue, out string result)
		{
			return this.TryFormatValue((object)value, textValue, out result);
		}

		public bool TryFormatValue(object value, string textValue, out string result)
		{
			result = null;
			if (!_isValid)
				return false;

			if (value is DateTime)
			{
				// The workbook supplies the date system; a date it cannot express makes formatting
				// fail.
				double? serial = ExcelCalcValue.DateTimeToExcelDate(_workbook, (DateTime)value);
				if (!serial.HasValue)
					return false;
				value = serial.Value;
			}
			else if (value is TimeSpan)
			{
				// A TimeSpan is a number of days, e.g. 36 hours becomes 1.5.
				value = ((TimeSpan)value).TotalDays;
			}

			if (value is bool)
			{
				result = (bool)value ? "TRUE" : "FALSE";
				return true;
			}

			if (value is ErrorValue)
			{
				result = value.ToString();
				return true;
			}

			double number;
			if (!Utilities.IsNumber(value))
			{
				// A supplied textValue takes precedence over the value's ToString.
				string text = textValue ?? (value == null ? string.Empty : value.ToString());
				// Text uses the fourth section when there are four, otherwise the last section if
				// it contains '@'; with neither, the text is shown unchanged, e.g. "abc" under
				// "0;-0".
				Section textSection = _sections.Count >= 4 ? _sections[3] : (_sections.Count > 0 && _sections[_sections.Count - 1].HasTextPlaceholder ? _sections[_sections.Count - 1] : null);
				result = textSection == null ? text : textSection.FormatText(text);
				return true;
			}

			number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
			Section section = this.ChooseSection(number, out bool useAbsolute);
			if (section == null)
			{
				// Every section is text-only, so the number is shown as in General.
				result = FormatGeneral(number, _culture);
				return true;
			}

			// When a negative number falls to a section other than the first, its sign is dropped
			// so that section's own literals, such as parentheses, carry it.
			return section.TryFormatNumber(useAbsolute ? Math.Abs(number) : number, this, out result);
		}

		// The section that applies to the number, none in a format of text sections alone (the number shows as in General);
		// negative numbers lose their sign in a section of their own.
		private Section ChooseSection(double number, out bool useAbsolute)
		{
			useAbsolute = false;
			// Text-only sections are left out, so positions below count only number sections.
			List<Section> numberSections = _sections.FindAll(s => !s.IsTextOnly);
			if (numberSections.Count == 0)
				return null;

			// With conditions, the first section whose condition holds or that has none wins:
			// under "[>=100]0;[<0]0.0;0.00", -5 picks the second section and shows 5.0, while 50
			// picks the third.
			bool hasConditions = numberSections.Exists(s => s.Condition != null);
			if (hasConditions)
			{
				for (int i = 0; i < numberSections.Count; i++)
				{
					Section s = numberSections[i];
					if (s.Condition == null || s.Condition(number))
					{
						useAbsolute = i > 0 && number < 0;
						return s;
					}
				}
				// All sections have conditions and none matched, so the last one is used.
				return numberSections[numberSections.Count - 1];
			}

			// A single number section keeps the sign, so FormatNumber writes the minus itself: -2
			// under "0.0" gives "-2.0".
			if (number > 0 || numberSections.Count == 1)
				return numberSections[0];

			// Negative numbers take the second section without their sign: -3 under "0;(0)" gives
			// "(3)".
			if (number < 0)
			{
				useAbsolute = true;
				return numberSections.Count >= 2 ? numberSections[1] : numberSections[0];
			}

			// Zero takes the third section when there is one, otherwise the first.
			return numberSections.Count >= 3 ? numberSections[2] : numberSections[0];
		}

		// The code of the CELL("format") function for the first section.
		public string GetCellFunctionFormat()
		{
			Section section = _sections.Count > 0 ? _sections[0] : null;
			if (section == null || section.IsGeneral)
				return "G";

			// Under "#,##0.00;[Red](#,##0.00)" the colored second section adds "-", the first
			// section's thousands give ",", and two decimals give ",2-".
			string suffix = (_sections.Count > 1 && _sections[1].HasColor ? "-" : string.Empty) + (section.HasParentheses ? "()" : string.Empty);
			// Categories are tested in this order, so a date section wins over any percent or
			// currency flag.
			if (section.Type == SectionType.Date)
				return "D1" + suffix;
			if (section.IsPercent)
				return "P" + section.DecimalCount + suffix;
			if (section.IsScientific)
				return "S" + section.DecimalCount + suffix;
			if (section.HasCurrency)
				return "C" + section.DecimalCount + suffix;
			if (section.HasThousands)
				return "," + section.DecimalCount + suffix;
			return "F" + section.DecimalCount + suffix;
		}

		// The text of a number in the General format: at most 11 characters of digits.
		internal static string FormatGeneral(double number, CultureInfo culture)
		{
			// Zero is handled first because Log10 below would be negative infinity.
			if (number == 0)
				return "0";

			double absolute = Math.Abs(number);
			string text;
			// Very large or very small magnitudes use scientific notation with up to five
			// decimals.
			if (absolute >= 1e11 || absolute < 1e-9)
			{
				text = number.ToString("0.#####E+00", culture);
			}
			else
			{
				// Decimals fill ten digits in total: 123.456789012345 has 3 integer digits, rounds
				// to 7 decimals and shows "123.456789" once trailing zeros are dropped.
				int integerDigits = absolute >= 1 ? (int)Math.Floor(Math.Log10(absolute)) + 1 : 1;
				int decimals = Math.Max(0, 10 - integerDigits);
				text = Math.Round(number, decimals, MidpointRounding.AwayFromZero).ToString("0." + new string('#', Math.Max(1, decimals)), culture);
			}
			return text;
		}

		/// <summary>
		/// Splits on ';' only outside quotes and brackets; "0\;0;@" gives "0\;0" and "@".
		/// </summary>
		private static List<string> SplitSections(string format)
		{
			List<string> sections = new List<string>();
			StringBuilder current = new StringBuilder();
			bool inQuotes = false, inBrackets = false;
			for (int i = 0; i < format.Length; i++)
			{
				char c = format[i];
				// An escaped character is copied together with its backslash so Section.Parse
				// still treats it as a literal; inside quotes a backslash is ordinary.
				if (c == '\\' && i + 1 < format.Length && !inQuotes)
				{
					current.Append(c).Append(format[++i]);
					continue;
				}
				if (c == '"' && !inBrackets)
					inQuotes = !inQuotes;
				else if (c == '[' && !inQuotes)
					inBrackets = true;
				else if (c == ']' && !inQuotes)
					inBrackets = false;

				if (c == ';' && !inQuotes && !inBrackets)
				{
					sections.Add(current.ToString());
					current.Clear();
					continue;
				}
				current.Append(c);
			}
			// The text after the last ';' is always added, so a trailing ';' gives an empty final
			// section.
			sections.Add(current.ToString());
			return sections;
		}

		#region Section class

		// One section of a format, split into literal text and format tokens.
		private sealed class Section : IValueFormatterSectionInfo
		{
			/// <summary>
			/// Tokens are kept in source order, and rendering writes them in that order.
			/// </summary>
			private readonly List<Token> _tokens = new List<Token>();

			public Section(string text)
			{
				this.Parse(text);
			}

			public string Color { get; private set; }
			public bool HasParentheses { get; private set; }
			public bool HasVerbatimString { get; private set; }
			/// <summary>
			/// Null when the section has no bracketed comparison such as "[&lt;0]".
			/// </summary>
			public Func<double, bool> Condition { get; private set; }
			public SectionType Type { get; private set; }
			public bool IsGeneral { get; private set; }
			public bool IsPercent { get; private set; }
			public bool IsScientific { get; private set; }
			public bool HasThousands { get; private set; }
			public bool HasCurrency { get; private set; }
			public bool HasTextPlaceholder { get; private set; }
			public int DecimalCount { get; private set; }
			/// <summary>
			/// Set by a bracketed elapsed code; lets TryFormatDate continue when the serial has no
			/// calendar date.
			/// </summary>
			private bool HasElapsed { get; set; }
			/// <summary>
			/// The number of commas that end the last digit group; each one divides the number by
			/// 1000.
			/// </summary>
			private int ThousandScaling { get; set; }

			public bool HasColor
			{
				get { return this.Color != null; }
			}

			public bool IsTextOnly
			{
				get { return this.HasTextPlaceholder && this.Type != SectionType.Number && this.Type != SectionType.Date && !this.IsGeneral; }
			}

			private enum TokenKind { Literal, Digits, DecimalPoint, Exponent, Percent, General, Text, Date, Fraction }

			private struct Token
			{
				public TokenKind Kind;
				public string Text;

				public Token(TokenKind kind, string text)
				{
					this.Kind = kind;
					this.Text = text;
				}
			}

			private void Parse(string text)
			{
				this.Type = SectionType.Number;
				int i = 0;
				// Set after an hour token so that a following "m" run is read as minutes, even
				// across literals such as ':'.
				bool afterHour = false;
				while (i < text.Length)
				{
					char c = text[i];
					if (c == '"')
					{
						int end = text.IndexOf('"', i + 1);
						// An unterminated quote takes the rest of the section as literal text.
						if (end < 0)
							end = text.Length;
						this.AddLiteral(text.Substring(i + 1, Math.Max(0, end - i - 1)));
						this.HasVerbatimString = true;
						i = end + 1;
					}
					else if (c == '\\')
					{
						if (i + 1 < text.Length)
							this.AddLiteral(text[i + 1].ToString());
						// A trailing backslash adds nothing.
						i += 2;
					}
					else if (c == '_')
					{
						// '_' reserves one space in place of the character after it, which is
						// skipped.
						this.AddLiteral(" ");
						i += 2;
					}
					else if (c == '*')
					{
						// '*' and the fill character after it produce no output.
						i += 2;
					}
					else if (c == '[')
					{
						int end = text.IndexOf(']', i);
						if (end < 0)
							throw new FormatException();
						this.ParseBracket(text.Substring(i + 1, end - i - 1));
						// Minutes follow elapsed hours as they follow hours ("[h]:mm").
						if (_tokens.Count > 0 && _tokens[_tokens.Count - 1].Kind == TokenKind.Date && _tokens[_tokens.Count - 1].Text.StartsWith("[h"))
							afterHour = true;
						i = end + 1;
					}
					else if (string.Compare(text, i, "General", 0, 7, StringComparison.OrdinalIgnoreCase) == 0)
					{
						_tokens.Add(new Token(TokenKind.General, null));
						this.IsGeneral = true;
						i += 7;
					}
					else if (c == '0' || c == '#' || c == '?' || c == ',')
					{
						int start = i;
						// A run of 0, # ? and ',' forms one token: "#,##0" is a single Digits
						// token, and "0.00" yields Digits, DecimalPoint, Digits.
						while (i < text.Length && (text[i] == '0' || text[i] == '#' || text[i] == '?' || text[i] == ','))
							i++;
						string digits = text.Substring(start, i - start);
						// Placeholders directly followed by '/' become a Fraction token along with
						// the denominator, e.g. "??/16".
						if (i < text.Length && text[i] == '/')
						{
							int fractionStart = i;
							i++;
							while (i < text.Length && (char.IsDigit(text[i]) || text[i] == '?' || text[i] == '#'))
								i++;
							_tokens.Add(new Token(TokenKind.Fraction, digits + text.Substring(fractionStart, i - fractionStart)));
							continue;
						}
						_tokens.Add(new Token(TokenKind.Digits, digits));
					}
					else if (c == '.')
					{
						_tokens.Add(new Token(TokenKind.DecimalPoint, "."));
						i++;
					}
					else if (c == '%')
					{
						_tokens.Add(new Token(TokenKind.Percent, "%"));
						this.IsPercent = true;
						i++;
					}
					else if ((c == 'E' || c == 'e') && i + 1 < text.Length && (text[i + 1] == '+' || text[i + 1] == '-'))
					{
						_tokens.Add(new Token(TokenKind.Exponent, text.Substring(i, 2)));
						this.IsScientific = true;
						i += 2;
					}
					else if (c == '@')
					{
						_tokens.Add(new Token(TokenKind.Text, null));
						this.HasTextPlaceholder = true;
						i++;
					}
					else if ("yYmMdDhHsS".IndexOf(c) >= 0)
					{
						int start = i;
						char lower = char.ToLowerInvariant(c);
						// A run of one letter in any case is one token, lowercased: "MMM" becomes
						// "mmm".
						while (i < text.Length && char.ToLowerInvariant(text[i]) == lower)
							i++;
						string part = text.Substring(start, i - start).ToLowerInvariant();
						// "m" means minutes after an hour or before seconds: "h:mm" and "mm:ss"
						// give "nn", while "mm/dd" stays a month.
						if (lower == 'm' && (afterHour || this.IsFollowedBySeconds(text, i)))
							part = part.Length == 1 ? "n" : "nn";
						// The flag survives only an hour token or a minute token read after one;
						// any other date token clears it.
						afterHour = lower == 'h' || (lower == 'm' && afterHour && part.StartsWith("n"));
						if (lower == 's')
							afterHour = false;
						_tokens.Add(new Token(TokenKind.Date, part));
						this.Type = SectionType.Date;
					}
					else if (string.Compare(text, i, "AM/PM", 0, 5, StringComparison.OrdinalIgnoreCase) == 0)
					{
						_tokens.Add(new Token(TokenKind.Date, "ampm"));
						this.Type = SectionType.Date;
						i += 5;
					}
					else if (string.Compare(text, i, "A/P", 0, 3, StringComparison.OrdinalIgnoreCase) == 0)
					{
						_tokens.Add(new Token(TokenKind.Date, "ap"));
						this.Type = SectionType.Date;
						i += 3;
					}
					else
					{
						// Every other character is literal text; '(' and '$' also set flags.
						if (c == '(')
							this.HasParentheses = true;
						if (c == '$')
							this.HasCurrency = true;
						this.AddLiteral(c.ToString());
						i++;
					}
				}

				// A section that has '@' and nothing to format a number with is a text section.
				if (this.HasTextPlaceholder && !_tokens.Exists(t => t.Kind == TokenKind.Digits || t.Kind == TokenKind.Date || t.Kind == TokenKind.General))
					this.Type = SectionType.Text;

				// In a date a comma is shown as it is ("mmmm d, yyyy").
				if (this.Type == SectionType.Date)
				{
					for (int t = 0; t < _tokens.Count; t++)
					{
						if (_tokens[t].Kind == TokenKind.Digits && _tokens[t].Text.Trim(',').Length == 0)
							_tokens[t] = new Token(TokenKind.Literal, _tokens[t].Text);
					}
				}

				// Commas right after the digits scale by thousands; others group thousands.
				for (int t = 0; t < _tokens.Count; t++)
				{
					// A comma between placeholders turns on grouping: "#,##0" groups thousands.
					if (_tokens[t].Kind != TokenKind.Digits)
						continue;
					string digits = _tokens[t].Text;
					if (digits.Trim(',').Contains(","))
						this.HasThousands = true;
					// Only the last Digits token sets the scaling: "0.0,," divides by a million.
					bool lastDigits = !_tokens.GetRange(t + 1, _tokens.Count - t - 1).Exists(x => x.Kind == TokenKind.Digits);
					if (lastDigits)
					{
						int trailing = digits.Length - digits.TrimEnd(',').Length;
						this.ThousandScaling = trailing;
					}
				}

				int point = _tokens.FindIndex(t => t.Kind == TokenKind.DecimalPoint);
				// Decimals are the placeholders directly after the point, excluding commas: "0.00"
				// gives 2; with no point the count is 0.
				if (point >= 0 && point + 1 < _tokens.Count && _tokens[point + 1].Kind == TokenKind.Digits)
					this.DecimalCount = _tokens[point + 1].Text.Replace(",", string.Empty).Length;
			}

			private bool IsFollowedBySeconds(string text, int index)
			{
				// Skips non-letters so that "mm:ss" finds the 's' and "m/d" finds 'd'.
				while (index < text.Length && !char.IsLetter(text[index]))
					index++;
				return index < text.Length && (text[index] == 's' || text[index] == 'S');
			}

			private void ParseBracket(string content)
			{
				string lower = content.ToLowerInvariant();
				// The text between '$' and the first '-' (or the end) is the currency symbol; an
				// empty symbol adds nothing.
				if (lower.StartsWith("$"))
				{
					int dash = content.IndexOf('-');
					string symbol = dash < 0 ? content.Substring(1) : content.Substring(1, dash - 1);
					if (symbol.Length > 0)
					{
						this.AddLiteral(symbol);
						this.HasCurrency = true;
					}
					return;
				}

				// Only exact h, hh, m, mm, s and ss are elapsed codes; minutes are renamed "n" to
				// match the minute tokens, so "[mm]" becomes "[nn]".
				if (lower == "h" || lower == "hh" || lower == "m" || lower == "mm" || lower == "s" || lower == "ss")
				{
					_tokens.Add(new Token(TokenKind.Date, "[" + lower.Replace('m', 'n') + "]"));
					this.Type = SectionType.Date;
					this.HasElapsed = true;
					return;
				}

				if (content.Length > 0 && (content[0] == '<' || content[0] == '>' || content[0] == '='))
				{
					this.Condition = ParseCondition(content);
					return;
				}

				// Any other bracket is a color; if there are several, the last one is kept.
				this.Color = content;
			}

			private static Func<double, bool> ParseCondition(string content)
			{
				// Two-character operators are checked first: "<=-1.5" gives "<=" and an operand of
				// -1.5.
				string op = content.StartsWith("<=") || content.StartsWith(">=") || content.StartsWith("<>") ? content.Substring(0, 2) : content.Substring(0, 1);
				// A non-numeric operand throws FormatException, which makes the formatter invalid.
				double operand = double.Parse(content.Substring(op.Length), CultureInfo.InvariantCulture);
				switch (op)
				{
					case "<": return v => v < operand;
					case ">": return v => v > operand;
					case "<=": return v => v <= operand;
					case ">=": return v => v >= operand;
					case "<>": return v => v != operand;
					default: return v => v == operand;
				}
			}

			private void AddLiteral(string text)
			{
				_tokens.Add(new Token(TokenKind.Literal, text));
			}

			/// <summary>
			/// Only '@' and literals are written; digit and date tokens are ignored: "\"Name: \"@"
			/// with "abc" gives "Name: abc".
			/// </summary>
			public string FormatText(string value)
			{
				StringBuilder sb = new StringBuilder();
				foreach (Token token in _tokens)
				{
					if (token.Kind == TokenKind.Text)
						sb.Append(value);
					else if (token.Kind == TokenKind.Literal)
						sb.Append(token.Text);
				}
				return sb.ToString();
			}

			public bool TryFormatNumber(double number, ValueFormatter owner, out string result)
			{
				// A section that is just "General" uses FormatGeneral; "General" among literals
				// goes through FormatNumber.
				if (this.IsGeneral && _tokens.Count == 1)
				{
					result = FormatGeneral(number, owner._culture);
					return true;
				}

				if (this.Type == SectionType.Date)
					return this.TryFormatDate(number, owner, out result);

				result = this.FormatNumber(number, owner._culture);
				return true;
			}

			private string FormatNumber(double number, CultureInfo culture)
			{
				// Percent scaling happens before thousands scaling.
				if (this.IsPercent)
					number *= 100;
				for (int i = 0; i < this.ThousandScaling; i++)
					number /= 1000;

				int point = _tokens.FindIndex(t => t.Kind == TokenKind.DecimalPoint);
				int exponentIndex = _tokens.FindIndex(t => t.Kind == TokenKind.Exponent);
				int fractionIndex = _tokens.FindIndex(t => t.Kind == TokenKind.Fraction);
				NumberFormatInfo info = culture.NumberFormat;

				string integerDigits = string.Empty, decimalDigits = string.Empty;
				int exponent = 0;

				if (exponentIndex >= 0)
				{
					// The mantissa's integer placeholders are the Digits tokens before the point,
					// or before the exponent when there is no point.
					string mantissaPattern = string.Concat(_tokens.GetRange(0, exponentIndex).FindAll(t => t.Kind == TokenKind.Digits && _tokens.IndexOf(t) < (point < 0 ? exponentIndex : point)).ConvertAll(t => t.Text.Replace(",", string.Empty)));
					int integerPlaces = Math.Max(1, mantissaPattern.Length);
					if (number != 0)
					{
						exponent = (int)Math.Floor(Math.Log10(Math.Abs(number)));
						// The exponent snaps down to a multiple of the integer places: 12345 under
						// "##0.0E+0" gives exponent 3 and mantissa 12.345, shown as "12.3E+3".
						exponent -= (exponent % integerPlaces + integerPlaces) % integerPlaces;
						number /= Math.Pow(10, exponent);
					}
				}

				// With a fraction the integer part is cut, not rounded: the fraction shows the rest.
				// Rounded as the 15 digits Excel shows (decimal): 1.005 gives 1.01, not the 1.00 of the
				// 1.00499999... that is stored.
				double rounded = fractionIndex >= 0 ? Math.Abs(number)
					: Math.Abs(number) < 1e15 && this.DecimalCount <= 15 ? (double)Math.Round((decimal)Math.Abs(number), this.DecimalCount, MidpointRounding.AwayFromZero)
					: Math.Round(Math.Abs(number), this.DecimalCount, MidpointRounding.AwayFromZero);
				// For example, 2.75 under "0.0" rounds to 2.8, giving integer part 2.
				double integerPart = Math.Floor(rounded);
				double fractionPart = rounded - integerPart;

				// A zero integer part is empty, so "#.00" shows 0.5 as ".50" while "0.00" pads it
				// back to "0.50".
				string integerText = integerPart == 0 ? string.Empty : integerPart.ToString("0", CultureInfo.InvariantCulture);
				// The rounded value's digits after the point: 3.14159 with two decimals gives
				// "14".
				string decimalText = this.DecimalCount > 0 ? rounded.ToString("F" + this.DecimalCount, CultureInfo.InvariantCulture).Split('.')[1] : string.Empty;

				StringBuilder sb = new StringBuilder();
				// The minus comes first, before any literal, and only if the value does not round
				// to zero: -0.004 under "0.00" gives "0.00".
				if (number < 0 && Math.Round(number, this.DecimalCount) != 0)
					sb.Append(info.NegativeSign);

				// Only the first integer Digits token writes the whole integer part; later ones
				// before the point add nothing.
				bool integerWritten = false;
				bool afterPoint = false;
				int decimalPosition = 0;
				for (int t = 0; t < _tokens.Count; t++)
				{
					Token token = _tokens[t];
					switch (token.Kind)
					{
						case TokenKind.Literal:
							sb.Append(token.Text);
							break;
						case TokenKind.General:
							sb.Append(FormatGeneral(number, culture));
							break;
						case TokenKind.DecimalPoint:
							// Digits tokens after this point are read as decimals.
							afterPoint = true;
							if (decimalText.Length > 0 || this.DecimalCount > 0 || !this.IsFollowedOnlyByOptionalDigits(t))
								sb.Append(info.NumberDecimalSeparator);
							else
								sb.Append(info.NumberDecimalSeparator);
							break;
						case TokenKind.Digits:
							{
								string pattern = token.Text.Replace(",", string.Empty);
								if (!afterPoint && !integerWritten && exponentIndex < 0 || (!afterPoint && exponentIndex >= 0 && t < exponentIndex && !integerWritten))
								{
									integerWritten = true;
									sb.Append(FormatIntegerPart(integerText, pattern, this.HasThousands && token.Text.Trim(',').Contains(","), info));
								}
								else if (afterPoint && (exponentIndex < 0 || t < exponentIndex))
								{
									// Decimal digits are taken from decimalText left to right
									// across tokens; '0' always writes a digit, while '#' and '?'
									// write only while nonzero digits remain, and '?' writes a
									// space otherwise: 1.5 under "0.0#" gives "1.5".
									for (int d = 0; d < pattern.Length; d++, decimalPosition++)
									{
										char digit = decimalPosition < decimalText.Length ? decimalText[decimalPosition] : '0';
										bool trailingZero = decimalText.Substring(Math.Min(decimalPosition, decimalText.Length)).TrimEnd('0').Length == 0;
										if (pattern[d] == '0' || !trailingZero)
											sb.Append(digit);
										else if (pattern[d] == '?')
											sb.Append(' ');
									}
								}
								else if (exponentIndex >= 0 && t > exponentIndex)
								{
									// The exponent is zero-padded to the placeholder count: 3
									// under "E+00" gives "03".
									string expText = Math.Abs(exponent).ToString(new string('0', pattern.Length), CultureInfo.InvariantCulture);
									sb.Append(expText);
								}
								break;
							}
						case TokenKind.Exponent:
							// 'E' is uppercase; a negative exponent shows '-', and a positive one
							// shows '+' only when the code had "E+".
							sb.Append('E');
							if (exponent < 0)
								sb.Append('-');
							else if (token.Text[1] == '+')
								sb.Append('+');
							break;
						case TokenKind.Percent:
							sb.Append('%');
							break;
						case TokenKind.Fraction:
							// The fraction gets the unsigned number and knows whether a Digits
							// token already wrote the integer part.
							sb.Append(FormatFraction(Math.Abs(number), token.Text, integerWritten));
							break;
						case TokenKind.Text:
							break;
					}
				}

				return sb.ToString();
			}

			private bool IsFollowedOnlyByOptionalDigits(int tokenIndex)
			{
				return tokenIndex + 1 >= _tokens.Count || _tokens[tokenIndex + 1].Kind != TokenKind.Digits;
			}

			private static string FormatIntegerPart(string integerText, string pattern, bool group, NumberFormatInfo info)
			{
				int required = pattern.Length - pattern.TrimStart('#', '?').Length;
				// The zeros in the pattern set the minimum width: "" under "000" becomes "000".
				required = pattern.Replace("#", string.Empty).Replace("?", string.Empty).Length;
				string digits = integerText.PadLeft(Math.Max(required, integerText.Length), '0');

				// Groups of three from the right use the culture's separator: 1234567 gives
				// "1,234,567" under en-US.
				if (group && digits.Length > 3)
				{
					StringBuilder grouped = new StringBuilder();
					int count = 0;
					for (int i = digits.Length - 1; i >= 0; i--)
					{
						grouped.Insert(0, digits[i]);
						if (++count % 3 == 0 && i > 0)
							grouped.Insert(0, info.NumberGroupSeparator);
					}
					digits = grouped.ToString();
				}

				// Leading '?' placeholders become spaces only when the integer part is empty:
				// "??0" with 0 gives "  0".
				int spaces = pattern.Length - pattern.TrimStart('?').Length - Math.Max(0, integerText.Length - required);
				if (spaces > 0 && integerText.Length == 0)
					digits = new string(' ', spaces) + digits;

				return digits;
			}

			// A fraction such as "1/4" (or "1 1/4" when there is no integer part before).
			private static string FormatFraction(double number, string pattern, bool integerWritten)
			{
				// parts[0] holds the placeholders before '/', which set the numerator's width.
				string[] parts = pattern.Split('/');
				string wholePattern = parts[0];
				string denominatorPattern = parts[1];
				// If the integer was already written, only the fractional part remains: 1.25 gives
				// "1 1/4" under "# ?/?" and also under "?/?".
				double whole = integerWritten ? 0 : Math.Floor(number);
				double fraction = integerWritten ? number - Math.Floor(number) : number - whole;

				int numerator, denominator;
				int fixedDenominator;
				if (int.TryParse(denominatorPattern, NumberStyles.None, CultureInfo.InvariantCulture, out fixedDenominator) && fixedDenominator > 0)
				{
					denominator = fixedDenominator;
					// A fixed denominator rounds the numerator: 0.3 under "?/16" gives "5/16".
					numerator = (int)Math.Round(fraction * denominator, MidpointRounding.AwayFromZero);
				}
				else
				{
					// The denominator is searched up to the largest number with as many digits as
					// placeholders ("?/??" allows 99); near-ties keep the smaller denominator, so
					// 0.333 under "?/?" gives 1/3.
					int maxDenominator = (int)Math.Pow(10, denominatorPattern.Length) - 1;
					numerator = 0;
					denominator = 1;
					double bestError = double.MaxValue;
					for (int d = 1; d <= maxDenominator; d++)
					{
						int n = (int)Math.Round(fraction * d);
						double error = Math.Abs(fraction - (double)n / d);
						if (error < bestError - 1e-12)
						{
							bestError = error;
							numerator = n;
							denominator = d;
						}
					}
				}

				// A fraction that rounds up to a whole unit carries: 0.97 under "?/4" becomes 1
				// with no fraction.
				if (numerator == denominator)
				{
					whole += 1;
					numerator = 0;
				}

				// A '?' pads with a space where it has no digit; with no fraction, all of it is spaces.
				string wholeText = whole > 0 || numerator == 0 ? whole.ToString(CultureInfo.InvariantCulture) : string.Empty;
				if (numerator == 0)
					return (integerWritten && number >= 1 ? string.Empty : wholeText) + new string(' ', pattern.Contains("?") ? pattern.Length : 0);

				// Numerator and denominator are padded to the counts of '?' on their sides: 1/4
				// under "??/??" gives " 1/4 ".
				string fractionText = numerator.ToString(CultureInfo.InvariantCulture).PadLeft(wholePattern.Split('?').Length - 1) + "/" + denominator.ToString(CultureInfo.InvariantCulture).PadRight(denominatorPattern.Split('?').Length - 1);
				return wholeText.Length > 0 ? wholeText + " " + fractionText : fractionText;
			}

			private bool TryFormatDate(double serial, ValueFormatter owner, out string result)
			{
				result = null;
				DateTime? converted = ExcelCalcValue.ExcelDateToDateTime(owner._workbook, serial);
				// Serials with no calendar date are still formatted when elapsed codes are
				// present, using DateTime.MinValue for any date parts.
				if (!converted.HasValue && !this.HasElapsed)
					return false;

				DateTime date = converted ?? DateTime.MinValue;
				// The fractional seconds follow the "." that digit placeholders follow; any other "." is a literal.
				int fractionalDigits = 0;
				// Digits in a date section count as fractional seconds only when a '.' comes right
				// before the first of them: "ss.00" gives 2.
				int point = _tokens.FindIndex(t => t.Kind == TokenKind.Digits) - 1;
				if (point >= 0 && _tokens[point].Kind == TokenKind.DecimalPoint)
					fractionalDigits = _tokens[point + 1].Text.Length;

				// Round to the shown precision of the seconds.
				double totalSeconds = serial * 86400;
				double roundedSeconds = Math.Round(totalSeconds, fractionalDigits, MidpointRounding.AwayFromZero);
				if (converted.HasValue)
					date = date.Date.AddSeconds(Math.Round((serial - Math.Floor(serial)) * 86400, fractionalDigits, MidpointRounding.AwayFromZero));

				bool hasAmPm = _tokens.Exists(t => t.Kind == TokenKind.Date && (t.Text == "ampm" || t.Text == "ap"));
				DateTimeFormatInfo info = owner._culture.DateTimeFormat;
				StringBuilder sb = new StringBuilder();
				for (int t = 0; t < _tokens.Count; t++)
				{
					Token token = _tokens[t];
					if (token.Kind == TokenKind.Literal)
					{
						sb.Append(token.Text);
						continue;
					}
					if (token.Kind == TokenKind.DecimalPoint)
					{
						if (fractionalDigits > 0 && t == point)
						{
							sb.Append(owner._culture.NumberFormat.NumberDecimalSeparator);
							double fractionSeconds = roundedSeconds - Math.Floor(roundedSeconds);
							sb.Append(Math.Round(fractionSeconds * Math.Pow(10, fractionalDigits)).ToString(new string('0', fractionalDigits), CultureInfo.InvariantCulture));
							// The Digits token after the point has just been written as fractional
							// seconds, so it is skipped.
							t++;
						}
						else
							sb.Append(token.Text);
						continue;
					}
					if (token.Kind != TokenKind.Date)
						continue;

					switch (token.Text)
					{
						case "y":
						// "y" and "yy" both give a two-digit year; "yyy" and "yyyy" give four
						// digits.
						case "yy": sb.Append(date.ToString("yy", CultureInfo.InvariantCulture)); break;
						case "yyy":
						case "yyyy": sb.Append(date.Year.ToString("0000", CultureInfo.InvariantCulture)); break;
						case "m": sb.Append(date.Month); break;
						case "mm": sb.Append(date.Month.ToString("00", CultureInfo.InvariantCulture)); break;
						case "mmm": sb.Append(info.GetAbbreviatedMonthName(date.Month)); break;
						case "mmmmm": sb.Append(info.GetMonthName(date.Month).Substring(0, 1)); break;
						case "d": sb.Append(date.Day); break;
						case "dd": sb.Append(date.Day.ToString("00", CultureInfo.InvariantCulture)); break;
						case "ddd": sb.Append(info.GetAbbreviatedDayName(date.DayOfWeek)); break;
						case "h":
						case "hh":
							{
								int hour = date.Hour;
								if (hasAmPm)
									hour = hour % 12 == 0 ? 12 : hour % 12;
								sb.Append(token.Text == "hh" ? hour.ToString("00", CultureInfo.InvariantCulture) : hour.ToString(CultureInfo.InvariantCulture));
								break;
							}
						case "n": sb.Append(date.Minute); break;
						case "nn": sb.Append(date.Minute.ToString("00", CultureInfo.InvariantCulture)); break;
						case "s": sb.Append(date.Second); break;
						case "ss": sb.Append(date.Second.ToString("00", CultureInfo.InvariantCulture)); break;
						case "[h]":
						// Elapsed values are totals, not remainders: 1.5 days gives 36 under "[h]"
						// and 2160 under "[mm]".
						case "[hh]": sb.Append(Math.Floor(roundedSeconds / 3600).ToString(token.Text == "[hh]" ? "00" : "0", CultureInfo.InvariantCulture)); break;
						case "[n]":
						case "[nn]": sb.Append(Math.Floor(roundedSeconds / 60).ToString(token.Text == "[nn]" ? "00" : "0", CultureInfo.InvariantCulture)); break;
						case "[s]":
						case "[ss]": sb.Append(Math.Floor(roundedSeconds).ToString(token.Text == "[ss]" ? "00" : "0", CultureInfo.InvariantCulture)); break;
						// The AM and PM text is fixed and does not come from the culture's
						// designators.
						case "ampm": sb.Append(date.Hour < 12 ? "AM" : "PM"); break;
						case "ap": sb.Append(date.Hour < 12 ? "A" : "P"); break;
						default:
							// Longer runs fall here: "mmmm" or longer gives the full month name,
							// and "dddd" or longer gives the full day name.
							if (token.Text.StartsWith("mmmm"))
								sb.Append(info.GetMonthName(date.Month));
							else if (token.Text.StartsWith("dddd"))
								sb.Append(info.GetDayName(date.DayOfWeek));
							else if (token.Text.StartsWith("h"))
								sb.Append(date.Hour.ToString("00", CultureInfo.InvariantCulture));
							else if (token.Text.StartsWith("s"))
								sb.Append(date.Second.ToString("00", CultureInfo.InvariantCulture));
							break;
					}
				}

				result = sb.ToString();
				return true;
			}
		}

		#endregion // Section class
	}
}
