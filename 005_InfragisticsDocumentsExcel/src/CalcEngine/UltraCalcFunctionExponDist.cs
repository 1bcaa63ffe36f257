/*
 * Implements EXPONDIST. It pops the cumulative flag, lambda and x, returns the first error found
 * checking x, then lambda, then the flag, and yields 1 - e^(-λx) when cumulative or λe^(-λx)
 * otherwise.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionExponDist : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			ExcelCalcValue boolPop = numberStack.Pop();
			ExcelCalcValue lambdaPop = numberStack.Pop();
			ExcelCalcValue xPop = numberStack.Pop();

			if (xPop.IsError)
			{
				return new ExcelCalcValue( xPop.ToErrorValue() );
			}
			if (lambdaPop.IsError)
			{
				return new ExcelCalcValue( lambdaPop.ToErrorValue() );
			}
			if (boolPop.IsError)
			{
				return new ExcelCalcValue( boolPop.ToErrorValue() );
			}

			double x = xPop.ToDouble();
			double lambda = lambdaPop.ToDouble();
			bool bCumulative = boolPop.ToBoolean();

			// Negative x or a lambda of zero or less gives Num, while an x of exactly 0 is
			// accepted.
			if (x < 0 || lambda <= 0)
			{
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );
			}

			double temp = System.Math.Exp( -x * lambda );
			// With x = 1 and lambda = 2, temp is e^-2 ≈ 0.1353, so the cumulative result is 0.8647
			// and the density is 0.2707.
			double result = bCumulative ? 1 - temp : (lambda * temp);

			return new ExcelCalcValue( result );
		}

		public override string Name
		{
			get { return "expondist"; }
		}

		#region MinArgs

		public override int MinArgs
		{
			get { return 3; }
		}

		#endregion MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 3; }
		}

		#endregion MaxArgs
	}
}
