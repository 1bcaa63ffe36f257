/*
 * Implements WEIBULL. It pops the cumulative flag, beta, alpha and x, and returns the first error
 * found checking x, alpha, beta, then the flag. Negative x or a non-positive alpha or beta gives
 * Num. Otherwise the result is 1 - e^(-(x/β)^α) when cumulative, or the density
 * (α/β^α)·x^(α-1)·e^(-(x/β)^α).
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionWeibull : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			ExcelCalcValue boolPop = numberStack.Pop();
			ExcelCalcValue betaPop = numberStack.Pop();
			ExcelCalcValue alphaPop = numberStack.Pop();
			ExcelCalcValue xPop = numberStack.Pop();

			if (xPop.IsError)
			{
				return new ExcelCalcValue( xPop.ToErrorValue() );
			}
			if (alphaPop.IsError)
			{
				return new ExcelCalcValue( alphaPop.ToErrorValue() );
			}
			if (betaPop.IsError)
			{
				return new ExcelCalcValue( betaPop.ToErrorValue() );
			}
			if (boolPop.IsError)
			{
				return new ExcelCalcValue( boolPop.ToErrorValue() );
			}

			double x = xPop.ToDouble();
			double alpha = alphaPop.ToDouble();
			double beta = betaPop.ToDouble();
			bool cumulative = boolPop.ToBoolean();

			if (x < 0 || alpha <= 0 || beta <= 0)
			{
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );
			}

			// With x = 2, alpha = 1 and beta = 2, temp is e^-1 ≈ 0.3679, so the cumulative result
			// is 0.6321 and the density is 0.5 × 1 × 0.3679 ≈ 0.1839.
			double temp = System.Math.Exp( -System.Math.Pow( x / beta, alpha ) );
			double result = cumulative
				? 1 - temp
				: (alpha / System.Math.Pow( beta, alpha )) * System.Math.Pow( x, alpha - 1 ) * temp;

			return new ExcelCalcValue( result );
		}

		public override string Name
		{
			get { return "weibull"; }
		}

		#region MinArgs

		public override int MinArgs
		{
			get { return 4; }
		}

		#endregion MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 4; }
		}

		#endregion MaxArgs
	}
}
