/*
 * Multiplies two matrices into a new array. Both arguments are converted to proxies, their shared
 * dimension is checked, both are converted to doubles with non-numeric elements causing errors,
 * and the triple loop builds the result.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	using Infragistics.Documents.Excel.CalcEngine;
	using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;


	internal class UltraCalcFunctionMmult : BuiltInFunctionBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// The second matrix was pushed last, so it is popped first.
			ExcelCalcValue matrix2 = numberStack.Pop();
			ExcelCalcValue matrix1 = numberStack.Pop();

			// if either value is an error, pass it along
			if (matrix1.IsError)
				return matrix1;

			if (matrix2.IsError)
				return matrix2;

			ArrayProxy matrix1Proxy = matrix1.ToArrayProxy();
			int matrix1Rows = matrix1Proxy.GetLength(0);
			int matrix1Cols = matrix1Proxy.GetLength(1);

			ArrayProxy matrix2Proxy = matrix2.ToArrayProxy();
			int matrix2Rows = matrix2Proxy.GetLength(0);
			int matrix2Cols = matrix2Proxy.GetLength(1);
			// The first matrix's GetLength(0) must equal the second matrix's GetLength(1). For
			// example, sizes 3×2 and 4×3 pass and produce a 4×2 result.
			if ( matrix1Rows != matrix2Cols)
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			ExcelCalcErrorValue errorValue;
			double[,] matrix1Value = MatrixUtilities.ConvertArrayToMatrix(matrix1Proxy, NonNumericElementBehavior.CausesError, out errorValue);
			if (errorValue != null)
			{
				return new ExcelCalcValue(errorValue);
			}
			double[,] matrix2Value = MatrixUtilities.ConvertArrayToMatrix(matrix2Proxy, NonNumericElementBehavior.CausesError, out errorValue);
			if (errorValue != null)
			{
				return new ExcelCalcValue(errorValue);
			}

			// The result takes its first dimension from the second matrix and its second dimension
			// from the first matrix.
			ExcelCalcValue[,] result = new ExcelCalcValue[matrix2Rows, matrix1Cols];
			for (int i = 0; i < matrix2Rows; i++)
			{
				for (int j = 0; j < matrix1Cols; j++)
				{
					double sum = 0.0;
					for (int k = 0; k < matrix1Rows; k++)
					{
						// Each entry [i, j] is the sum over k of matrix2[i, k] × matrix1[k, j].
						// For example, with matrix1 = [[1, 2], [3, 4]] and matrix2 = [[5, 6], [7,
						// 8]], entry [0, 0] is 5×1 + 6×3 = 23.
						sum += matrix1Value[k,j] * matrix2Value[i,k];
					}
					result[i,j] = new ExcelCalcValue(sum);
				}
			}

			// create and return our new array
			//
			return new ExcelCalcValue(result);
		}

		#endregion	// Evaluate

		#region Name

		public override string Name
		{
			get { return "mmult"; }
		}

		#endregion	// Name

		#region MinArgs

		public override int MinArgs
		{
			get { return 2; }
		}

		#endregion	// MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 2; }
		}

		#endregion	// MaxArgs
	}
}
