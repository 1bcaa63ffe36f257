/*
 * Implements ERF with one or two arguments. With one it returns erf of the single limit; with two
 * it returns erf of the upper limit minus erf of the lower.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionErf : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			double upper_limit = 0;
			ExcelCalcValue upper = null;
			// The optional upper limit was pushed last, so it is popped before the lower limit.
			if (argumentCount == 2)
			{
				upper = numberStack.Pop();
			}

			// get lower limit
			ExcelCalcValue lowerPop = numberStack.Pop();
			// The lower limit is checked first, so its error wins when both arguments are errors.
			if (lowerPop.IsError) return new ExcelCalcValue( lowerPop.ToErrorValue() );
			// A boolean limit is rejected with a Value error rather than converted to 0 or 1.
			if (lowerPop.IsBoolean) return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ) );

			if (argumentCount == 2)
			{
				if (upper.IsError) return new ExcelCalcValue( upper.ToErrorValue() );
				if (upper.IsBoolean) return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ) );
				upper_limit = upper.ToDouble();
			}

			double lowerLimit = lowerPop.ToDouble();
			double result = ErfUtils.erf( lowerLimit );
			// With limits 0 and 1 the result is erf(1) minus erf(0), which is just erf(1) because
			// erf(0) is 0.
			if (argumentCount == 2)
			{
				result = ErfUtils.erf( upper_limit ) - result;
			}

			return new ExcelCalcValue( result );
		}

		public override string Name
		{
			get { return "erf"; }
		}

		#region MinArgs

		public override int MinArgs
		{
			get { return 1; }
		}

		#endregion MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 2; }
		}

		#endregion MaxArgs
	}
}
