/*
 * Shared machinery for statistics over two equal-sized arrays. GetArguments pops both arguments,
 * checks them for errors and matching size, and converts them to double matrices. GetTotals then
 * counts and totals the pairs, writing NaN into both matrices wherever either holds NaN, so later
 * single-matrix SumElements calls skip exactly the same pairs. The correlation and regression
 * helpers build on these steps, and EvaluateHelper sums a caller-supplied pair formula.
 */
using System;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary> 
	/// UltraCalc built-in base class for the special two matrix functions like pearson, slope, intercept, rsq and steyx. 
	/// </summary> 
	internal abstract class UltraCalcFunctionTwoMatrixFunction : BuiltInFunctionBase
	{
		#region Methods

		/// <summary>
		/// Pops and converts both arguments, then returns the sum of callback over pairs where
		/// neither value is NaN, or the error GetArguments reported.
		/// </summary>
		protected ExcelCalcValue EvaluateHelper(ExcelCalcNumberStack numberStack, SumElementCallback2 callback)
		{
			ExcelCalcErrorValue error;
			double[,] matrix1;
			double[,] matrix2;
			GetArguments(numberStack, out error, out matrix1, out matrix2);

			if (error != null)
				return new ExcelCalcValue(error);

			return new ExcelCalcValue(SumElements(matrix1, matrix2, callback));
		}

		/// <summary>
		/// Returns Sxy / sqrt(Sxx*Syy) over the centered pairs. On failure it sets error and
		/// returns 0, so callers must check error first.
		/// </summary>
		protected static double CalculatePearsonsCorrelationCoefficient(ExcelCalcNumberStack numberStack, out ExcelCalcErrorValue error)
		{
			error = null;

			double[,] yMatrix;
			double[,] xMatrix;
			GetArguments(numberStack, out error, out yMatrix, out xMatrix);
			if (error != null)
				return 0;

			// We need to get overall total and the overall size.
			int overallSize;
			double totalY;
			double totalX;
			// GetTotals must run before the single-matrix sums below, because it is what marks
			// unmatched pairs as NaN in both matrices.
			GetTotals(yMatrix, xMatrix, out overallSize, out totalY, out totalX);

			double averageY = totalY / overallSize;
			double averageX = totalX / overallSize;
			double temp1 = SumElements(yMatrix, xMatrix, delegate(double element1, double element2)
			{
				return (element1 - averageY) * (element2 - averageX);
			});

			double temp2 = SumElements(yMatrix, delegate(double element)
			{
				return Math.Pow(element - averageY, 2);
			});

			double temp3 = SumElements(xMatrix, delegate(double element)
			{
				return Math.Pow(element - averageX, 2);
			});

			// If no pair is numeric, or either side is constant, this is 0, and a Div error is
			// returned in place of the division.
			double temp4 = Math.Sqrt(temp2 * temp3);
			if (temp4 == 0)
			{
				error = new ExcelCalcErrorValue(ExcelCalcErrorCode.Div);
				return 0;
			}

			return temp1 / temp4;
		}

		/// <summary>
		/// The second argument is popped first because the stack is last-in first-out. An error in
		/// the first argument wins over one in the second, and the matrices stay null whenever an
		/// error is set.
		/// </summary>
		protected static void GetArguments(ExcelCalcNumberStack numberStack, out ExcelCalcErrorValue error, out double[,] matrix1, out double[,] matrix2)
		{
			error = null;
			matrix1 = null;
			matrix2 = null;

			// Pop the arguments. 
			ExcelCalcValue argument2 = numberStack.Pop();
			ExcelCalcValue argument1 = numberStack.Pop();

			if (argument1.IsError)
			{
				error = argument1.ToErrorValue();
				return;
			}

			if (argument2.IsError)
			{
				error = argument2.ToErrorValue();
				return;
			}

			ArrayProxy arrayProxy1 = argument1.ToArrayProxy();
			int rowCount1 = arrayProxy1.GetLength(0);
			int columnCount1 = arrayProxy1.GetLength(1);
			ArrayProxy arrayProxy2 = argument2.ToArrayProxy();
			int rowCount2 = arrayProxy2.GetLength(0);
			int columnCount2 = arrayProxy2.GetLength(1);

			// Test that the sizes are equal.
			if (rowCount1 != rowCount2 || columnCount1 != columnCount2)
			{
				// Mismatched shapes give NA, e.g. a 3x1 range against a 1x3 range.
				error = new ExcelCalcErrorValue(ExcelCalcErrorCode.NA);
				return;
			}

			// Get them converted to matrixes. If any is not double and not handled by the conversion, exit the function.
			matrix1 = MatrixUtilities.ConvertArrayToMatrix(arrayProxy1, NonNumericElementBehavior.Ignore, out error);

			if (error != null)
				return;

			// If the first conversion succeeded, any error here comes from the second one alone.
			matrix2 = MatrixUtilities.ConvertArrayToMatrix(arrayProxy2, NonNumericElementBehavior.Ignore, out error);
		}

		/// <summary>
		/// Pops and converts the arguments, then fills slope and intercept through the matrix
		/// overload; both stay 0 when error is set.
		/// </summary>
		protected static void GetCompareInfo(ExcelCalcNumberStack numberStack, out double regressionLineSlope, out double regressionLineYIntercept, out ExcelCalcErrorValue error)
		{
			error = null;
			regressionLineSlope = 0;
			regressionLineYIntercept = 0;

			// Get the arguments.
			double[,] ys;
			double[,] xs;
			GetArguments(numberStack, out error, out ys, out xs);

			if (error != null)
				return;

			double knownYAverage;
			double knownXAverage;
			GetCompareInfo(ys, xs,
				out knownYAverage, out knownXAverage, out regressionLineSlope, out regressionLineYIntercept,
				out error);
		}

		/// <summary>
		/// Least-squares fit with slope = Sxy/Sxx and intercept = meanY - slope*meanX. E.g. ys
		/// 2,4,6 and xs 1,2,3 give means 4 and 2, Sxy 4, Sxx 2, slope 2 and intercept 0.
		/// </summary>
		protected static void GetCompareInfo(double[,] knownYs, double[,] knownXs,
			out double knownYAverage, out double knownXAverage, out double regressionLineSlope, out double regressionLineYIntercept,
			out ExcelCalcErrorValue error)
		{
			error = null;
			regressionLineSlope = 0;
			regressionLineYIntercept = 0;

			int overallSize;
			double totalY;
			double totalX;
			GetTotals(knownYs, knownXs, out overallSize, out totalY, out totalX);

			knownYAverage = totalY / overallSize;
			knownXAverage = totalX / overallSize;

			// C# does not allow out parameters inside anonymous methods, so the averages are
			// copied into locals that the delegates can capture.
			double knownYAverageCopy = knownYAverage;
			double knownXAverageCopy = knownXAverage;
			double temp1 = SumElements(knownYs, knownXs, delegate(double elementY, double elementX)
			{
				return (elementY - knownYAverageCopy) * (elementX - knownXAverageCopy);
			});

			double temp2 = SumElements(knownXs, delegate(double elementX)
			{
				return Math.Pow(elementX - knownXAverageCopy, 2);
			});

			// Constant or absent x values leave nothing to divide by.
			if (temp2 == 0)
			{
				error = new ExcelCalcErrorValue(ExcelCalcErrorCode.Div);
				return;
			}

			regressionLineSlope = temp1 / temp2;
			regressionLineYIntercept = knownYAverage - (regressionLineSlope * knownXAverage);
		}

		/// <summary>
		/// elementCount starts at rows*columns and drops by one for each pair holding NaN, so a 2x2
		/// pair with one NaN gives 3. Both matrices are modified in place, and matrix2 must be at
		/// least as large as matrix1, which GetArguments ensures by rejecting mismatched sizes.
		/// </summary>
		protected static void GetTotals(double[,] matrix1, double[,] matrix2, out int elementCount, out double total1, out double total2)
		{
			int rowCount = matrix1.GetLength(0);
			int columnCount = matrix1.GetLength(1);

			elementCount = rowCount * columnCount;
			total1 = 0;
			total2 = 0;
			for (int rowNumber = 0; rowNumber < rowCount; rowNumber++)
			{
				for (int columnNumber = 0; columnNumber < columnCount; columnNumber++)
				{
					double element1 = matrix1[rowNumber, columnNumber];
					double element2 = matrix2[rowNumber, columnNumber];

					if (double.IsNaN(element1) || double.IsNaN(element2))
					{
						elementCount--;
						matrix1[rowNumber, columnNumber] = double.NaN;
						matrix2[rowNumber, columnNumber] = double.NaN;
					}
					else
					{
						total1 += element1;
						total2 += element2;
					}
				}
			}
		}

		/// <summary>
		/// Sums callback over the non-NaN elements of a single matrix.
		/// </summary>
		protected static double SumElements(double[,] matrix, SumElementCallback1 callback)
		{
			int rowCount = matrix.GetLength(0);
			int columnCount = matrix.GetLength(1);

			double sum = 0;
			for (int rowNumber = 0; rowNumber < rowCount; rowNumber++)
			{
				for (int columnNumber = 0; columnNumber < columnCount; columnNumber++)
				{
					double element = matrix[rowNumber, columnNumber];

					// We don't have to check for the whole pair, because we are sure that a NaN has been set in both if in one.
					// GetTotals assures that. We do need to check here, though, because this sum the values for each matrix separately.
					if (!double.IsNaN(element))
						sum += callback(element);
				}
			}

			return sum;
		}

		/// <summary>
		/// Sums callback over positions where both matrices are numeric, with matrix1 setting the
		/// bounds.
		/// </summary>
		protected static double SumElements(double[,] matrix1, double[,] matrix2, SumElementCallback2 callback)
		{
			int rowCount = matrix1.GetLength(0);
			int columnCount = matrix1.GetLength(1);

			double sum = 0;
			for (int rowNumber = 0; rowNumber < rowCount; rowNumber++)
			{
				for (int columnNumber = 0; columnNumber < columnCount; columnNumber++)
				{
					double element1 = matrix1[rowNumber, columnNumber];
					double element2 = matrix2[rowNumber, columnNumber];

					if (!double.IsNaN(element1) && !double.IsNaN(element2))
						sum += callback(element1, element2);
				}
			}

			return sum;
		}

		#endregion //Methods

		#region Properties

		#region MinArgs

		/// <summary>
		/// Every derived function takes exactly two arguments, which GetArguments pops.
		/// </summary>
		public override int MinArgs
		{
			get { return 2; }
		}

		#endregion //MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 2; }
		}

		#endregion //MaxArgs

		#endregion //Properties

		#region Delegates

		/// <summary>
		/// Per-element formulas passed to SumElements, taking either one value or a pair.
		/// </summary>
		protected delegate double SumElementCallback1(double element1);
		protected delegate double SumElementCallback2(double element1, double element2);

		#endregion //Delegates
	}
}
