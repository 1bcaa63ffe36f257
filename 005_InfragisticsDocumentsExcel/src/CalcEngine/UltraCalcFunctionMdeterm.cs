/*
 * Returns the determinant of a square matrix. The argument is converted to a proxy and checked for
 * shape. It is then converted to doubles, where any non-numeric element produces an error, and
 * passed to CalculateDeterminant.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	using Infragistics.Documents.Excel.CalcEngine;
	using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;


	internal class UltraCalcFunctionMdeterm : BuiltInFunctionBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue matrix = numberStack.Pop();

			if ( matrix.IsError )
			{
				return matrix;
			}

			ArrayProxy matrixProxy = matrix.ToArrayProxy();

			int size = matrixProxy.GetLength(0);
			// A matrix that is not square, such as 2×3, yields a value error.
			if (size != matrixProxy.GetLength(1))
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			ExcelCalcErrorValue errorValue;
			// The first non-numeric element makes the conversion report an error, which is
			// returned unchanged.
			double[,] matrixValue = MatrixUtilities.ConvertArrayToMatrix(matrixProxy, NonNumericElementBehavior.CausesError, out errorValue);
			if (errorValue != null)
			{
				return new ExcelCalcValue(errorValue);
			}

			return new ExcelCalcValue(MatrixUtilities.CalculateDeterminant(matrixValue, size));
		}

		#endregion	// Evaluate

		#region Name

		public override string Name
		{
			get { return "mdeterm"; }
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
