using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// RoundUp
	/// </summary>
	#pragma warning disable
	internal class UltraCalcFunctionRoundUp : BuiltInFunctionBase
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

			// already encodes number into positive
			//
			int sign =  number>=0 ? 1 : -1;
			// Ceiling is applied to the absolute value and the sign is put back afterward, so
			// rounding is away from zero: -4.11 with 1 digit gives -4.2.
			number = Math.Abs( number );

			// Excel does the rounding based on the display value which is
			// using 11 significant digits by default. so we need to convert
			// the value up to the 'extended precision', do the rounding and
			// then round the result back to 11 digits 
			//
			// so 4.125 with 1 round results in 4.2 in excel but 4.1~~9999999999
			// even though it is < 4.125, since the 11 significant digits
			// results in 4.2
			double factor = Math.Pow( 10, numDigits );

			// Round it to the display precision before we round up.
			//
			number *= factor;
			// Display rounding must come before Ceiling, or noise such as 41.0000000001 would be
			// pushed up to 42.
			number = MathUtilities.RoundToExcelDisplayValue( number );
			number = Math.Ceiling( number );
			number /= factor;
			// The sign is restored before the final display rounding, so that rounding sees the
			// true signed value.
			number *= sign;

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
			get { return "roundup"; }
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
