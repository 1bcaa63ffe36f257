/*
 * Computes the covariance of two matrices. The static overload also serves a sample form, which
 * divides by the count minus one instead of by the count.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

	internal class UltraCalcFunctionCovar : UltraCalcFunctionTwoMatrixFunction
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return Evaluate(numberStack, argumentCount, false);
		}

		internal static ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount, bool isSample)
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
			// With no pairs, or with a single pair in sample mode, the divisor would be zero, so a
			// division error is returned.
			if ( totalCount == 0 || totalCount == 1 && isSample)
			{
				return new ExcelCalcValue(
					new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));
			}

			double xMean = totalValueX / totalCount;
			double yMean = totalValueY / totalCount;

			double covariance = SumElements(
				srcMatrix,
				updatedMatrix,
				delegate(double element1, double element2)
				{
					return (element1 - xMean) * (element2 - yMean);
				});

			// For example, X = 1, 3 and Y = 2, 6 have means 2 and 4. The products are (−1)(−2) +
			// (1)(2) = 4, so the result is 2, or 4 in sample mode.
			double result = covariance / (totalCount - (isSample ? 1 : 0));

			return new ExcelCalcValue(result);
		}

		#endregion	// Evaluate

		#region Name

		public override string Name
		{
			get { return "covar"; }
		}

		#endregion	// Name
	}
}
