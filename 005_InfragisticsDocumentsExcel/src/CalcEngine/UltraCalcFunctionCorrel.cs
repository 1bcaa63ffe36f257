/*
 * Computes the Pearson correlation of two matrices. GetArguments pops and validates both
 * arguments, and GetTotals supplies the pair count and each matrix's sum. SumElements accumulates
 * the squares and cross products. The result is sxy divided by the product of the square roots of
 * sxx and syy.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	using System;
	using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

	internal class UltraCalcFunctionCorrel : UltraCalcFunctionTwoMatrixFunction
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// Get and Validate arguments
			ExcelCalcErrorValue errorValue;
			double[,] srcMatrix, updatedMatrix;
			GetArguments(numberStack, out errorValue, out srcMatrix, out updatedMatrix);
			if (errorValue != null)
			{
				return new ExcelCalcValue(errorValue);
			}

			int totalCount;
			double totalValueX, totalValueY;
			GetTotals(srcMatrix, updatedMatrix, out totalCount, out totalValueX, out totalValueY);
			// The callback squares raw elements, not deviations from the mean, and the same
			// callback is reused for both matrices.
			SumElementCallback1 sumElementResultCallbackXMean = delegate(double element)
				{
					return element * element;
				};
			double sumOfXMeanSquared = SumElements(srcMatrix, sumElementResultCallbackXMean);
			double sumOfYMeanSquared = SumElements(updatedMatrix, sumElementResultCallbackXMean);

			// This is the sum of squares minus the total squared over the count. For example, X =
			// 1, 2, 3 gives 14 − 36/3 = 2, which equals the sum of squared deviations from the
			// mean.
			double sxx = sumOfXMeanSquared - totalValueX * totalValueX / totalCount;
			double syy = sumOfYMeanSquared - totalValueY * totalValueY / totalCount;

			double nonNormalizedr = SumElements(
				srcMatrix,
				updatedMatrix,
				delegate(double element1, double element2)
				{
					return element1 * element2;
				});

			double sxy = nonNormalizedr - totalValueX * totalValueY / totalCount;

			// A constant series has zero spread, so the denominator would be zero. A division
			// error is returned instead.
			if ((sxx == 0) || (syy == 0))
			{
				return new ExcelCalcValue(
					new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));
			}

			double r = sxy / (System.Math.Sqrt(sxx) * System.Math.Sqrt(syy));

			return new ExcelCalcValue(r);
		}

		#endregion	// Evaluate

		#region Name

		public override string Name
		{
			get { return "correl"; }
		}

		#endregion	// Name
	}
}
