using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// POISSON(x, mean, cumulative). Arguments are popped in reverse, but errors are reported in
	/// argument order: x, then mean, then cumulative.
	/// </summary>
	internal class UltraCalcFunctionPoisson : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			ExcelCalcValue boolPop = numberStack.Pop();
			ExcelCalcValue dblMean = numberStack.Pop();
			ExcelCalcValue decX = numberStack.Pop();

			if (decX.IsError)
			{
				return new ExcelCalcValue( decX.ToErrorValue() );
			}

			if (dblMean.IsError)
			{
				return new ExcelCalcValue( dblMean.ToErrorValue() );
			}

			if (boolPop.IsError)
			{
				return new ExcelCalcValue( boolPop.ToErrorValue() );
			}

			decimal decX2 = decX.ToDecimal();
			double dblMean2 = dblMean.ToDouble();
			bool bCumulative = boolPop.ToBoolean();

			// A negative mean is rejected only when x >= 1; with x in [0, 1) it passes through.
			if (decX2 < decimal.Zero || (decX2 >= decimal.One && dblMean2 < 0))
			{
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );
			}

			double dblMean3 = dblMean2;
			// x is truncated to an integer, so 2.7 is evaluated as 2.
			int x = (int)decX2;
			double dblResult = 0;

			// Large x, or mean^x beyond about 1e290, would overflow the factorial or the power in
			// the direct sum, so probabilities are taken relative to the term at the integer mean
			// instead.
			if (x > 170 || x * System.Math.Log10( dblMean3 ) >= 290)
			{
				// For high values of m and x calculate the probability in a range from 2 * m around
				// m upwards and downwards.
				// Add the probabilities to obtain the result for non-cumulative probability. If bCumulative
				// sum and summax will have different values without this affecting the final result.
				// If bCumulative the probabilities for each k of the range 0 .. x are added to obtain the result.

				double dblSumMax = 0.0;
				double dblSum = 0.0;

				// for calculations we need integer types
				int mInteger = (int)dblMean3;

				// first we will use two loops: one ascending, one descending
				// but first initialize the common values
				double probability;
				// The term at the integer mean is the reference value 1; every other term is a
				// ratio to it.
				dblSumMax++;
				if (mInteger == x)
				{
					dblSum++;
				}
				if (bCumulative && mInteger < x)
				{
					dblSum++;				//  this is the case when x==m+1
				}

				// ascending loop
				int iIndex = mInteger * 2;
				double factorial = 1.0;
				bool bFinished = false;
				// Each step multiplies the previous ratio by mean / i, walking upward to twice the
				// integer mean.
				for ( int i = mInteger + 1; !bFinished && i <= iIndex; i++ ) // ascending
				{
					// factorial is >= 1, because dblMean3 >= 0
					probability = (factorial * dblMean3 / i);
					dblSumMax += probability;
					if (i == x)
					{
						dblSum += probability;
					}
					if (bCumulative && i < x)
					{
						dblSum += probability;
					}
					factorial = probability;
				}  // end of ascending loop

				// descending loop
				factorial = 1.0;
				bFinished = false;
				for ( int i = mInteger - 1; !bFinished && i >= 0; i-- ) // descending
				{
					// Each step multiplies the previous ratio by (i + 1) / mean, walking down to
					// zero.
					probability = (factorial * (i + 1) / dblMean3);
					dblSumMax += probability;
					if (i == x)
					{
						dblSum += probability;
					}
					if (bCumulative && i < x)
					{
						dblSum += probability;
					}
					factorial = probability;
				}  // end of descending loop

				// Dividing by the sum of all computed ratios normalizes them into probabilities.
				dblResult = (dblSum / dblSumMax);
			}
			else
			{
				// Cumulative sums the terms for 0 through x; otherwise only the term for x is
				// computed.
				int iN = bCumulative ? 0 : x;

				double factorial = CalcEngine.UltraCalcFunctionFact.Factorial( iN, 1 );
				double expvalue = System.Math.Exp( -dblMean3 );

				for ( int i = iN; i <= x; i++ )
				{
					dblResult += expvalue * System.Math.Pow( dblMean3, i ) / factorial;
					// Keeps factorial equal to (i + 1)! for the next term without recomputing it.
					factorial *= i + 1;
				}
			}

			return new ExcelCalcValue( dblResult );
		}

		public override string Name
		{
			get { return "poisson"; }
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
