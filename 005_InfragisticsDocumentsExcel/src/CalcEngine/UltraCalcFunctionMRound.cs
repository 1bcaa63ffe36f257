/*
 * Implements MROUND, which rounds a number to the nearest multiple of a second value. Evaluate
 * pops the multiple and then the number, and returns #NUM! when their signs are opposite. It hands
 * the arithmetic to the static MRound helper.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	#pragma warning disable
	internal class UltraCalcFunctionMRound : BuiltInFunctionBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			ExcelCalcValue vMultiple = numberStack.Pop();
			if ( vMultiple.IsError )
				return new ExcelCalcValue( vMultiple.ToErrorValue() );
			double multiple = vMultiple.ToDouble();

			ExcelCalcValue vNumber = numberStack.Pop();
			if ( vNumber.IsError )
				return new ExcelCalcValue( vNumber.ToErrorValue() );
			double number = vNumber.ToDouble();

			// Only strictly opposite signs fail, so a zero on either side passes this check.
			if ( ( number < 0 && multiple > 0 )
				|| ( number > 0 && multiple < 0 ) )
			{
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );
			}

			double result = MRound(number, multiple);

			return new ExcelCalcValue( result );
		}

		#endregion //Evaluate

		#region Properties

		public override string Name
		{
			get { return "mround"; }
		}

		public override int MinArgs
		{
			get { return 2; }
		}

		public override int MaxArgs
		{
			get { return 2; }
		}

		internal static double MRound( double number, double multiple )
		{
			double div = number / multiple;

			// Check for repeating or invalid.
			//
			if (double.IsInfinity(div) || double.IsNaN(div))
				return 0;

			// Adding 0.5 and then flooring rounds the quotient half upward. For example, MRound(7,
			// 3) gives 2.33 + 0.5 = 2.83, which floors to 2, so the result is 6. A zero multiple
			// makes the quotient infinite or NaN, and the check above returns 0.
			div = div + 0.5d;
			div = Math.Floor(div);
			return div * multiple;
		}

		#endregion //Properties

		#region DoesParameterAllowIntermediateResultArray

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			// If the value was referring to a cell we'll deference it into array
			// since we need it in our raw form.
			// 
			return !isCreatedFromRegionReference;
		}

		#endregion //DoesParameterAllowIntermediateResultArray
	}

	#pragma warning restore
}
