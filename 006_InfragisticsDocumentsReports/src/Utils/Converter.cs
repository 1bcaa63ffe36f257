/*
 * Static helpers that convert between length units, parse and print integers in several bases,
 * spell numbers as letters or Roman numerals, and turn points, matrices and paths into text.
 * Floats are formatted and parsed with the invariant number format held in _nfi, so '.' is the
 * decimal separator whatever the machine's locale. The float ToString overload with a precision
 * feeds the matrix and path serializers, and ToPoints delegates to the unit conversions defined
 * here.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Infragistics.Documents.Reports.Utils
{
	public static class Converter
	{
	#region Private members:

		private static NumberFormatInfo _nfi = CultureInfo.InvariantCulture.NumberFormat;
		private static DateTimeFormatInfo _dtfi = CultureInfo.InvariantCulture.DateTimeFormat;

	#endregion // Private members.

	#region Static accessors:

		public static DateTimeFormatInfo DateTimeFormatInfo
		{
			get
			{
				return _dtfi;
			}
		}

		public static NumberFormatInfo NumberFormatInfo
		{
			get
			{
				return _nfi;
			}
		}

	#endregion

	#region Static methods:

		/// <summary>
		/// Points are 1/72 inch and an inch is 25.4 mm, so 25.4 mm gives 72 points; the pixel
		/// helpers below take 96 pixels per inch, so 96 px gives 72 points.
		/// </summary>
		public static float MillimetersToPoints(float mm)
		{
			return (mm / 25.4f * 72);
		}

		public static float PixelsToPoints(float pixels)
		{
			return (pixels / 96.0f * 72);
		}

		public static float PointsToMillimeters(float points)
		{
			return (points / 72 * 25.4f);
		}

		public static float PointsToPixels(float points)
		{
			return (points / 72 * 96.0f);
		}

		public static float PointsToTwips(float points)
		{
			return (points * 20);
		}

		/// <summary>
		/// Splits on every comma and trims each piece, keeping empty pieces between commas and
		/// dropping a trailing empty piece. Example: "a, b,,c," gives ["a", "b", "", "c"]. Null
		/// input gives null and an empty string gives an empty array.
		/// </summary>
		public static string[] Split(string data)
		{
			if (data == null)
				return null;

			List<string>	items = new List<string>();
			CharBuffer buf = new CharBuffer();

			// Parse comma-separated content
			foreach (char ch in data)
			{
				if (ch == ',')
				{
					items.Add(buf.ToString().Trim());
					buf.Clear();
				}
				else
				{
					buf.Add(ch);
				}
			}

			// Store last item
			if (buf.Count > 0)
			{
				items.Add(buf.ToString().Trim());
			}

			return items.ToArray();
		}

		/// <summary>
		/// Emits binary digits from least significant upward into the tail of a 32-slot buffer,
		/// then returns the filled part. The value is reinterpreted as unsigned, so a negative
		/// value prints all 32 bits: 5 gives "101" and -1 gives 32 ones.
		/// </summary>
		public static string ToBin(int value)
		{
			if (value == 0)
				return "0";

			int count = 32;
			char[] data = new char[count];
			int position = count - 1;
			uint code = (uint)value;
			int mask = 1;
			while (code != 0)
			{
				int digit = (int)(code & mask);
				data[position] = Defs.HexDigits[digit];
				position--;
				code = code >> 1;
			}

			position++;
			return new string(data, position, count - position);
		}

		/// <summary>
		/// Converts one digit character to its value. Radix 8 and 10 subtract '0' without a range
		/// check, hex accepts either letter case, and a non-hex character or any other radix yields
		/// 0.
		/// </summary>
		public static int ToDigit(char ch, int radix)
		{
			int result = 0;
			switch (radix)
			{
				case 8:
					result = ch - '0';
					break;

				case 10:
					result = (int)(ch) - '0';
					break;

				case 16:
					if (ch >= '0' && ch <= '9')
						result = (int)(ch) - '0';

					else if (ch >= 'a' && ch <= 'f')
						result = (int)(ch) - 'a' + 10;

					else if (ch >= 'A' && ch <= 'F')
						result = (int)(ch) - 'A' + 10;

					break;
			}

			return result;
		}

		public static string ToHex(byte b)
		{
			char[] digits = new char[2];
			digits[0] = Defs.HexDigits[b >> 4];		// upper 4 bits
			digits[1] = Defs.HexDigits[b & 0xF];	// lower 4 bits
			return new string(digits, 0, 2);
		}

		/// <summary>
		/// Same scheme as ToBin with 4-bit nibbles: 255 gives "FF" and, because of the unsigned
		/// cast, -1 gives "FFFFFFFF".
		/// </summary>
		public static string ToHex(int value)
		{
			if (value == 0)
				return "0";

			int count = 8;
			char[] data = new char[count];
			int position = count - 1;
			uint code = (uint)value;
			int mask = 0xF;
			while (code != 0)
			{
				int digit = (int)(code & mask);
				data[position] = Defs.HexDigits[digit];
				position--;
				code = code >> 4;
			}

			position++;
			return new string(data, position, count - position);
		}

		/// <summary>
		/// Letter numbering that repeats a single letter: 1 gives "a", 26 gives "z", 27 gives "aa",
		/// 28 gives "bb" and 53 gives "aaa".
		/// </summary>
		public static string ToLetterNumber(int number)
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder();

			char ch = (char)('a' + (number - 1) % 26);
			
			result.Append(ch);
			while (number > 26)
			{
				number -= 26;
				result.Append(ch);
			}

			return result.ToString();
		}

		/// <summary>
		/// Parses a C-style integer literal: an optional '-', then a leading '0' switches to octal
		/// and "0x" to hex. For example, "0x1F" gives 31 and "017" gives 15; an empty string gives
		/// 0, and each digit goes through ToDigit.
		/// </summary>
		public static int ToInt(string s)
		{
			if (s == null)
				throw new ArgumentNullException("s");

			int length = s.Length;
			if (length == 0)
				return 0;

			// One- and two-character inputs return early, which also keeps the s[i] checks below
			// from indexing past the end for inputs like "0" or "-5".
			if (length == 1)
				return ToDigit(s[0], 10);

			int result = 0;
			int i = 0;

			// Check if negative
			bool isNegative = false;
			if (s[i] == '-')
			{
				if (length == 2)
					return -ToDigit(s[1], 10);

				isNegative = true;
				i++;
			}

			// Determine base
			int radix = 10;
			if (s[i] == '0')
			{
				radix = 8;
				i++;
				if (s[i] == 'x')
				{
					radix = 16;
					i++;
				}
			}
			while (i < length)
			{
				char ch = s[i];
				result *= radix;
				result += ToDigit(ch, radix);
				i++;
			}

			if (isNegative)
				result = -result;

			return result;
		}

		/// <summary>
		/// Octal digits come from HexDigits, whose first eight entries are 0-7. Twelve slots cover
		/// the eleven octal digits of a 32-bit value; 8 gives "10".
		/// </summary>
		public static string ToOctal(int value)
		{
			if (value == 0)
				return "0";

			int count = 12;
			char[] data = new char[count];
			int position = count - 1;
			uint code = (uint)value;
			int mask = 7;
			while (code != 0)
			{
				int digit = (int)(code & mask);
				data[position] = Defs.HexDigits[digit];
				position--;
				code = code >> 3;
			}

			position++;
			return new string(data, position, count - position);
		}

		/// <summary>
		/// Parses a length with an optional lowercase pt, px, tw or mm suffix and returns points,
		/// using the invariant number format. For example, "10mm" gives about 28.35 and "96px"
		/// gives 72. A malformed number throws from Convert.ToSingle.
		/// </summary>
		public static float ToPoints(string s)
		{
			if (s == null)
				throw new ArgumentNullException("s");

			if (s.EndsWith("pt"))
			{
				s = s.Substring(0, s.Length - 2);
				s = s.Trim();
				return System.Convert.ToSingle(s, _nfi);
			}

			if (s.EndsWith("px"))
			{
				s = s.Substring(0, s.Length - 2);
				s = s.Trim();
				return PixelsToPoints(System.Convert.ToSingle(s, _nfi));
			}

			if (s.EndsWith("tw"))
			{
				s = s.Substring(0, s.Length - 2);
				s = s.Trim();
				return TwipsToPoints(System.Convert.ToSingle(s, _nfi));
			}

			if (s.EndsWith("mm"))
			{
				s = s.Substring(0, s.Length - 2);
				s = s.Trim();
				return MillimetersToPoints(System.Convert.ToSingle(s, _nfi));
			}

			// Assume the default unit is pt
			return System.Convert.ToSingle(s, _nfi);
		}

		/// <summary>
		/// Clamps to 1..5999 to fit the RomanThousands table, then looks up each decimal digit. For
		/// example, 1994 gives "mcmxciv", and 0 becomes "i".
		/// </summary>
		public static string ToRomanNumber(int number)
		{
			string result = "";
			if (number < 1) number = 1;
			if (number > 5999) number = 5999;

			int d1 = (number - (number % 1000)) / 1000;
			number %= 1000;
			int d2 = (number - (number % 100)) / 100;
			number %= 100;
			int d3 = (number - (number % 10)) / 10;
			int d4 = number % 10;

			result += Defs.RomanThousands[d1];
			result += Defs.RomanHundreds[d2];
			result += Defs.RomanTens[d3];
			result += Defs.RomanUnits[d4];

			return result;
		}

		/// <summary>
		/// MinValue is returned up front because negating it overflows. Other values are built
		/// right to left into a 12-slot buffer that has room for the sign: -305 writes 5, 0 and 3,
		/// then '-', and returns "-305".
		/// </summary>
		public static string ToString(int value)
		{
			if (value == int.MinValue)
				return "-2147483648";

			if (value == int.MaxValue)
				return "2147483647";

			if (value == 0)
				return "0";

			int count = 12;
			char[] data = new char[count];
			bool isNegative = false;
			if (value < 0)
			{
				isNegative = true;
				value = -value;
			}

			int position = count - 1;
			while (value != 0)
			{
				int mod = value % 10;
				data[position--] = Defs.Digits[mod];
				value /= 10;
			}

			if (isNegative)
			{
				data[position] = '-';
			}
			else
				position++;
			
			return new string(data, position, count - position);
		}

		/// <summary>
		/// Builds a format like "0.###" with one '#' per digit of precision, so at most that many
		/// decimals appear and trailing zeros are dropped. With precision 3, 1.5f gives "1.5" and
		/// 2f gives "2".
		/// </summary>
		public static string ToString(float value, int precision)
		{
			int length = precision + 2;
			char[] data = new char[length];
			data[0] = '0';
			data[1] = '.';
			for (int i = 2; i < length; i++)
			{
				data[i] = '#';
			}

			string mask = new string(data);
			return value.ToString(mask, _nfi);
		}

		/// <summary>
		/// Writes "x, y" pairs separated by single spaces in the default invariant float format;
		/// two points give "1, 2 3, 4".
		/// </summary>
		public static string ToString(Graphics.Point[] points)
		{
			if (points == null)
				throw new ArgumentNullException("points");

			CharBuffer sb = new CharBuffer();

			int count = points.Length;
			foreach (Graphics.Point p in points)
			{
				sb.Add(p.X.ToString(NumberFormatInfo));
				sb.Add(", ");
				sb.Add(p.Y.ToString(NumberFormatInfo));
				count--;
				if (count > 0)
				{
					sb.Add(' ');
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Six comma-separated values in the order M11, M12, M21, M22, OffsetX, OffsetY, each with
		/// at most three decimals.
		/// </summary>
		public static string ToString(Graphics.Matrix matrix)
		{
			if (matrix == null)
				throw new ArgumentNullException("matrix");

			CharBuffer sb = new CharBuffer();

			sb.Add(ToString(matrix.M11, 3));
			sb.Add(", ");
			sb.Add(ToString(matrix.M12, 3));
			sb.Add(", ");
			sb.Add(ToString(matrix.M21, 3));
			sb.Add(", ");
			sb.Add(ToString(matrix.M22, 3));
			sb.Add(", ");
			sb.Add(ToString(matrix.OffsetX, 3));
			sb.Add(", ");
			sb.Add(ToString(matrix.OffsetY, 3));

			return sb.ToString();
		}

		/// <summary>
		/// Serializes a path as abbreviated path markup. "F 1 " marks winding fill, followed by M,
		/// L, C and Z commands, and the L or C letter is written only when the previous command was
		/// of another type. Example: MoveTo(0,0), LineTo(1,0), LineTo(1,1), ClosePath gives "M 0, 0
		/// L 1, 0 1, 1 Z".
		/// </summary>
		internal static string ToString(Graphics.Path path)
		{
			if (path == null)
				throw new ArgumentNullException("path");

			CharBuffer sb = new CharBuffer();

			if (path.Mode == Graphics.FillMode.Winding)
				sb.Add("F 1 ");

			// Starting as MoveTo makes the first LineTo or CurveTo write its letter.
			Graphics.CommandType previousLineType = Graphics.CommandType.MoveTo;
			int count = path.Commands.Count;
			foreach (Graphics.IPathCommand command in path.Commands)
			{
				switch (command.Type)
				{
					case Graphics.CommandType.MoveTo:
					{
						Graphics.MoveToCommand moveTo = (Graphics.MoveToCommand)(command);
						sb.Add("M ");
						sb.Add(ToString(moveTo.X, 3));
						sb.Add(", ");
						sb.Add(ToString(moveTo.Y, 3));
					}
					break;

					case Graphics.CommandType.LineTo:
					{
						Graphics.LineToCommand lineTo = (Graphics.LineToCommand)(command);
						if (previousLineType != Graphics.CommandType.LineTo)
							sb.Add("L ");
						sb.Add(ToString(lineTo.X, 3));
						sb.Add(", ");
						sb.Add(ToString(lineTo.Y, 3));
					}
					break;

					case Graphics.CommandType.CurveTo:
					{
						Graphics.CurveToCommand curveTo = (Graphics.CurveToCommand)(command);
						if (previousLineType != Graphics.CommandType.CurveTo)
							sb.Add("C ");
						sb.Add(ToString(curveTo.X1, 3));
						sb.Add(", ");
						sb.Add(ToString(curveTo.Y1, 3));
						sb.Add(" ");
						sb.Add(ToString(curveTo.X2, 3));
						sb.Add(", ");
						sb.Add(ToString(curveTo.Y2, 3));
						sb.Add(" ");
						sb.Add(ToString(curveTo.X3, 3));
						sb.Add(", ");
						sb.Add(ToString(curveTo.Y3, 3));
					}
					break;

					case Graphics.CommandType.ClosePath:
					{
						sb.Add("Z");
					}
					break;
				}

				count--;
				if (count > 0)
				{
					sb.Add(' ');
				}

				previousLineType = command.Type;
			}

			return sb.ToString();
		}

		public static float TwipsToPoints(float twips)
		{
			return twips / 20;
		}
	
	#endregion
	} // Converter
} // Infragistics.Documents.Reports.Utils
