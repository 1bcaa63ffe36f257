/*
 * Returns the inverse of a square matrix as an array. The argument is checked for shape and
 * converted to doubles. CalculateInverse inverts it, and the result is wrapped element by element
 * into calc values.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	using Infragistics.Documents.Excel.CalcEngine;
	using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;


	internal class UltraCalcFunctionMinverse : BuiltInFunctionBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue matrix = numberStack.Pop();

			// if value is an error, pass it along
			if (matrix.IsError)
				return matrix;

			// convert it to an arrayproxy
			ArrayProxy matrixProxy = matrix.ToArrayProxy();

			//	calculate the size of the matrix
			//
			int size = matrixProxy.GetLength(0);
			// A matrix that is not square yields a value error before any conversion is attempted.
			if (size != matrixProxy.GetLength(1))
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			ExcelCalcErrorValue errorValue;
			double[,] matrixValue = MatrixUtilities.ConvertArrayToMatrix(matrixProxy, NonNumericElementBehavior.CausesError, out errorValue);
			if (errorValue != null)
			{
				return new ExcelCalcValue(errorValue);
			}

			// Any error that CalculateInverse reports is returned in place of an array.
			double[,] result = MatrixUtilities.CalculateInverse(matrixValue, size, out errorValue);
			if (errorValue != null)
			{
				return new ExcelCalcValue(errorValue);
			}

			// The output keeps the same size and the same [i, j] indexing as the double result.
			ExcelCalcValue[,] excelResult = new ExcelCalcValue[size, size];
			for (int i = 0; i < size; i++)
			{
				for (int j = 0; j < size; j++)
				{
					excelResult[i, j] = new ExcelCalcValue(result[i, j]);
				}
			}

			// create and return our new array
			//
			return new ExcelCalcValue(excelResult);
		}

		#endregion	// Evaluate

		#region Name

		public override string Name
		{
			get { return "minverse"; }
		}

		#endregion	// Name

		#region MinArgs

		public override int MinArgs
		{
			get { return 1; }
		}

		#endregion	// MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 1; }
		}

		#endregion	// MaxArgs
	}
}
