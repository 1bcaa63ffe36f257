/*
 * Implements the COMPLEX spreadsheet function and the nested ComplexNumber type that the other im*
 * functions reuse. Evaluate pops the real part, the imaginary part and an optional suffix, builds
 * a ComplexNumber and returns its text form. A ComplexNumber either takes its parts directly or
 * parses text through TryParseComplexNumber. That method splits the string at sign characters and
 * reads each piece with MathUtilities.DoubleTryParse. Operators and math methods return new
 * instances, and a binary operator whose operands disagree on the 'i' or 'j' suffix returns the
 * shared invalid instance. ToString rounds both parts with MathUtilities.RoundToExcelDisplayValue
 * and formats them through the static Complex method.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionComplex : BuiltInFunctionBase
    {
        #region Methods

            #region Overridden

        /// <summary>
        /// Arguments come off the stack last-first, so the optional suffix is popped first, then
        /// the imaginary part, and the real part comes last. Example: COMPLEX(3,4) gives "3+4i" and
        /// COMPLEX(0,-1,"j") gives "-j".
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue value;
            // With only two arguments, nothing is popped for the suffix and it defaults to "i".
            string suffix = argumentCount == 3 ? numberStack.Pop().ToString() : ComplexNumber.ImaginaryNumberString;

            // The comparison is case-sensitive, so "I", "J" or any other text gives a Value error
            // before either numeric argument is popped.
            if (string.Compare(suffix, ComplexNumber.ImaginaryNumberString, false) != 0 && string.Compare(suffix, ComplexNumber.ImaginaryNumberString2, false) != 0)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

            value = numberStack.Pop();
            // An error in either numeric argument is passed on as that same error, not converted
            // to a number.
            if (value.IsError)
                return new ExcelCalcValue(value.ToErrorValue());
            double imaginaryNumber = value.ToDouble();

            value = numberStack.Pop();
            if (value.IsError)
                return new ExcelCalcValue(value.ToErrorValue());
            double realNumber = value.ToDouble();

            ComplexNumber complexNumber = new ComplexNumber(realNumber, imaginaryNumber, suffix);

            // ToString returns the text "#NUM" when either part is infinite or NaN, so that text
            // becomes the function result in that case.
            string complex = complexNumber.ToString();

            return new ExcelCalcValue((object)complex);
        }

		public override string Name
		{ 
			get
			{
				return "complex";
			}
		}

		public override int MinArgs
		{ 
			get
			{
				return 2;
			}
		}

		public override int MaxArgs
		{ 
			get
			{
				// The third argument is the optional suffix text.
				return 3;
			}
		}

			#endregion //Overridden
		#endregion //Methods

		#region ComplexNumber Class
		/// <summary>
		/// Holds one complex value as two doubles plus the suffix letter used when it is written
		/// out. Binary operators need matching suffixes.
		/// </summary>
		internal class ComplexNumber
		{
			#region Constants

		internal const string ImaginaryNumberString = "i";
		internal const string ImaginaryNumberString2 = "j";
		internal const string IntPlus = "+";
		internal const string IntMinus = "-";

			#endregion //Constants

			#region Static data members

				#region InvalidComplexNumber

		private static ComplexNumber invalidComplexNumber;

		/// <summary>
		/// Built on first access and then shared. Its validity flag is false, so it reports IsValid
		/// false and prints as "#NUM".
		/// </summary>
		public static ComplexNumber InvalidComplexNumber
		{
			get
			{
				if (invalidComplexNumber == null)
					//initialize the invalid number
					invalidComplexNumber = new ComplexNumber(0, 0, ImaginaryNumberString, false);

				return invalidComplexNumber;
			}
		}
				#endregion //InvalidComplexNumber

		private static char[] signs = new char[] { '+', '-' };
		/// <summary>
		/// log10(e) is about 0.4343, so multiplying a natural log by it gives a base-10 log.
		/// </summary>
		private static double log10Multiplier = System.Math.Log10(System.Math.E);
		/// <summary>
		/// Math.Log(e, 2) is the base-2 log of e, about 1.4427, which turns a natural log into a
		/// base-2 log.
		/// </summary>
		private static double log2Multiplier = System.Math.Log(System.Math.E, 2);

			#endregion //Static data members
		
			#region Private memeber data

		private double realNumber;
        private double imaginaryNumber;
        private string suffix;
		/// <summary>
		/// False only for text that failed to parse and for the shared invalid instance. IsValid
		/// also rejects non-finite parts.
		/// </summary>
		private bool isValid;

			#endregion // Private memeber data

			#region Contructor
		/// <summary>
		/// Directly supplied parts are flagged valid, but IsValid still rejects them later if
		/// either part is infinite or NaN.
		/// </summary>
		internal ComplexNumber(double realNumber, double imaginaryNumber, string suffix)
			: this(realNumber, imaginaryNumber, suffix, true)
		{
		}

		/// <summary>
		/// Validity comes from the parse result. On failure the parts keep whatever
		/// TryParseComplexNumber assigned, such as zeros.
		/// </summary>
		internal ComplexNumber(CultureInfo culture, string complexNumber)
		{
			this.isValid = TryParseComplexNumber(culture, complexNumber, out this.realNumber, out this.imaginaryNumber, out this.suffix);
		}

		private ComplexNumber(double realNumber, double imaginaryNumber, string suffix, bool isValid)
		{
			this.realNumber			= realNumber;
			this.imaginaryNumber	= imaginaryNumber;
			this.suffix				= suffix;
			this.isValid			= isValid;
		}
		#endregion // Contructor

		#region Properties

			#region RealNumber

		public double RealNumber
		{
			get
			{
				return this.realNumber;
			}
			set
			{
				this.realNumber = value;
			}
		}
			#endregion //RealNumber

			#region ImaginaryNumber

		public double ImaginaryNumber
		{
			get
			{
				return this.imaginaryNumber;
			}
		}
			#endregion //ImaginaryNumber

			#region Suffix

		public string Suffix
		{
			get
			{
				return suffix;
			}
			set
			{
				if (value != ImaginaryNumberString && value != ImaginaryNumberString2)
					throw new ArgumentOutOfRangeException();

				suffix = value;
			}
		}
			#endregion //Suffix

			#region IsValid

		/// <summary>
		/// Combines the stored flag with a finiteness check. Arithmetic that overflows to infinity
		/// or produces NaN therefore makes an otherwise valid result invalid.
		/// </summary>
		public bool IsValid
		{
			get
			{
				if (double.IsInfinity(this.RealNumber) || double.IsNaN(this.RealNumber))
					return false;

				if (double.IsInfinity(this.ImaginaryNumber) || double.IsNaN(this.ImaginaryNumber))
					return false;

				return this.isValid;
			}
		}

			#endregion //IsValid

		#endregion // Properties

		#region Methods

			#region Operators

				#region Divide

		/// <summary>
		/// Uses (a+bi)/(c+di) = ((ac+bd) + (bc-ad)i) / (c²+d²). Example: (1+2i)/(3+4i) has
		/// denominator 25, real part (3+8)/25 = 0.44 and imaginary part (6-4)/25 = 0.08.
		/// </summary>
		public static ComplexNumber operator /(ComplexNumber dividend, ComplexNumber divisor)
		{
            // return invalid complex number if suffixes are different
			if (string.Compare(divisor.Suffix, dividend.Suffix) != 0)
                return InvalidComplexNumber; 

			// A zero divisor makes this 0, so both parts become infinite or NaN and the result
			// reports IsValid false.
			double denominator = System.Math.Pow(divisor.RealNumber, 2) + System.Math.Pow(divisor.imaginaryNumber, 2);
			double realNumber = (dividend.RealNumber * divisor.RealNumber + dividend.imaginaryNumber * divisor.imaginaryNumber) / denominator;
			double imaginaryNumber = (dividend.imaginaryNumber * divisor.RealNumber - dividend.RealNumber * divisor.imaginaryNumber) / denominator;

			return new ComplexNumber(realNumber, imaginaryNumber, dividend.Suffix);
		}

				#endregion //Divide

				#region Multiply

		/// <summary>
		/// Uses (a+bi)(c+di) = (ac-bd) + (ad+bc)i. Example: (1+2i)(3+4i) gives 3-8 = -5 for the
		/// real part and 4+6 = 10 for the imaginary part.
		/// </summary>
		public static ComplexNumber operator *(ComplexNumber complexNumber1, ComplexNumber complexNumber2)
		{
            // return invalid complex number if suffixes are different
			if (string.Compare(complexNumber1.Suffix, complexNumber2.Suffix) != 0)
                return InvalidComplexNumber;

			double realNumber = complexNumber1.RealNumber * complexNumber2.RealNumber - complexNumber1.imaginaryNumber * complexNumber2.imaginaryNumber;
			double imaginaryNumber = complexNumber1.RealNumber * complexNumber2.imaginaryNumber + complexNumber1.imaginaryNumber * complexNumber2.RealNumber;

			return new ComplexNumber(realNumber, imaginaryNumber, complexNumber1.Suffix);
		}

		/// <summary>
		/// Operator for multiplying a complex number times a double.
		/// </summary>
		/// <param name="complexNumber1"></param>
		/// <param name="d"></param>
		/// <returns></returns>
		public static ComplexNumber operator *(ComplexNumber complexNumber1, double d)
		{
			// Scaling by a real factor keeps the suffix and has no suffix check, since only one
			// complex operand is involved.
			string suffix = complexNumber1.Suffix;
			double realNumber = complexNumber1.RealNumber * d;
			double imaginaryNumber = complexNumber1.ImaginaryNumber * d;
			return new ComplexNumber(realNumber, imaginaryNumber, suffix);
		}
				#endregion //Multiply

				#region Add

		/// <summary>
		/// Parts are added component-wise and the result keeps the first operand's suffix. Example:
		/// (1+i)+(2-3i) = 3-2i.
		/// </summary>
		public static ComplexNumber operator +(ComplexNumber complexNumber1, ComplexNumber complexNumber2)
		{
            // return invalid complex number if suffixes are different
			if (string.Compare(complexNumber1.Suffix, complexNumber2.Suffix) != 0)
                return InvalidComplexNumber;

			double realNumber = complexNumber1.RealNumber + complexNumber2.RealNumber;
			double imaginaryNumber = complexNumber1.imaginaryNumber + complexNumber2.imaginaryNumber;

			return new ComplexNumber(realNumber, imaginaryNumber, complexNumber1.Suffix);
		}

				#endregion //Add

				#region Subtract

		/// <summary>
		/// The right operand's parts are subtracted from the left's. Example: (5+3i)-(1+i) = 4+2i.
		/// </summary>
		public static ComplexNumber operator -(ComplexNumber complexNumber1, ComplexNumber complexNumber2)
		{
            // return invalid complex number if suffixes are different
			if (string.Compare(complexNumber1.Suffix, complexNumber2.Suffix) != 0)
                return InvalidComplexNumber;

			double realNumber = complexNumber1.RealNumber - complexNumber2.RealNumber;
			double imaginaryNumber = complexNumber1.imaginaryNumber - complexNumber2.imaginaryNumber;

			return new ComplexNumber(realNumber, imaginaryNumber, complexNumber1.Suffix);
		}

				#endregion //Subtract
			#endregion //Operators

			#region Overrides
		/// <summary>
		/// This method will round the real number and imaginary number to the significance that Excel displays them, then it will create a complex number.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			if (!this.IsValid)
				return "#NUM";

			return Complex(RealNumber, ImaginaryNumber, Suffix);
		}
			#endregion // Overrides
			
			#region Methods

			/// <summary>
			/// Modulus sqrt(re²+im²). For 3+4i this is sqrt(9+16) = 5, the same value Hypotenuse
			/// computes.
			/// </summary>
			internal double Abs()
			{
				double A = System.Math.Pow(this.RealNumber, 2);
                double B = System.Math.Pow(this.imaginaryNumber, 2);
				double Sum = A + B;
				return System.Math.Sqrt(Sum);
			}

		/// <summary>
		/// Returns the angle in radians from Atan2, between -π and π. Zero is rejected with
		/// DivideByZeroException instead of returning Atan2(0,0).
		/// </summary>
		internal double Argument()
		{
			if (this.ImaginaryNumber == 0.0 && this.RealNumber == 0.0) throw new DivideByZeroException();
			return System.Math.Atan2(this.ImaginaryNumber, this.RealNumber);
		}
		/// <summary>
		/// Negates only the imaginary part, so 3+4i becomes 3-4i.
		/// </summary>
		internal ComplexNumber Conjugate()
		{
			return new ComplexNumber(realNumber, -imaginaryNumber, suffix);
		}

		/// <summary>
		/// Uses cos(a+bi) = cos a·cosh b - i·sin a·sinh b. A large imaginary part can overflow cosh
		/// and sinh to infinity, and IsValid then rejects the result.
		/// </summary>
		internal ComplexNumber Cos()
		{
			double CosRe = System.Math.Cos(this.RealNumber) * System.Math.Cosh(this.ImaginaryNumber);
			double CosIm = -(System.Math.Sin(this.RealNumber) * System.Math.Sinh(this.ImaginaryNumber));
			return new ComplexNumber(CosRe, CosIm, this.Suffix);
		}

		/// <summary>
		/// Uses e^(a+bi) = e^a(cos b + i sin b). Example: 0+πi gives about -1 real and a near-zero
		/// imaginary part.
		/// </summary>
		internal ComplexNumber Exponential()
		{
			double exp = System.Math.Pow(System.Math.E, this.RealNumber);

            double realNumber = System.Math.Cos(this.imaginaryNumber) * exp;
            double imaginaryNumber = System.Math.Sin(this.imaginaryNumber) * exp;
			return new ComplexNumber(realNumber, imaginaryNumber, this.Suffix);
		}

		internal double Hypotenuse()
		{
			double Re = System.Math.Pow(this.RealNumber, 2);
            double Im = System.Math.Pow(this.imaginaryNumber, 2);
			double Both = Re + Im;
			return System.Math.Sqrt(Both);
		}

		/// <summary>
		/// Natural log in polar form, ln|z| + i·θ. For 0 the modulus is 0, Math.Log gives negative
		/// infinity and IsValid turns false. For -1 the result is 0+πi.
		/// </summary>
		internal ComplexNumber LN()
		{
			double Abs = this.Hypotenuse();
			double LogAbs = System.Math.Log(Abs);
			double Theta = this.Theta();
			return new ComplexNumber(LogAbs, Theta, Suffix);
		}

		/// <summary>
		/// Rescales both parts of LN. For 100, ln 100 ≈ 4.605 times 0.4343 ≈ 2.
		/// </summary>
		internal ComplexNumber Log10()
		{
			return this.LN() * log10Multiplier;
		}

		/// <summary>
		/// Rescales LN by log2(e). For 8, ln 8 ≈ 2.079 times 1.4427 ≈ 3.
		/// </summary>
		internal ComplexNumber Log2()
		{
			return this.LN() * log2Multiplier;
		}

		/// <summary>
		/// Raises to a real power by de Moivre's rule: |z|^p at angle θ·p. Example: (1+i)^2 has |z|
		/// = √2 and θ = π/4, giving 2 at π/2, about 0+2i.
		/// </summary>
		internal ComplexNumber Power(double power)
		{
			double Abs = this.Hypotenuse();
			double Theta = this.Theta();

			double Pow = System.Math.Pow(Abs, power);
			double CurThetaPow = Theta * power;

			double Re = Pow * System.Math.Cos(CurThetaPow);
			double Im = Pow * System.Math.Sin(CurThetaPow);
			return new ComplexNumber(Re, Im, this.Suffix);
		}

		/// <summary>
		/// Uses sin(a+bi) = sin a·cosh b + i·cos a·sinh b.
		/// </summary>
		internal ComplexNumber Sin()
		{
			double SinRe = System.Math.Sin(this.RealNumber) * System.Math.Cosh(this.ImaginaryNumber);
			double SinIm = System.Math.Cos(this.RealNumber) * System.Math.Sinh(this.ImaginaryNumber);
			return new ComplexNumber(SinRe, SinIm, this.Suffix);
		}

		/// <summary>
		/// Principal square root in polar form, √|z| at half the angle. Example: -4 has |z| = 4 and
		/// θ = π, giving 2 at π/2, about 0+2i.
		/// </summary>
		internal ComplexNumber Sqrt()
		{
			double Abs = this.Hypotenuse();
			double Theta = this.Theta();

			double Pow = System.Math.Sqrt(Abs);
			double CurThetaPow = Theta / 2;

			double Re = Pow * System.Math.Cos(CurThetaPow);
			double Im = Pow * System.Math.Sin(CurThetaPow);
			return new ComplexNumber(Re, Im, this.Suffix);
		}

		/// <summary>
		/// Gives the same Atan2 angle as Argument but without the zero check. Atan2(0,0) is 0, so
		/// LN, Power and Sqrt do not throw on zero input.
		/// </summary>
		internal double Theta()
		{
			return System.Math.Atan2(this.ImaginaryNumber, this.RealNumber);
		}

			#endregion // Methods

			#region Static Methods 

				#region TryParseComplexNumber
		/// <summary>
		/// Accepts a plain real number, a lone imaginary term, or a real part followed by a signed
		/// imaginary term. More than two sign-separated pieces fail. Examples: "3-4i" gives 3 and
		/// -4, "2.5j" gives 0 and 2.5 with suffix "j", and "7" gives 7 and 0.
		/// </summary>
		internal static bool TryParseComplexNumber(CultureInfo culture, string complexNumber, out double realNumber, out double imaginaryNumber, out string suffix)
		{
            // remove space since "1 + i3" will fail as result of Split is "1" and " + i3"
            complexNumber = complexNumber.Replace(" ", "");
			string[] numbers = SplitComplexNumber(complexNumber);
			int numbersLength = numbers.Length;

			// if Length was greater than 2 or less than 1 was a failure
			if (numbersLength > 2 || numbersLength <= 0)
			{
				realNumber		= 0;
				imaginaryNumber = 0;
				suffix			= ImaginaryNumberString; 
				return false;
			}

			// A single piece is tried as an imaginary term first, so "4i" becomes 0+4i. Text
			// without 'i' or 'j' must then parse as a real number.
			if (numbersLength == 1)
			{
				// if there is only one number then it should exist with an "i"/"j"
                bool result = TryParseImaginaryNumber(culture, complexNumber, out imaginaryNumber, out suffix);
				if (result)
				{
					realNumber = 0;
				}
				else
				{
					// otherwise it should parse succesfully as a Double
					imaginaryNumber = 0;

					// The suffix keeps whatever the failed imaginary attempt set, so every out
					// parameter has been assigned on this path.
					result = MathUtilities.DoubleTryParse(complexNumber, culture, out realNumber);
					if (!result)
						return false;
				}
			}
			// if there are two numbers then the first is the Real the second is the Imaginary
			else
			{
				// The first piece must be a real number and the second must carry 'i' or 'j'.
				// "3+4" fails because its second piece has no suffix letter.
				string realString = numbers[0];
				string imaginaryString = numbers[1];

				// Use DoubleTryParse to handle localized values.
				bool result = MathUtilities.DoubleTryParse(realString, culture, out realNumber);

				if (!result)
				{
					imaginaryNumber = 0;
					suffix = ImaginaryNumberString;
					return false;
				}

                result = TryParseImaginaryNumber(culture, imaginaryString, out imaginaryNumber, out suffix);
				if (!result)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Reads one imaginary term such as "4i", "-2.5j" or "i4", or a bare letter with an
		/// optional sign. Returns false when neither letter appears.
		/// </summary>
		private static bool TryParseImaginaryNumber(CultureInfo culture, string imaginaryNumberString, out double imaginaryNumber, out string suffix)
		{
			// 'j' is chosen when it appears anywhere in the text, otherwise "i". This is set even
			// when the method goes on to return false.
			suffix = imaginaryNumberString.Contains(ImaginaryNumberString2) ? ImaginaryNumberString2 : ImaginaryNumberString;

			if (!imaginaryNumberString.Contains(ImaginaryNumberString) && !imaginaryNumberString.Contains(ImaginaryNumberString2))
			{
				imaginaryNumber = 0;
				return false;
			}

			switch (imaginaryNumberString)
			{
				// A number with an 'i' or 'j' by themselves should be interpreted as '1i' or '1j'.

				// Check to see if the imaginary string is equal to the imaginary character or whether it is
				// preceded by a plus sign this means that the number itself is 1
				case ImaginaryNumberString:
				case ImaginaryNumberString2:
				case "+" + ImaginaryNumberString:
				case "+" + ImaginaryNumberString2:
				{
					imaginaryNumber = 1;
					return true;
				}

				// if the string starts with a minus sign then the number is negative -1
				case "-" + ImaginaryNumberString:
				case "-" + ImaginaryNumberString2:
				{
					imaginaryNumber = -1;
					return true;
				}

				// Both letters are removed wherever they occur, so "i4" and "4i" both read as 4.
				// The text that remains must parse as a double.
				default:
					// Remove the i character that is used to differentiate the Imaginary Numbers
					imaginaryNumberString = imaginaryNumberString.Replace(ImaginaryNumberString, string.Empty);
					imaginaryNumberString = imaginaryNumberString.Replace(ImaginaryNumberString2, string.Empty);
					return MathUtilities.DoubleTryParse(imaginaryNumberString, culture, out imaginaryNumber);
			}		
		}

		/// <summary>
		/// Splits a complex number by its plus and minus symbols.
		/// </summary>
		/// <param name="complexNumber"></param>
		/// <returns></returns>
		private static string[] SplitComplexNumber(string complexNumber)
		{
			// Walks the characters and starts a new piece at each '+' or '-' after the first
			// character, keeping the sign at the front of the new piece. Example: "-3+4i" gives
			// "-3" and "+4i", because a leading sign is never a split point.
			List<string> strings = new List<string>(1);
			string currentNumber = complexNumber.Substring(0, 1);
			char[] chars = complexNumber.ToCharArray();
			for (int i = 1; i < chars.Length; ++i)
			{
				char c = chars[i];

				if (c == '-' || c == '+')
				{
					// A sign right after 'e' or 'E' is an exponent, so "1e-5+2i" splits only into
					// "1e-5" and "+2i".
					string previousCharacter = chars[i - 1].ToString().ToLower();

					//  Sci notation will fail in regular expressions.
					if (previousCharacter != "e")
					{
						strings.Add(currentNumber);
						currentNumber = string.Empty;
					}
				}

				currentNumber += c.ToString();
			}
			strings.Add(currentNumber);
			return strings.ToArray();
		}
				#endregion //TryParseComplexNumber

		/// <summary>
		/// Builds the text form after display rounding. Zero gives "0" and a purely real value
		/// gives just the real number. Otherwise the real part (omitted when 0) is followed by a
		/// sign and the imaginary magnitude, with the magnitude omitted when it is 1. Examples:
		/// (3,4,"i") gives "3+4i", (2.5,-1,"i") gives "2.5-i" and (0,1,"j") gives "j".
		/// </summary>
		internal static string Complex(double realNumber, double imaginaryNumber, string suffix)
		{
			realNumber = MathUtilities.RoundToExcelDisplayValue(realNumber);
			imaginaryNumber = MathUtilities.RoundToExcelDisplayValue(imaginaryNumber);

			string result;
			if (realNumber == 0 && imaginaryNumber == 0)
				result = "0";
			else if (realNumber != 0 && imaginaryNumber == 0)
				result = realNumber.ToString("G");
			else
			{
				string sign = imaginaryNumber > 0 ? ComplexNumber.IntPlus : ComplexNumber.IntMinus;
				string realNumberString;
				if (realNumber != 0)
					realNumberString = realNumber.ToString("G");
				else
				{
					realNumberString = string.Empty;
					// With no real part a leading plus is dropped, so 0+2i prints as "2i" while
					// 0-2i keeps its minus as "-2i".
					if (sign == ComplexNumber.IntPlus)
						sign = string.Empty;
				}

				// The sign has already been captured, so the magnitude is printed without its own
				// minus.
				imaginaryNumber = System.Math.Abs(imaginaryNumber);

				string imaginaryNumberString = string.Format("{0}{1}", sign, imaginaryNumber == 1 ? string.Empty : imaginaryNumber.ToString("G"));
				result = string.Format("{0}{1}{2}", realNumberString, imaginaryNumberString, suffix);
			}

			return result;
		}

			#endregion // Static Methods

		#endregion // Methods
		}
		#endregion //ComplexNumber Class
	}
}
