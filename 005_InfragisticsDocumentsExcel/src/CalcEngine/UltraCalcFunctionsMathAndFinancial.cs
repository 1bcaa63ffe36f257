/*
 * Implements a set of worksheet functions for the calc engine, each concrete class fixing its
 * argument counts, its lowercase name and an Evaluate override. Evaluate receives an
 * ExcelCalcNumberStack holding the arguments, and the code pops the last argument first. Many
 * functions instead pass a delegate to CalcFunctionUtilities helpers that pop one, two or three
 * numbers or a list and hand them over as doubles. Bad input yields an ExcelCalcValue wrapping an
 * ExcelCalcErrorValue such as #NUM!, #VALUE! or #DIV/0! rather than an exception. The bitwise
 * functions share their validation through UltraCalcFunctionBitOperation, whose static Shift also
 * serves the two shift functions, and SKEW.P reuses SKEW's static Skew with a population flag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Infragistics.Documents.Excel.CalcEngine
{
	#region UltraCalcFunctionCscH

	/// <summary>
	/// Hyperbolic cosecant: returns 1 / sinh of its single numeric argument, and rejects inputs
	/// outside a fixed symmetric range with #NUM!.
	/// </summary>
	[SuppressMessage( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This class has to extend from BuiltInFunctionBase so the reduced coupling rule is misfiring" ), SuppressMessage( "Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This class is specialized and doesn't need to be simplified" )]
	internal class UltraCalcFunctionCscH : BuiltInFunctionBase
	{
		/// <summary>
		/// Open bounds used by the guard in Evaluate: d ≤ -134217728 or d ≥ 134217728 yields #NUM!
		/// before any trig call is made.
		/// </summary>
		private const double MinValue = -134217728.0;
		private const double MaxValue = 134217728.0;

		#region Overrides

		#region DoesParameterAllowIntermediateResultArray

		/// <summary>
		/// Accepts arrays that are the result of another formula for any parameter index, whether
		/// or not the argument came from a region reference.
		/// </summary>
		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return true;
		}

		#endregion	// DoesParameterAllowIntermediateResultArray

		#region Evaluate

		/// <summary>
		/// CalculateOneNumber takes the one argument off the stack as a double and returns whatever
		/// the delegate builds. Example: d = 1 gives sinh(1) ≈ 1.1752, so the result is about
		/// 0.8509.
		/// </summary>
		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			return CalcFunctionUtilities.CalculateOneNumber( numberStack, true, delegate( double d )
				{
					if ( d <= MinValue || d >= MaxValue )
						return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );
					return new ExcelCalcValue( 1 / Math.Sinh( d ) );
				} );
		}

		#endregion	// Evaluate

		#endregion	// Overrides

		#region Properties

		#region Public Properties

		#region MinArgs

		public override int MinArgs
		{
			get { return 1; }
		}

		#endregion	// MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 1; }
		}

		#endregion	// MaxArgs

		#region Name

		public override string Name
		{
			get { return "csch"; }
		}

		#endregion	// Name

		#endregion Public Properties

		#endregion	// Properties
	}

	#endregion  UltraCalcFunctionCscH

	#region UltraCalcFunctionCot

	/// <summary>
	/// Cotangent computed as 1 / tan(d), with the same ±134217728 guard as CSCH.
	/// </summary>
	internal class UltraCalcFunctionCot : BuiltInFunctionBase
	{
		private const double MinValue = -134217728.0;
		private const double MaxValue = 134217728.0;

		#region Overrides

		#region DoesParameterAllowIntermediateResultArray

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return true;
		}

		#endregion	// DoesParameterAllowIntermediateResultArray

		#region Evaluate

		/// <summary>
		/// The guard runs first, so out-of-range values never reach Math.Tan. Example: d = 1 gives
		/// tan(1) ≈ 1.5574, so the result is about 0.6421.
		/// </summary>
		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			return CalcFunctionUtilities.CalculateOneNumber( numberStack, true, delegate( double d )
				{
					if ( d <= MinValue || d >= MaxValue )
						return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );
					return new ExcelCalcValue( 1 / Math.Tan( d ) );
				} );
		}

		#endregion	// Evaluate

		#endregion	// Overrides

		#region Properties

		#region Public Properties

		#region MinArgs

		public override int MinArgs
		{
			get { return 1; }
		}

		#endregion	// MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 1; }
		}

		#endregion	// MaxArgs

		#region Name

		public override string Name
		{
			get { return "cot"; }
		}

		#endregion	// Name

		#endregion Public Properties

		#endregion	// Properties
	}

	#endregion  UltraCalcFunctionCot

	#region UltraCalcFunctionCotH

	/// <summary>
	/// Hyperbolic cotangent, 1 / tanh(d), guarded in the same way as CSCH and COT.
	/// </summary>
	[SuppressMessage( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This class has to extend from BuiltInFunctionBase so the reduced coupling rule is misfiring" ), SuppressMessage( "Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This class is specialized and doesn't need to be simplified" )]
	internal class UltraCalcFunctionCotH : BuiltInFunctionBase
	{
		private const double MinValue = -134217728.0;
		private const double MaxValue = 134217728.0;

		#region Overrides

		#region DoesParameterAllowIntermediateResultArray

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return true;
		}

		#endregion	// DoesParameterAllowIntermediateResultArray

		#region Evaluate

		/// <summary>
		/// Example: d = 1 gives tanh(1) ≈ 0.7616, so the result is about 1.3130.
		/// </summary>
		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			return CalcFunctionUtilities.CalculateOneNumber( numberStack, true, delegate( double d )
				{
					if ( d <= MinValue || d >= MaxValue )
						return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );
					return new ExcelCalcValue( 1 / Math.Tanh( d ) );
				} );
		}

		#endregion	// Evaluate

		#endregion	// Overrides

		#region Properties

		#region Public Properties

		#region MinArgs

		public override int MinArgs
		{
			get { return 1; }
		}

		#endregion	// MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 1; }
		}

		#endregion	// MaxArgs

		#region Name

		public override string Name
		{
			get { return "coth"; }
		}

		#endregion	// Name

		#endregion Public Properties

		#endregion	// Properties
	}

	#endregion UltraCalcFunctionCotH

	#region UltraCalcFunctionAcot

	/// <summary>
	/// Arccotangent computed as π/2 − atan(d). Because atan lies in (−π/2, π/2), results lie in (0,
	/// π), and there is no input range check.
	/// </summary>
	internal class UltraCalcFunctionAcot : BuiltInFunctionBase
	{
		#region Overrides

		#region DoesParameterAllowIntermediateResultArray

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return true;
		}

		#endregion	// DoesParameterAllowIntermediateResultArray

		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			return CalcFunctionUtilities.CalculateOneNumber( numberStack, true, delegate( double d )
				{
					// Example: d = 1 gives π/2 − π/4 ≈ 0.7854, d = 0 gives π/2, and any negative d
					// gives a value above π/2.
					return new ExcelCalcValue( Math.PI / 2 - Math.Atan( d ) );
				} );
		}

		#endregion	// Evaluate

		#endregion	// Overrides

		#region Properties

		#region Public Properties

		#region MinArgs

		public override int MinArgs
		{
			get { return 1; }
		}

		#endregion	// MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 1; }
		}

		#endregion	// MaxArgs

		#region Name

		public override string Name
		{
			get { return "acot"; }
		}

		#endregion	// Name

		#endregion Public Properties

		#endregion	// Properties
	}

	#endregion  UltraCalcFunctionAcot

	#region UltraCalcFunctionAcotH

	/// <summary>
	/// Inverse hyperbolic cotangent through the logarithm form ln((d+1)/(d−1)) / 2.
	/// </summary>
	[SuppressMessage( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This class has to extend from BuiltInFunctionBase so the reduced coupling rule is misfiring" ), SuppressMessage( "Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This class is specialized and doesn't need to be simplified" )]
	internal class UltraCalcFunctionAcotH : BuiltInFunctionBase
	{
		#region Overrides

		#region DoesParameterAllowIntermediateResultArray

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return true;
		}

		#endregion	// DoesParameterAllowIntermediateResultArray

		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			return CalcFunctionUtilities.CalculateOneNumber( numberStack, true, delegate( double d )
				{
					// |d| ≤ 1 is rejected with #NUM!, which also keeps d − 1 away from zero and
					// the log argument positive. Example: d = 3 gives ln(4/2)/2 ≈ 0.3466, and d =
					// −3 gives −0.3466.
					if ( Math.Abs( d ) <= 1.0 )
						return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );
					return new ExcelCalcValue( Math.Log( ( d + 1 ) / ( d - 1 ) ) / 2 );
				} );
		}

		#endregion	// Evaluate

		#endregion	// Overrides

		#region Properties

		#region Public Properties

		#region MinArgs

		public override int MinArgs
		{
			get { return 1; }
		}

		#endregion	// MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 1; }
		}

		#endregion	// MaxArgs

		#region Name

		public override string Name
		{
			get { return "acoth"; }
		}

		#endregion	// Name

		#endregion Public Properties

		#endregion	// Properties
	}

	#endregion UltraCalcFunctionAcotH

	#region UltraCalcFunctionBitOperation	

	/// <summary>
	/// Shared base for the two-argument bitwise functions. It validates both operands once, hands
	/// them to the subclass's Evaluate(long, long) as longs, and also exposes Shift for the shift
	/// functions.
	/// </summary>
	internal abstract class UltraCalcFunctionBitOperation : BuiltInFunctionBase
	{
		protected UltraCalcFunctionBitOperation() { }

		#region Abstract

		/// <summary>
		/// Subclasses implement this with a single bitwise operator. The operands arrive already
		/// checked as non-negative whole numbers below Max.
		/// </summary>
		protected abstract long Evaluate( long value1, long value2 );

		#endregion	// Abstract

		#region Constants

		private const double Max = 281474976710656.0;	// 2^48 (this is an Excel restriction, not a C# restriction)

		#endregion	// Constants

		#region Overrides

		#region Evaluate

		/// <summary>
		/// Sealed, so every bitwise subclass goes through the same checks. A negative, fractional
		/// or too-large operand returns #NUM!; only after that are the doubles cast to long, a cast
		/// that loses nothing because they are integral and below 2^48.
		/// </summary>
		protected sealed override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			return CalcFunctionUtilities.CalculateTwoNumbers( numberStack, true, delegate( double d1, double d2 )
				{
					if ( d1 < 0 || d2 < 0 || ( d1 % 1 != 0 ) || d2 % 1 != 0 || d1 >= Max || d2 >= Max )
						return new ExcelCalcValue( ( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) ) );
						
					return new ExcelCalcValue( Evaluate( (long)d1, (long)d2 ) );
				} );
		}

		#endregion	// Evaluate

		#endregion	// Overrides

		#region Properties

		#region Public Properties

		#region MinArgs

		/// <summary>
		/// Sealed MinArgs and MaxArgs fix exactly two arguments for every subclass.
		/// </summary>
		public sealed override int MinArgs
		{
			get { return 2; }
		}

		#endregion	// MinArgs

		#region MaxArgs

		public sealed override int MaxArgs
		{
			get { return 2; }
		}

		#endregion	// MaxArgs

		#endregion Public Properties

		#endregion	// Properties

		/// <summary>
		/// Shifts a validated non-negative integer left for a positive shiftAmount and right for a
		/// negative one. The shift count is the truncated absolute value, so 2.7 shifts by 2 and
		/// −0.5 shifts by 0. Counts above 53 return #NUM!. Example: Shift(5, 2) gives 20 and
		/// Shift(20, −2) gives 5.
		/// </summary>
		internal static ExcelCalcValue Shift( double value, double shiftAmount )
		{
			if ( value < 0 || ( value % 1 != 0 ) || value >= Max )
				return new ExcelCalcValue( ( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) ) );
				
			int absoluteShiftAmount = (int)Math.Abs( shiftAmount ) ;

			if ( absoluteShiftAmount > 53 )
				return new ExcelCalcValue( ( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) ) );

			// The value check above matches the one in Evaluate, so this cast keeps the exact
			// integer.
			long resultValue = (long)value;
			if ( shiftAmount < 0 )
				resultValue >>= absoluteShiftAmount;
			else
				resultValue <<= absoluteShiftAmount;

			return new ExcelCalcValue( resultValue );
		}
	}

	#endregion	// UltraCalcFunctionBitOperation

	#region UltraCalcFunctionBitAnd

	/// <summary>
	/// Bitwise AND of the two validated operands.
	/// </summary>
	internal class UltraCalcFunctionBitAnd : UltraCalcFunctionBitOperation
	{
		#region Overrides

		/// <summary>
		/// Example: bitand(13, 25) is 01101 &amp; 11001 = 01001, which is 9.
		/// </summary>
		protected override long Evaluate( long value1, long value2 )
		{
			return value1 & value2;
		}

		#endregion	// Overrides

		#region Properties

		#region Name

		public override string Name
		{
			get { return "bitand"; }
		}

		#endregion	// Name

		#endregion	// Properties
	}

	#endregion	// UltraCalcFunctionBitAnd

	#region UltraCalcFunctionBitOr

	/// <summary>
	/// Bitwise OR of the two validated operands.
	/// </summary>
	internal class UltraCalcFunctionBitOr : UltraCalcFunctionBitOperation
	{
		#region Overrides

		/// <summary>
		/// Example: 13 | 25 is 11101, which is 29.
		/// </summary>
		protected override long Evaluate( long value1, long value2 )
		{
			return value1 | value2;
		}

		#endregion	// Overrides

		#region Properties

		#region Name

		public override string Name
		{
			get { return "bitor"; }
		}

		#endregion	// Name

		#endregion	// Properties
	}

	#endregion	// UltraCalcFunctionBitOr

	#region UltraCalcFunctionBitXor

	/// <summary>
	/// Bitwise exclusive-or of the two validated operands.
	/// </summary>
	internal class UltraCalcFunctionBitXor : UltraCalcFunctionBitOperation
	{
		#region Overrides

		/// <summary>
		/// Example: 13 ^ 25 is 10100, which is 20.
		/// </summary>
		protected override long Evaluate( long value1, long value2 )
		{
			return value1 ^ value2;
		}

		#endregion	// Overrides

		#region Properties

		#region Name

		public override string Name
		{
			get { return "bitxor"; }
		}

		#endregion	// Name

		#endregion	// Properties
	}

	#endregion	// UltraCalcFunctionBitXor

	#region UltraCalcFunctionBitLShift

	/// <summary>
	/// Passes the value and shift amount unchanged to Shift, so a negative amount shifts right
	/// instead. Example: bitlshift(5, −2) gives 5 &gt;&gt; 2 = 1.
	/// </summary>
	internal class UltraCalcFunctionBitLShift : BuiltInFunctionBase
	{
		#region Overrides

		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			return CalcFunctionUtilities.CalculateTwoNumbers( numberStack, true, delegate( double v, double s)
				{
					return UltraCalcFunctionBitOperation.Shift( v, s );
				} );
		}

		#endregion	// Evaluate

		#endregion	// Overrides

		#region Properties

		#region Public Properties

		#region Name

		public override string Name
		{
			get { return "bitlshift"; }
		}

		#endregion	// Name

		#region MinArgs

		public sealed override int MinArgs
		{
			get { return 2; }
		}

		#endregion	// MinArgs

		#region MaxArgs

		public sealed override int MaxArgs
		{
			get { return 2; }
		}

		#endregion	// MaxArgs

		#endregion	// Public Properties

		#endregion	// Properties
	}

	#endregion	// UltraCalcFunctionBitLShift

	#region UltraCalcFunctionBitRShift

	/// <summary>
	/// Negates the shift amount before calling Shift. So bitrshift(20, 2) becomes Shift(20, −2) =
	/// 5, and a negative amount shifts left.
	/// </summary>
	internal class UltraCalcFunctionBitRShift : BuiltInFunctionBase
	{
		#region Overrides

		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			return CalcFunctionUtilities.CalculateTwoNumbers( numberStack, true, delegate( double v, double s )
				{
					return UltraCalcFunctionBitOperation.Shift( v, -s );
				} );
		}

		#endregion	// Evaluate

		#endregion	// Overrides

		#region Properties

		#region Public Properties

		#region Name

		public override string Name
		{
			get { return "bitrshift"; }
		}

		#endregion	// Name

		#region MinArgs

		public sealed override int MinArgs
		{
			get { return 2; }
		}

		#endregion	// MinArgs

		#region MaxArgs

		public sealed override int MaxArgs
		{
			get { return 2; }
		}

		#endregion	// MaxArgs

		#endregion	// Public Properties

		#endregion	// Properties
	}

	#endregion	// UltraCalcFunctionBitRShift

	#region UltraCalcFunctionFisher

	/// <summary>
	/// Fisher transformation, ln((1+d)/(1−d)) / 2, defined only on the open interval (−1, 1).
	/// </summary>
	internal class UltraCalcFunctionFisher : BuiltInFunctionBase
	{
		#region Overrides

		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			return CalcFunctionUtilities.CalculateOneNumber( numberStack, true, delegate( double d )
			{
				// Both endpoints are excluded because they would give a zero denominator or a log
				// of zero. Example: d = 0.5 gives ln(1.5/0.5)/2 = ln 3 / 2 ≈ 0.5493.
				if ( d <= -1 || d >= 1 )
					return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

				double returnValue = Math.Log( ( 1 + d ) / ( 1 - d ) ) / 2;

				return new ExcelCalcValue( returnValue );
			} );
		}

		#endregion	// Evaluate

		#endregion	// Overrides

		#region Properties

		#region Public Properties

		#region MinArgs

		public override int MinArgs
		{
			get { return 1; }
		}

		#endregion	// MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 1; }
		}

		#endregion	// MaxArgs

		#region Name

		public override string Name
		{
			get { return "fisher"; }
		}

		#endregion	// Name

		#endregion Public Properties

		#endregion	// Properties
	}

	#endregion UltraCalcFunctionFisher

	#region UltraCalcFunctionFisherInv

	/// <summary>
	/// Inverse of FISHER. tanh is defined for every real number, so no range check is needed.
	/// </summary>
	internal class UltraCalcFunctionFisherInv : BuiltInFunctionBase
	{
		#region Overrides

		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			return CalcFunctionUtilities.CalculateOneNumber( numberStack, true, delegate( double d )
				{
					// tanh maps any input back into (−1, 1). tanh(0.5493) ≈ 0.5, which undoes the
					// FISHER example.
					return new ExcelCalcValue( Math.Tanh( d ) );
				} );
		}

		#endregion	// Evaluate

		#endregion	// Overrides

		#region Properties

		#region Public Properties

		#region MinArgs

		public override int MinArgs
		{
			get { return 1; }
		}

		#endregion	// MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 1; }
		}

		#endregion	// MaxArgs

		#region Name

		public override string Name
		{
			get { return "fisherinv"; }
		}

		#endregion	// Name

		#endregion Public Properties

		#endregion	// Properties
	}

	#endregion UltraCalcFunctionFisherInv

	#region UltraCalcFunctionIfNa

	/// <summary>
	/// Two-argument function that yields the second argument when the first resolves to #N/A, and
	/// the resolved first argument otherwise.
	/// </summary>
	internal class UltraCalcFunctionIfNa : BuiltInFunctionBase
	{
		#region Overrides

		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			// The stack holds arguments in order, so the fallback (the second argument) is popped
			// before the tested value.
			ExcelCalcValue naValue = numberStack.Pop( );
			ExcelCalcValue value = numberStack.Pop( );
			object resolvedValue = value.GetResolvedValue( );
			// Only the NA code triggers the fallback. Other errors, such as #DIV/0!, pass through
			// as the result. The fallback is returned exactly as popped, without being resolved.
			if ( resolvedValue is ExcelCalcErrorValue && ( (ExcelCalcErrorValue)resolvedValue ).Code == ExcelCalcErrorCode.NA )
				return naValue;
			else
				return new ExcelCalcValue( resolvedValue );
		}

		#endregion	// Evaluate

		#endregion	// Overrides

		#region Properties

		#region Public Properties

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 2; }
		}

		#endregion	// MaxArgs

		#region MinArgs

		public override int MinArgs
		{
			get { return 2; }
		}

		#endregion	// MinArgs

		#region Name

		public override string Name
		{
			get { return "ifna"; }
		}

		#endregion	// Name

		#endregion Public Properties

		#endregion	// Properties
	}

	#endregion UltraCalcFunctionIfNa

	#region UltraCalcFunctionArabic

	/// <summary>
	/// Converts a Roman numeral string to an integer. It accepts an optional leading minus sign and
	/// letters in either case.
	/// </summary>
	[SuppressMessage( "Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This class is specialized and doesn't need to be simplified" )]
	internal class UltraCalcFunctionArabic : BuiltInFunctionBase
	{
		#region Overrides

		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			ExcelCalcValue roman = numberStack.Pop( );

			// The argument is read through ToString, so a number is handled as its text form.
			// Empty or whitespace-only text skips parsing and returns 0.
			string romanValue = roman.ToString( );
			int arabicValue = 0;

			if ( ! string.IsNullOrWhiteSpace(romanValue) )
			{
				romanValue = romanValue.Trim( );

				// Surrounding whitespace is trimmed first, so " -XIV " counts as negative. A
				// string that is only "-" returns #NUM!.
				bool negateResult = romanValue[ 0 ] == '-';
				if ( negateResult && romanValue.Length == 1 )
					return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

				int startReadingChars = negateResult ? 1 : 0;

				// Holds the largest letter value seen so far while scanning from the right, and it
				// only grows. A letter is added when it is at least this value and subtracted when
				// smaller, which covers subtractive pairs such as IV and CM.
				int prevDigitValue = 0;

				// parse the value of each letter, and account for subtraction
				for ( int i = romanValue.Length - 1; i >= startReadingChars; i-- )
				{
					char c = romanValue[ i ];

					int charValue = -1;
					// Any character other than the seven Roman letters, including an inner space
					// or a second minus sign, returns #VALUE! at once.
					switch ( c )
					{
						case 'm':
						case 'M':
						charValue = 1000;
						break;
						case 'd':
						case 'D':
						charValue = 500;
						break;
						case 'c':
						case 'C':
						charValue = 100;
						break;
						case 'l':
						case 'L':
						charValue = 50;
						break;
						case 'x':
						case 'X':
						charValue = 10;
						break;
						case 'v':
						case 'V':
						charValue = 5;
						break;
						case 'i':
						case 'I':
						charValue = 1;
						break;
						default:
						return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ) );
					}

					// Example: "MCMXC" read right to left goes C +100 (max 100), X −10 = 90, M
					// +1000 = 1090 (max 1000), C −100 = 990, M +1000 = 1990. Letter order is not
					// checked further, so "IIII" gives 4.
					arabicValue += ( prevDigitValue <= charValue ? charValue : -charValue );

					if ( charValue > prevDigitValue )
						prevDigitValue = charValue;
				}

				// The sign is applied only after the whole magnitude has been summed.
				if ( negateResult )
					arabicValue = -arabicValue;

			}

			return new ExcelCalcValue( arabicValue );
		}

		#endregion	// Evaluate

		#endregion	// Overrides

		#region Properties

		#region Public Properties

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 1; }
		}

		#endregion	// MaxArgs

		#region MinArgs

		public override int MinArgs
		{
			get { return 1; }
		}

		#endregion	// MinArgs

		#region Name

		public override string Name
		{
			get { return "arabic"; }
		}

		#endregion	// Name

		#endregion Public Properties

		#endregion	// Properties
	}

	#endregion UltraCalcFunctionArabic

	#region UltraCalcFunctionXor

	/// <summary>
	/// Logical exclusive-or over any number of arguments. The result is TRUE when an odd number of
	/// the values are true.
	/// </summary>
	internal class UltraCalcFunctionXor : BuiltInFunctionBase
	{
		#region Overrides

		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			int trueCount = 0;

			// The list comes from GetValueList and goes back through CacheValueList in the finally
			// block. It is handed back on every exit, including the early error returns.
			List<ExcelCalcValue> values = CalcFunctionUtilities.GetValueList( argumentCount );
			try
			{
				GetArgumentsInOrder( values, numberStack, argumentCount, true );

				// If no values were collected, the result is #VALUE! rather than FALSE.
				if ( values.Count == 0 )
					return new ExcelCalcValue( ( new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ) ) );

				for ( int i = 0; i < values.Count; i++ )
				{
					ExcelCalcValue value = values[ i ];

					// The first error value in argument order stops the loop and becomes the
					// result.
					if (value.IsError)
						return new ExcelCalcValue(value.ToErrorValue());

					bool asBool;

					// Text must parse with bool.TryParse, which accepts "True" or "False" in any
					// letter case. Any other text, including numbers in text form, returns
					// #VALUE!. Values that are not text go through ToBoolean.
					if (value.IsString)
					{
						if (false == bool.TryParse(value.ToString(), out asBool))
							return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
					}
					else
						asBool = value.ToBoolean();

					if ( asBool )
						trueCount++;
				}

				// Example: TRUE, FALSE, TRUE gives a trueCount of 2, so the result is FALSE. One
				// more TRUE makes the count 3 and the result TRUE.
				return new ExcelCalcValue( trueCount % 2 != 0 );
			}
			finally
			{
				CalcFunctionUtilities.CacheValueList( values );
			}
		} 

		#endregion	// Evaluate

		#endregion	// Overrides

		#region Properties

		#region Public Properties

		#region MinArgs

		public override int MinArgs
		{
			get { return 1; }
		}

		#endregion	// MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			// No upper limit on the number of arguments.
			get { return int.MaxValue; }
		}

		#endregion	// MaxArgs

		#region Name

		public override string Name
		{
			get { return "xor"; }
		}

		#endregion	// Name

		#endregion Public Properties

		#endregion	// Properties

		#region Protected Internal Methods

		#region DoesParameterAllowIntermediateResultArray

		/// <summary>
		/// Indicates that the parameter will resolve reference regions.
		/// </summary>
		/// <param name="parameterIndex">The zero-based index of the parameter that being queried.</param>
		/// <param name="isCreatedFromRegionReference">Indicates that the argument is a reference that resolves to a region.</param>
		/// <returns>True if the parameter accepts arrays that are the result of another formula, otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			// Returns true for arrays produced by other formulas and false when the argument was
			// built from a region reference.
			return !isCreatedFromRegionReference;
		}

		#endregion	// DoesParameterAllowIntermediateResultArray

		#endregion	// Protected Internal Methods
	}

	#endregion UltraCalcFunctionXor

	#region UltraCalcFunctionSkew

	/// <summary>
	/// Sample skewness; the shared static Skew also serves SKEW.P.
	/// </summary>
	[SuppressMessage( "Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This class is specialized and doesn't need to be simplified" )]
	internal class UltraCalcFunctionSkew : BuiltInFunctionBase
	{
		#region Overrides

		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			return Skew( numberStack, argumentCount, true );
		}

		#endregion	// Evaluate

		#endregion	// Overrides

		#region Properties

		#region Public Properties

		#region MinArgs

		public override int MinArgs
		{
			get { return 1; }
		}

		#endregion	// MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return int.MaxValue; }
		}

		#endregion	// MaxArgs

		#region Name

		public override string Name
		{
			get { return "skew"; }
		}

		#endregion	// Name

		#endregion Public Properties

		#endregion	// Properties

		#region Internal Methods

		/// <summary>
		/// Sums the cubed standardized deviations and scales the sum by n/((n−1)(n−2)) when
		/// isSamplePopulation is true, or by 1/n otherwise. The standard deviation comes from StDev
		/// with the same flag. The order of steps matters: Mean needs the sum, DevSq needs the
		/// mean, and StDev needs DevSq.
		/// </summary>
		internal static ExcelCalcValue Skew( ExcelCalcNumberStack numberStack, int argumentCount, bool isSamplePopulation )
		{
			return CalcFunctionUtilities.Calculate( numberStack, argumentCount, CalcArgumentFlags.Normal, delegate( List<double> values )
			{
				// Fewer than three numbers return #DIV/0! for both the sample and the population
				// form. The sample factor would divide by n − 2.
				if ( values.Count < 3 )
					return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Div ) );

				double sum = CalcFunctionUtilities.Sum( values );

				double average = CalcFunctionUtilities.Mean( values.Count, sum );

				double devSq = CalcFunctionUtilities.DevSq( values, average );

				double standardDeviation = CalcFunctionUtilities.StDev( devSq, values.Count, isSamplePopulation );

				// When all values are equal the standard deviation is zero, and every standardized
				// term would divide by zero, so #DIV/0! is returned instead.
				if ( standardDeviation == 0 )
					return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Div ) );

				double cubedSum = 0;
				for ( int i = 0; i < values.Count; i++ )
				{
					double measurement = ( values[ i ] - average ) / standardDeviation;
					cubedSum += measurement * measurement * measurement;
				}

				// Writing n − 2.0 makes the denominator a double, so n / (...) is not integer
				// division. For n = 3 the sample factor is 3 / (2 × 1) = 1.5 and the population
				// factor is 1/3.
				double calculationBeforeSum = isSamplePopulation ? ( values.Count / ( ( values.Count - 1 ) * ( values.Count - 2.0 ) ) ) : ( 1.0 / values.Count );
				
				// Example: for 1, 2, 3 the deviations are −1, 0 and 1, so the cubes cancel,
				// cubedSum is 0 and the skew is 0 under either factor.
				return new ExcelCalcValue( calculationBeforeSum * cubedSum );
			} );
		}
		#endregion	// Internal Methods
	}

	#endregion	// UltraCalcFunctionSkew

	#region UltraCalcFunctionSkew_P

	/// <summary>
	/// Population skewness: the same computation with isSamplePopulation false, which selects the
	/// 1/n factor.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="This class is specialized and doesn't need to be simplified")]
	internal class UltraCalcFunctionSkew_P : BuiltInFunctionBase
	{
		#region Overrides

		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return UltraCalcFunctionSkew.Skew(numberStack, argumentCount, false);
		} 

		#endregion	// Evaluate

		#endregion	// Overrides

		#region Properties

		#region Public Properties

		#region Name

		public override string Name
		{
			get { return "skew.p"; }
		}

		#endregion	// Name

		#region MaxArgs

		public override int MaxArgs
		{
			get { return Int32.MaxValue; }
		}

		#endregion	// MaxArgs

		#region MinArgs

		public override int MinArgs
		{
			get { return 1; }
		}

		#endregion	// MinArgs

		#endregion	// Public Properties

		#endregion	// Properties
    }

	#endregion	// UltraCalcFunctionSkew_P

	#region UltraCalcFunctionClean

	/// <summary>
	/// Removes control characters from text: every char with code 0–31, plus the five codes listed
	/// in the switch.
	/// </summary>
	internal class UltraCalcFunctionClean : BuiltInFunctionBase
	{
		#region Base Class Overrides

		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			ExcelCalcValue value = numberStack.Pop( );
			// An error argument is returned as is, without being converted to text.
			if ( value.IsError )
				return value;

			string asString = value.ToString( );
			
			if ( ! string.IsNullOrEmpty(asString) )
			{
				// The builder is created only when the first removable char is found, so text with
				// nothing to remove is returned without copying.
				StringBuilder stringBuilder = null;

				bool removeChar = false;
				for ( int i = 0; i < asString.Length; i++ )
				{
					char ch = asString[ i ];

					// all chars 0-31
					if ( ch <= 31 )
						removeChar = true;
					else
						switch ( (int)ch )
						{
							case 0x81:
							case 0x8d:
							case 0x8f:
							case 0x90:
							case 0x9d:
								removeChar = true;
								break;
							default:
								removeChar = false;
								break;
						}

					// Example: for "a\tb", the tab at i = 1 creates the builder holding "a" and is
					// skipped, then "b" is appended, giving "ab".
					if ( removeChar )
					{
						if ( stringBuilder == null )
						{
							// Capacity is length − 1 because at least the current char is dropped.
							// The chars before it, all kept, are copied in one Append.
							stringBuilder = new StringBuilder( asString.Length - 1 );
							if ( i > 0 )
								stringBuilder.Append( asString, 0, i );
						}
					}
					else if ( stringBuilder != null )
						stringBuilder.Append( ch );
				}

				if ( stringBuilder != null )
					asString = stringBuilder.ToString( );
			}

			return new ExcelCalcValue(asString);
		}

		#endregion	// Evaluate

		#region Properties

		#region Public Properties

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 1; }
		}

		#endregion	// MaxArgs

		#region MinArgs

		public override int MinArgs
		{
			get { return 1; }
		}

		#endregion	// MinArgs

		#region Name

		public override string Name
		{
			get { return "clean"; }
		}

		#endregion	// Name

		#endregion Public Properties

		#endregion	// Properties

		#endregion	// Base Class Overrides
	}

	#endregion UltraCalcFunctionClean

	#region UltraCalcFunctionBase

	/// <summary>
	/// Converts a non-negative integer to text in base 2–36, padding on the left with zeros to an
	/// optional minimum length.
	/// </summary>
	internal class UltraCalcFunctionBase : BuiltInFunctionBase
	{
		/// <summary>
		/// Exclusive upper bound on the number; values at or above it return #NUM!.
		/// </summary>
		private const long MaxNumber = 9007199254740990;

		#region Overrides

		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			// The optional third argument sits on top of the stack, so it is popped only when
			// three were passed. The base and the number follow in reverse order.
			ExcelCalcValue minDigits = null;
			if ( argumentCount == 3 )
				minDigits = numberStack.Pop( );

			ExcelCalcValue convertToBase = numberStack.Pop( );
			ExcelCalcValue strToConvert = numberStack.Pop( );

			// Errors are reported in argument order: number, then base, then minimum length.
			if ( strToConvert.IsError )
				return new ExcelCalcValue( strToConvert.ToErrorValue( ) );

			if ( convertToBase.IsError )
				return new ExcelCalcValue( convertToBase.ToErrorValue( ) );

			if ( minDigits != null && minDigits.IsError )
				return new ExcelCalcValue( minDigits.ToErrorValue( ) );

			long baseValue = strToConvert.ToInt64(  );

			long useBase = convertToBase.ToInt64( );

			// Without a third argument the minimum length is 1, so a zero input still produces "0"
			// through the padding step below.
			int useMinDigits = minDigits == null ? 1 : minDigits.ToInt( );

			if ( baseValue < 0 || baseValue >= MaxNumber )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

			// Base must be between 2 and 36.
			if ( useBase < 2 || useBase > 36 )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

			// A minimum length of 0 is allowed; anything above 255 returns #NUM!.
			if ( useMinDigits < 0 || useMinDigits > 255 )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

			StringBuilder returnValue = new StringBuilder( );

			long baseAsLong = useBase;
			// Each pass takes the lowest digit as the remainder, removes it and divides by the
			// base, prepending digits so the text reads most significant first. Example: 255 in
			// base 16 gives 255 % 16 = 15 ('F'), then (255 − 15)/16 = 15 (another 'F'), so the
			// result is "FF".
			while ( baseValue > 0 )
			{
				long modValue = baseValue % baseAsLong;

				baseValue -= modValue;

				// Remainders below 10 map upward from code 48 ('0'). Remainders 10 to 35 map from
				// 55 + 10 = 65 ('A') upward, so 15 becomes 'F' and 35 becomes 'Z'.
				char baseChar;

				// 0 - 9
				if ( modValue < 10 )
					baseChar = (char)( 48 + modValue );
				else
					// A - Z
					baseChar = (char)( 55 + modValue );
				
				returnValue.Insert( 0, baseChar );

				// After the subtraction, baseValue is a multiple of the base, so this division
				// leaves no fraction for Floor to drop.
				baseValue = (long)Math.Floor( (double)baseValue / (double)baseAsLong );
			}

			// Example: base(5, 2, 8) gives "101" from the loop, and five zeros are inserted to
			// make "00000101". Longer results are never cut.
			if ( returnValue.Length < useMinDigits )
				returnValue.Insert( 0, new string( '0', useMinDigits - returnValue.Length ) );


			return new ExcelCalcValue( returnValue.ToString( ) );
		}

		#endregion	// Evaluate

		#endregion	// Overrides

		#region Properties

		#region Public Properties

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 3; }
		}

		#endregion	// MaxArgs

		#region MinArgs

		public override int MinArgs
		{
			get { return 2; }
		}

		#endregion	// MinArgs

		#region Name

		public override string Name
		{
			get { return "base"; }
		}

		#endregion	// Name

		#endregion Public Properties

		#endregion	// Properties
	}

	#endregion UltraCalcFunctionBase

	#region UltraCalcFunctionDecimal

	/// <summary>
	/// Parses text as a number in base 2–36, where letters in either case are the digits 10–35.
	/// </summary>
	[SuppressMessage("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily", Justification = "We set the value of i explictly here for readability")]
	internal class UltraCalcFunctionDecimal : BuiltInFunctionBase
	{
		private const long MaxNumber = 9007199254740990;

		#region Overrides

		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			ExcelCalcValue convertToBase = numberStack.Pop( );
			ExcelCalcValue strToConvert = numberStack.Pop( );

			if ( strToConvert.IsError )
				return new ExcelCalcValue( strToConvert.ToErrorValue( ) );

			if ( convertToBase.IsError )
				return new ExcelCalcValue( convertToBase.ToErrorValue( ) );

			string stringValue = strToConvert.ToString( );

			long useBase = convertToBase.ToInt64( );

			// Length is checked before the base, so an overlong string with an invalid base
			// reports #VALUE! rather than #NUM!.
			if ( stringValue.Length > 255 )
				return new ExcelCalcValue( ( new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ) ) );

			// Base must be between 2 and 36.
			if ( useBase < 2 || useBase > 36 )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

			// Chooses the accumulator type. When base^length exceeds long.MaxValue, the positional
			// weights could overflow a long, so the digits are summed in doubles. Example: 13
			// characters in base 36 give 36^13 ≈ 1.7e20 and take the double path, while 15
			// characters in base 16 give 16^15 ≈ 1.15e18 and stay in longs.
			if ( Math.Pow( (double)useBase, (double)stringValue.Length ) > (double)long.MaxValue )
			{
				// deal with double
				double mod = 1;
				double retVal = 0;

				// as we read characters past the mandatory ones, we process them and add values
				// to retVal which is the result of the conversion
				for ( int i = stringValue.Length - 1; i >= 0; i-- )
				{
					char ch = stringValue[ i ];

					// represents the value of a given letter depending on its position, e.g.
					// character 0 and first base (3) => 0*3^0
					// character A and second base (10) => 10*10^1
					int currentCharacter;

					// 0-9	
					if ( '0' <= ch && ch <= '9' )
						currentCharacter = ch - '0';
					else if ( 'a' <= ch && ch <= 'z' )
						currentCharacter = ch - 'a' + 10;
					else if ( 'A' <= ch && ch <= 'Z' )
						currentCharacter = ch - 'A' + 10;
					else
						currentCharacter = int.MaxValue;

    				// Characters that are not digits or letters get int.MaxValue, which always
    				// fails this test. They return #NUM!, just as a digit too large for the base
    				// does, such as '9' in base 8.
    				if ( currentCharacter >= useBase )
						return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

					retVal = retVal + ( mod * currentCharacter );
					mod = mod * useBase;
				}

				return new ExcelCalcValue( retVal );
			}
			else
			{
				// Same loop as the double branch: the rightmost character has weight 1, and the
				// weight is multiplied by the base after each digit. Example: "FF" in base 16
				// gives 15 × 1 + 15 × 16 = 255.
				long mod = 1;
				long retVal = 0;

				// as we read characters past the mandatory ones, we process them and add values
				// to retVal which is the result of the conversion
				for ( int i = stringValue.Length - 1; i >= 0; i-- )
				{
					char ch = stringValue[ i ];

					// represents the value of a given letter depending on its position, e.g.
					// character 0 and first base (3) => 0*3^0
					// character A and second base (10) => 10*10^1
					int currentCharacter;

					// 0-9	
					if ( '0' <= ch && ch <= '9' )
						currentCharacter = ch - '0';
					else if ( 'a' <= ch && ch <= 'z' )
						currentCharacter = ch - 'a' + 10;
					else if ( 'A' <= ch && ch <= 'Z' )
						currentCharacter = ch - 'A' + 10;
					else
						currentCharacter = int.MaxValue;

					if ( currentCharacter >= useBase )
						return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

					retVal = retVal + ( mod * currentCharacter );
					mod = mod * useBase;
				}

				return new ExcelCalcValue( retVal );
			}
			
		}

		#endregion	// Evaluate

		#endregion	// Overrides

		#region Properties

		#region Public Properties

		#region MinArgs

		public override int MinArgs
		{
			get { return 2; }
		}

		#endregion	// MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 2; }
		}

		#endregion	// MaxArgs

		#region Name

		public override string Name
		{
			get { return "decimal"; }
		}

		#endregion	// Name

		#endregion Public Properties

		#endregion	// Properties
	}

	#endregion UltraCalcFunctionDecimal

	#region UltraCalcFunctionStandardize

	/// <summary>
	/// Returns the z-score (x − mean) / stDev.
	/// </summary>
	internal class UltraCalcFunctionStandardize : BuiltInFunctionBase
	{
		#region Overrides

		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			return CalcFunctionUtilities.CalculateThreeNumbers( numberStack, true, delegate( double x, double mean, double stDev )
				{
					// A zero or negative standard deviation returns #NUM!, which also rules out
					// dividing by zero. Example: x = 42, mean = 40 and stDev = 1.5 give 2 / 1.5 ≈
					// 1.3333.
					if (stDev <= 0)
						return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) ); 

					return new ExcelCalcValue((x - mean)/stDev);
                } );
		}

		#endregion	// Evaluate

		#endregion	// Overrides

		#region Properties

		#region Public Properties

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 3; }
		}

		#endregion	// MaxArgs

		#region MinArgs

		public override int MinArgs
		{
			get { return 3; }
		}

		#endregion	// MinArgs

		#region Name

		public override string Name
		{
			get { return "standardize"; }
		}

		#endregion	// Name

		#endregion Public Properties

		#endregion	// Properties
	}

	#endregion UltraCalcFunctionStandardize

	#region UltraCalcFunctionEffect

	/// <summary>
	/// Effective annual rate from a nominal rate compounded npery times a year: (1 + r/n)^n − 1.
	/// </summary>
	internal class UltraCalcFunctionEffect : BuiltInFunctionBase
	{
		#region Overrides

		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			return CalcFunctionUtilities.CalculateTwoNumbers( numberStack, false, delegate( double nominal_rate, double npery )
				{
					// npery is truncated toward zero before use, so 4.9 compounds 4 times. A value
					// below 1 after truncation returns #NUM!, as does a rate of zero or less.
					int intNper = (int)npery;
					double doubleNper = (double)intNper;
					if ( nominal_rate <= 0 || doubleNper < 1 )
						return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

                    // Example: r = 0.0525 and n = 4 give 1.013125^4 − 1 ≈ 0.053543.
                    double returnValue = Math.Pow(1 + (nominal_rate / doubleNper), doubleNper) - 1;
					return new ExcelCalcValue( returnValue );
                } );
		}

		#endregion	// Evaluate

		#endregion	// Overrides

		#region Properties

		#region Public Properties

		#region MinArgs

		public override int MinArgs
		{
			get { return 2; }
		}

		#endregion	// MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 2; }
		}

		#endregion	// MaxArgs

		#region Name

		public override string Name
		{
			get { return "effect"; }
		}

		#endregion	// Name

		#endregion Public Properties

		#endregion	// Properties
	}

	#endregion UltraCalcFunctionEffect

	#region UltraCalcFunctionNominal

	/// <summary>
	/// Inverse of EFFECT: the nominal rate n × ((1 + effect)^(1/n) − 1), with the same truncation
	/// of npery and the same #NUM! checks.
	/// </summary>
	internal class UltraCalcFunctionNominal : BuiltInFunctionBase
	{
		#region Overrides

		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			return CalcFunctionUtilities.CalculateTwoNumbers( numberStack, false, delegate( double effect_rate, double npery )
				{
                    int intNper = (int)npery;
                    double doubleNper = (double)intNper;
					if ( effect_rate <= 0 || doubleNper < 1 )
						return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

					// Example: effect = 0.053543 and n = 4 give back about 0.0525, undoing the
					// EFFECT example.
					double returnValue = ( Math.Pow( effect_rate + 1, 1 / doubleNper ) - 1 ) * doubleNper;
					return new ExcelCalcValue( returnValue );
                } );
		}

		#endregion	// Evaluate

		#endregion	// Overrides

		#region Properties

		#region Public Properties

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 2; }
		}

		#endregion	// MaxArgs

		#region MinArgs

		public override int MinArgs
		{
			get { return 2; }
		}

		#endregion	// MinArgs

		#region Name

		public override string Name
		{
			get { return "nominal"; }
		}

		#endregion	// Name

		#endregion Public Properties

		#endregion	// Properties
	}

	#endregion UltraCalcFunctionNominal

	#region UltraCalcFunctionRRI

	/// <summary>
	/// Equivalent growth rate per period over nper periods from pv to fv: (fv/pv)^(1/nper) − 1.
	/// </summary>
	internal class UltraCalcFunctionRRI : BuiltInFunctionBase
	{
		#region Overrides

		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			return CalcFunctionUtilities.CalculateThreeNumbers( numberStack, true, delegate( double nper, double pv, double fv )
			{
            	// Only nper is range-checked. Zero or negative periods return #NUM! before 1/nper
            	// is formed.
            	if (nper <= 0)
					return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

                // Example: nper = 2, pv = 100 and fv = 121 give 1.21^(1/2) − 1 = 0.1.
                double returnValue = Math.Pow(fv / pv, 1 / nper) - 1;
				return new ExcelCalcValue(returnValue);
                } );		
		}

		#endregion	// Evaluate

		#endregion	// Overrides

		#region Properties

		#region Public Properties

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 3; }
		}

		#endregion	// MaxArgs

		#region MinArgs

		public override int MinArgs
		{
			get { return 3; }
		}

		#endregion	// MinArgs

		#region Name

		public override string Name
		{
			get { return "rri"; }
		}

		#endregion	// Name

		#endregion Public Properties

		#endregion	// Properties
	}

	#endregion UltraCalcFunctionRRI

	#region UltraCalcFunctionPDuration

	/// <summary>
	/// Number of periods needed for pv to grow to fv at a given rate per period: (ln fv − ln pv) /
	/// ln(1 + rate).
	/// </summary>
	internal class UltraCalcFunctionPDuration : BuiltInFunctionBase
	{
		#region Overrides

		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			return CalcFunctionUtilities.CalculateThreeNumbers( numberStack, true, delegate( double rate, double pv, double fv )
			{
				// All three inputs must be positive so that both logarithms are defined and ln(1 +
				// rate) is above zero; otherwise the result is #NUM!.
				if (rate <= 0 || pv <= 0 || fv <= 0)
					return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

				// Example: rate = 0.1, pv = 100 and fv = 121 give ln(1.21) / ln(1.1) = 2.
				double returnValue = (Math.Log(fv) - Math.Log(pv)) / Math.Log(1 + rate);
                return new ExcelCalcValue(returnValue);
				    
                } );		
		}

		#endregion	// Evaluate

		#endregion	// Overrides

		#region Properties

		#region Public Properties

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 3; }
		}

		#endregion	// MaxArgs

		#region MinArgs

		public override int MinArgs
		{
			get { return 3; }
		}

		#endregion	// MinArgs

		#region Name

		public override string Name
		{
			get { return "pduration"; }
		}

		#endregion	// Name

		#endregion Public Properties

		#endregion	// Properties
	}

	#endregion UltraCalcFunctionPDuration

	#region UltraCalcFunctionDays

	/// <summary>
	/// Whole days between two dates given as serial numbers or date text, with the end date as the
	/// first argument.
	/// </summary>
	internal class UltraCalcFunctionDays : BuiltInFunctionBase
	{
		#region Overrides

		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			// The end date is the first argument, so it is popped second; date2Value holds the
			// start.
			ExcelCalcValue date2Value = numberStack.Pop( );
			ExcelCalcValue date1Value = numberStack.Pop( );

			double date1;
			// Text is parsed with the value's own culture, and unparsable text returns #VALUE!. A
			// parsed date is converted to a serial for the value's workbook. A null conversion
			// becomes −1, so the range check below rejects it with #NUM!.
			if ( date1Value.IsString )
			{
				DateTime dateTime;
				if ( !date1Value.ToDateTimeHelper( date1Value.Culture, out dateTime, true, false ) )
					return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ) );

				double? resultDate = ExcelCalcValue.DateTimeToExcelDate( date1Value.Workbook, dateTime );

				date1 = (double)( resultDate.HasValue ? resultDate : -1 );
			}
			else
				date1 = date1Value.ToDouble( );

			double date2;
			if ( date2Value.IsString )
			{
				DateTime dateTime;
				if ( ! date2Value.ToDateTimeHelper( date2Value.Culture, out dateTime, true, false ) )
					return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ) );

				double? resultDate = ExcelCalcValue.DateTimeToExcelDate( date2Value.Workbook, dateTime );

				date2 = (double)( resultDate.HasValue ? resultDate : -1 );
			}
			else
				date2 = date2Value.ToDouble( );

			// Serials below 0 or at or above 2958466 return #NUM!. This check runs only after both
			// arguments are converted, so an unparsable text argument reports #VALUE! first.
			if ( date1 < 0 || date1 >= 2958466 || date2 < 0 || date2 >= 2958466 )
				return new ExcelCalcValue( ( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) ) );

			// Both serials are floored before subtracting, so time-of-day fractions are ignored
			// and the result is end (the first argument) minus start. Example: 45.9 and 40.1 give
			// 45 - 40 = 5.
			double returnValue = Math.Floor( date1 ) - Math.Floor( date2 );

			return new ExcelCalcValue( returnValue );
		}

		#endregion	// Evaluate

		#endregion	// Overrides

		#region Properties

		#region Public Properties

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 2; }
		}

		#endregion	// MaxArgs

		#region MinArgs

		public override int MinArgs
		{
			get { return 2; }
		}

		#endregion	// MinArgs

		#region Name

		public override string Name
		{
			get { return "days"; }
		}

		#endregion	// Name

		#endregion Public Properties

		#endregion	// Properties
	}

	#endregion UltraCalcFunctionDays

	#region UltraCalcFunctionYearFrac

	/// <summary>
	/// Fraction of a year between two dates under one of five day-count bases, rounded for display.
	/// </summary>
	internal class UltraCalcFunctionYearFrac : BuiltInFunctionBase
	{
		#region Overrides

		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			// The optional basis is on top of the stack, so it is popped only when three arguments
			// were passed, before the end and start dates.
			ExcelCalcValue basisValue = argumentCount == 3 ? numberStack.Pop( ) : null;

			ExcelCalcValue endDateValue = numberStack.Pop( );

			ExcelCalcValue startDateValue = numberStack.Pop( );

			DateTime startDate;
			// Date conversion here uses the stack's culture and reports failure as #NUM!, whereas
			// DAYS reports unparsable text as #VALUE!.
			if (!startDateValue.ToDateTimeHelper(numberStack.Culture, out startDate, false, true))
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

			DateTime endDate;
			if ( !endDateValue.ToDateTimeHelper( numberStack.Culture, out endDate, false, true ))
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

			// A missing basis means 0. Anything outside 0–4 returns #NUM! before the cast to
			// DayCountBasis.
			int basis = basisValue == null ? 0 : basisValue.ToInt32( );

			if ( basis < 0 || basis > 4 )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

			// The dates go to CalcDateUtilities.YearFrac in argument order, and its result is
			// passed through RoundToExcelDisplayValue before being wrapped.
			double returnValue = CalcDateUtilities.YearFrac(startDate, endDate, (DayCountBasis)basis);

			return new ExcelCalcValue( MathUtilities.RoundToExcelDisplayValue(returnValue) );
		}

		#endregion	// Evaluate

		#endregion	// Overrides

		#region Properties

		#region Public Properties

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 3; }
		}

		#endregion	// MaxArgs

		#region MinArgs

		public override int MinArgs
		{
			get { return 2; }
		}

		#endregion	// MinArgs

		#region Name

		public override string Name
		{
			get { return "yearfrac"; }
		}

		#endregion	// Name

		#endregion Public Properties

		#endregion	// Properties
	}
	#endregion UltraCalcFunctionYearFrac	
}
