using System;
using System.Globalization;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Rounding and number conversions with the rules Excel applies.
	/// </summary>
	internal static class MathUtilities
	{
		/// <summary>The number of significant digits Excel keeps and shows.</summary>
		private const int ExcelSignificantDigits = 15;

		/// <summary>
		/// Rounds to the nearest whole number; a value halfway between goes away from zero.
		/// </summary>
		public static double MidpointRoundingAwayFromZero(double value)
		{
			return Math.Round(value, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// Rounds to <paramref name="digits"/> decimal places (to tens, hundreds and so on when it is
		/// negative); a value halfway between goes away from zero.
		/// </summary>
		public static double MidpointRoundingAwayFromZero(double value, int digits)
		{
			if (double.IsNaN(value) || double.IsInfinity(value))
				return value;

			if (digits >= 0 && digits <= 15)
				return Math.Round(RoundToExcelDisplayValue(value), digits, MidpointRounding.AwayFromZero);

			double factor = Math.Pow(10, digits);
			double scaled = RoundToExcelDisplayValue(value * factor);
			return Math.Round(scaled, MidpointRounding.AwayFromZero) / factor;
		}

		/// <summary>
		/// Rounds to the 15 significant digits Excel keeps, so 1.1/0.1 gives 11 and not 11.000000000000002.
		/// </summary>
		public static double RoundToExcelDisplayValue(double value)
		{
			if (value == 0 || double.IsNaN(value) || double.IsInfinity(value))
				return value;

			int magnitude = (int)Math.Floor(Math.Log10(Math.Abs(value))) + 1;
			int decimals = ExcelSignificantDigits - magnitude;

			if (decimals >= 0 && decimals <= 15)
				return Math.Round(value, decimals, MidpointRounding.AwayFromZero);

			double factor = Math.Pow(10, decimals);
			return Math.Round(value * factor, MidpointRounding.AwayFromZero) / factor;
		}

		/// <summary>
		/// Drops the fraction; rounds toward zero.
		/// </summary>
		public static double Truncate(double value)
		{
			return Math.Truncate(value);
		}

		/// <summary>
		/// Drops the digits after <paramref name="digits"/> decimal places; rounds toward zero.
		/// </summary>
		public static double Truncate(double value, int digits)
		{
			double factor = Math.Pow(10, digits);
			return Math.Truncate(RoundToExcelDisplayValue(value * factor)) / factor;
		}

		/// <summary>
		/// Parses a number written in <paramref name="culture"/>.
		/// </summary>
		public static bool DoubleTryParse(string text, CultureInfo culture, out double result)
		{
			if (text == null)
			{
				result = 0;
				return false;
			}

			return double.TryParse(text.Trim(), NumberStyles.Float | NumberStyles.AllowThousands, culture ?? CultureInfo.CurrentCulture, out result);
		}

		/// <summary>
		/// Writes a decimal with all its digits, never in exponent notation.
		/// </summary>
		public static string DecimalToStringNonScientific(decimal value, CultureInfo culture)
		{
			return value.ToString("F0", culture ?? CultureInfo.CurrentCulture);
		}
	}
}
