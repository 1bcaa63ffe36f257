using System;
using System.Globalization;
using System.Text;

namespace Infragistics.Documents.Excel.CalcEngine
{
	#region UltraCalcBaseConversionFunctionBase

	/// <summary>
	/// Base for the functions that convert numbers between binary, octal, decimal and
	/// hexadecimal text (BIN2DEC, DEC2HEX and the like). Numbers in base 2, 8 and 16 have at most
	/// ten digits; negative numbers are written as ten digits in two's complement.
	/// </summary>
	internal abstract class UltraCalcBaseConversionFunctionBase : BuiltInFunctionBase
	{
		/// <summary>
		/// The limit is radix^10: 1024 for base 2, 1073741824 for base 8 and 1099511627776 for base
		/// 16, all within a long.
		/// </summary>
		private const int MaxDigits = 10;

		/// <summary>The base of the argument, 10 for a number.</summary>
		protected abstract int FromRadix { get; }

		/// <summary>The base of the result, 10 for a number.</summary>
		protected abstract int ToRadix { get; }

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// Arguments come off the stack last first, so places, when given, is on top.
			ExcelCalcValue placesArg = argumentCount > 1 ? numberStack.Pop() : null;
			ExcelCalcValue numberArg = numberStack.Pop();

			if (numberArg.IsError)
				return new ExcelCalcValue(numberArg.ToErrorValue());

			if (placesArg != null && placesArg.IsError)
				return new ExcelCalcValue(placesArg.ToErrorValue());

			long value;
			if (!this.ReadNumber(numberArg, out value))
				return NumError();

			// A decimal result ignores places; MaxArgs allows only one argument for these
			// functions.
			if (this.ToRadix == 10)
				return new ExcelCalcValue((double)value);

			int? places = null;
			if (placesArg != null && !placesArg.IsNull)
			{
				double placesValue;
				if (!placesArg.ToDouble(out placesValue))
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

				// The range is checked before truncation. 10.5 gives #NUM!, while 0.5 truncates to
				// 0, and since every text is longer than that, it also ends in #NUM!.
				if (placesValue < 0 || placesValue > MaxDigits)
					return NumError();

				places = (int)Math.Truncate(placesValue);
			}

			// The valid range is -limit/2 to limit/2 - 1. For base 2 that is -512 to 511.
			long limit = (long)Math.Pow(this.ToRadix, MaxDigits);

			if (value < -limit / 2 || value >= limit / 2)
				return NumError();

			// A negative value is written as ten two's-complement digits and places is ignored: -1
			// to binary is 1024 - 1 = 1023, "1111111111".
			if (value < 0)
				return new ExcelCalcValue(ToText(value + limit, this.ToRadix));

			string text = ToText(value, this.ToRadix);

			if (places != null)
			{
				if (text.Length > places.Value)
					return NumError();

				text = text.PadLeft(places.Value, '0');
			}

			return new ExcelCalcValue(text);
		}

		private bool ReadNumber(ExcelCalcValue numberArg, out long value)
		{
			value = 0;

			if (this.FromRadix == 10)
			{
				double number;
				if (!numberArg.ToDouble(out number))
					return false;

				// Decimal input is truncated toward zero, so -1.5 reads as -1.
				value = (long)Math.Truncate(number);
				return true;
			}

			string text = numberArg.ToString().Trim();

			// Empty or blank text reads as 0.
			if (text.Length == 0)
				return true;

			// At most ten digits are allowed, which also keeps the sum below within a long.
			if (text.Length > MaxDigits)
				return false;

			foreach (char c in text)
			{
				int digit = Digit(c);
				if (digit < 0 || digit >= this.FromRadix)
					return false;

				value = value * this.FromRadix + digit;
			}

			// Ten digits with the highest bit set are a negative number.
			long limit = (long)Math.Pow(this.FromRadix, MaxDigits);
			// Only a full ten-digit text can be negative. Binary "1111111111" is 1023, which is at
			// least 512, so it becomes 1023 - 1024 = -1.
			if (text.Length == MaxDigits && value >= limit / 2)
				value -= limit;

			return true;
		}

		private static int Digit(char c)
		{
			if (c >= '0' && c <= '9')
				return c - '0';

			// Letters are read without regard to case; the caller rejects digits at or above the
			// base, such as '2' in binary.
			c = char.ToUpperInvariant(c);
			if (c >= 'A' && c <= 'F')
				return c - 'A' + 10;

			return -1;
		}

		private static string ToText(long value, int radix)
		{
			// Zero needs its own case because the loop below would produce no digits.
			if (value == 0)
				return "0";

			StringBuilder sb = new StringBuilder();
			// Only non-negative values reach here; the caller has already added the limit to
			// negatives.
			while (value > 0)
			{
				sb.Insert(0, "0123456789ABCDEF"[(int)(value % radix)]);
				value /= radix;
			}

			return sb.ToString();
		}

		private static ExcelCalcValue NumError()
		{
			return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		public override int MaxArgs
		{
			get { return this.ToRadix == 10 ? 1 : 2; }
		}
	}

	#endregion // UltraCalcBaseConversionFunctionBase

	internal class UltraCalcFunctionBin2Dec : UltraCalcBaseConversionFunctionBase
	{
		protected override int FromRadix { get { return 2; } }
		protected override int ToRadix { get { return 10; } }
		public override string Name { get { return "bin2dec"; } }
	}

	internal class UltraCalcFunctionBin2Hex : UltraCalcBaseConversionFunctionBase
	{
		protected override int FromRadix { get { return 2; } }
		protected override int ToRadix { get { return 16; } }
		public override string Name { get { return "bin2hex"; } }
	}

	internal class UltraCalcFunctionBin2Oct : UltraCalcBaseConversionFunctionBase
	{
		protected override int FromRadix { get { return 2; } }
		protected override int ToRadix { get { return 8; } }
		public override string Name { get { return "bin2oct"; } }
	}

	internal class UltraCalcFunctionDec2Bin : UltraCalcBaseConversionFunctionBase
	{
		protected override int FromRadix { get { return 10; } }
		protected override int ToRadix { get { return 2; } }
		public override string Name { get { return "dec2bin"; } }
	}

	internal class UltraCalcFunctionDec2Hex : UltraCalcBaseConversionFunctionBase
	{
		protected override int FromRadix { get { return 10; } }
		protected override int ToRadix { get { return 16; } }
		public override string Name { get { return "dec2hex"; } }
	}

	internal class UltraCalcFunctionDec2Oct : UltraCalcBaseConversionFunctionBase
	{
		protected override int FromRadix { get { return 10; } }
		protected override int ToRadix { get { return 8; } }
		public override string Name { get { return "dec2oct"; } }
	}

	internal class UltraCalcFunctionHex2Bin : UltraCalcBaseConversionFunctionBase
	{
		protected override int FromRadix { get { return 16; } }
		protected override int ToRadix { get { return 2; } }
		public override string Name { get { return "hex2bin"; } }
	}

	internal class UltraCalcFunctionHex2Dec : UltraCalcBaseConversionFunctionBase
	{
		protected override int FromRadix { get { return 16; } }
		protected override int ToRadix { get { return 10; } }
		public override string Name { get { return "hex2dec"; } }
	}

	internal class UltraCalcFunctionHex2Oct : UltraCalcBaseConversionFunctionBase
	{
		protected override int FromRadix { get { return 16; } }
		protected override int ToRadix { get { return 8; } }
		public override string Name { get { return "hex2oct"; } }
	}

	internal class UltraCalcFunctionOct2Bin : UltraCalcBaseConversionFunctionBase
	{
		protected override int FromRadix { get { return 8; } }
		protected override int ToRadix { get { return 2; } }
		public override string Name { get { return "oct2bin"; } }
	}

	internal class UltraCalcFunctionOct2Dec : UltraCalcBaseConversionFunctionBase
	{
		protected override int FromRadix { get { return 8; } }
		protected override int ToRadix { get { return 10; } }
		public override string Name { get { return "oct2dec"; } }
	}

	internal class UltraCalcFunctionOct2Hex : UltraCalcBaseConversionFunctionBase
	{
		protected override int FromRadix { get { return 8; } }
		protected override int ToRadix { get { return 16; } }
		public override string Name { get { return "oct2hex"; } }
	}
}
