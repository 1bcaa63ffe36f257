using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// RoundDown
	/// </summary>
	#pragma warning disable
	internal class UltraCalcFunctionRoundDown : BuiltInFunctionBase
	{
		#region Evaluate

		/// <summary>
		/// Digits are popped before the number because arguments come off the stack last to first.
		/// </summary>
		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			ExcelCalcValue vNumDigits = numberStack.Pop();
			if ( vNumDigits.IsError )
				return new ExcelCalcValue( vNumDigits.ToErrorValue() );
			int numDigits = vNumDigits.ToInt();

			// do not let Double be used in rounding
			//
			ExcelCalcValue vNumber = numberStack.Pop();
			if ( vNumber.IsError )
				return new ExcelCalcValue( vNumber.ToErrorValue() );
			double number = vNumber.ToDouble();

			// (nOfDigits>0) results in rounding off
			// (nOfDigits<0) results in rounding up to the left of the decimal

			// Excel does the rounding based on the display value which is
			// using 11 significant digits by default. so we need to convert
			// the value up to the 'extended precision', do the rounding and
			// then round the result back to 11 digits 
			//
			// so 4.125 with 1 round results in 4.2 in excel but 4.1~~9999999999
			// even though it is < 4.125, since the 11 significant digits
			// results in 4.2
			int decimals = numDigits; // used for rounding below
			// A negative digit count gives a fraction factor, so the truncation works left of the
			// decimal point. For example -2 gives 0.01, and 1234 becomes 12.34, then 12, then
			// 1200.
			double factor = System.Math.Pow( 10, decimals );

			// Round it to the display precision before we round down.
			//
			number *= factor;
			// Rounding to display precision before truncating stops a value held as 412.4999999
			// from dropping a digit it is shown as having.
			number = MathUtilities.RoundToExcelDisplayValue( number );
			// Truncation moves toward zero, so negatives round toward zero too: -4.19 with 1 digit
			// gives -4.1.
			number = MathUtilities.Truncate( number );
			number /= factor;
			// The second rounding removes binary noise that the division adds.
			number = MathUtilities.RoundToExcelDisplayValue( number );

			// do not leave -0.0
			if ( number == 0 )
				number = 0;

			return new ExcelCalcValue( number );
		}

		#endregion //Evaluate

		#region Properties

		public override string Name
		{
			get { return "rounddown"; }
		}

		public override int MinArgs
		{
			get { return 2; }
		}

		public override int MaxArgs
		{
			get { return 2; }
		}

		#endregion //Properties

		#region DoesParameterAllowIntermediateResultArray

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			// We should always let intermediate results be used. We'll do the exception and error
			// checking below. This will be consistent with the other functions that round.
			//
			return true;
		}

		#endregion //DoesParameterAllowIntermediateResultArray
	}
	#pragma warning restore
}
