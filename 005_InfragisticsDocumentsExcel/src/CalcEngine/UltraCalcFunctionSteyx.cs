/*
 * Computes the standard error of predicted y over x from two equal-sized arrays. It relies on the
 * base class helpers for argument conversion, for pairwise totals that drop NaN pairs, and for
 * centered sums.
 */
using System; 
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine 
{ 
	/// <summary> 
	/// UltraCalc built-in function for 'steyx'. 
	/// </summary> 
	internal class UltraCalcFunctionSteyx : UltraCalcFunctionTwoMatrixFunction
	{ 

		#region Base Class Overrides 

		#region Evaluate 

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{ 
			ExcelCalcErrorValue error;
			double[,] knownYs;
			double[,] knownXs;
			GetArguments(numberStack, out error, out knownYs, out knownXs);

			if (error != null)
				return new ExcelCalcValue(error);

			// We need to get overall total and the overall size. 
			int overallSize;
			double totalY;
			double totalX;
			GetTotals(knownYs, knownXs, out overallSize, out totalY, out totalX);

			// Only numeric pairs count; with fewer than three of them, the n-2 divisor below would
			// be 0 or negative.
			if (overallSize < 3)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));

			double knownYAverage = totalY / overallSize;
			double knownXAverage = totalX / overallSize;

			double s1 = SumElements(knownYs, knownXs, delegate(double elementY, double elementX)
			{
				return (elementY - knownYAverage) * (elementX - knownXAverage);
			});

			double s2 = SumElements(knownYs, delegate(double element)
			{
				return Math.Pow(element - knownYAverage, 2.0);
			});

			double s3 = SumElements(knownXs, delegate(double element)
			{
				return Math.Pow(element - knownXAverage, 2.0);
			});

			// When all x values are equal there is no spread to divide by.
			if (s3 == 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));

			// The result is sqrt((Syy - Sxy²/Sxx)/(n-2)); points lying exactly on a line give Syy
			// = Sxy²/Sxx, so the result is 0.
			double oneOverNMinus2 = 1.0 / (overallSize - 2);
			double s2MinusS1OverS3 = s2 - s1 * s1 / s3;
			double result = Math.Sqrt(oneOverNMinus2 * s2MinusS1OverS3);

			return new ExcelCalcValue(result);
		}



		#endregion //Evaluate 

		#region Name 

		public override string Name
		{ 
			get { return "steyx"; }
		}

		#endregion //Name 

		#endregion //Base Class Overrides 
	} 
}
