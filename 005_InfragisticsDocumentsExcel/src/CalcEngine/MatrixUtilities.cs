using System;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Matrix helpers of the array functions. Matrices are indexed as arrays are: first the
	/// column (x), then the row (y).
	/// </summary>
	internal static class MatrixUtilities
	{
		/// <summary>
		/// The numbers of an array. Elements that are not numbers give #VALUE!, count as 0, or
		/// become NaN, as <paramref name="behavior"/> says; an error element gives that error.
		/// </summary>
		public static double[,] ConvertArrayToMatrix(ArrayProxy array, NonNumericElementBehavior behavior, out ExcelCalcErrorValue error)
		{
			error = null;

			int width = array.GetLength(0);
			int height = array.GetLength(1);
			double[,] matrix = new double[width, height];

			for (int x = 0; x < width; x++)
			{
				for (int y = 0; y < height; y++)
				{
					ExcelCalcValue value = array[x, y];

					if (value.IsError)
					{
						error = value.ToErrorValue();
						return null;
					}

					object resolved = value.GetResolvedValue();
					bool isNumber = resolved is double || resolved is int || resolved is DateTime;

					if (isNumber)
					{
						matrix[x, y] = value.ToDouble();
						continue;
					}

					switch (behavior)
					{
						case NonNumericElementBehavior.CausesError:
							error = new ExcelCalcErrorValue(ExcelCalcErrorCode.Value);
							return null;

						case NonNumericElementBehavior.TreatAsZero:
							matrix[x, y] = 0;
							break;

						default:
							matrix[x, y] = double.NaN;
							break;
					}
				}
			}

			return matrix;
		}

		/// <summary>
		/// The determinant of a square matrix of <paramref name="size"/>, by elimination with partial pivoting.
		/// </summary>
		public static double CalculateDeterminant(double[,] matrix, int size)
		{
			double[,] m = (double[,])matrix.Clone();
			double determinant = 1;

			for (int column = 0; column < size; column++)
			{
				int pivot = column;
				for (int row = column + 1; row < size; row++)
				{
					if (Math.Abs(m[row, column]) > Math.Abs(m[pivot, column]))
						pivot = row;
				}

				if (m[pivot, column] == 0)
					return 0;

				if (pivot != column)
				{
					SwapRows(m, pivot, column, size);
					determinant = -determinant;
				}

				determinant *= m[column, column];

				for (int row = column + 1; row < size; row++)
				{
					double factor = m[row, column] / m[column, column];
					for (int k = column; k < size; k++)
						m[row, k] -= factor * m[column, k];
				}
			}

			return determinant;
		}

		/// <summary>
		/// The inverse of a square matrix of <paramref name="size"/>, by Gauss-Jordan elimination;
		/// a singular matrix gives #NUM!.
		/// </summary>
		public static double[,] CalculateInverse(double[,] matrix, int size, out ExcelCalcErrorValue error)
		{
			error = null;

			double[,] m = (double[,])matrix.Clone();
			double[,] inverse = new double[size, size];

			for (int i = 0; i < size; i++)
				inverse[i, i] = 1;

			for (int column = 0; column < size; column++)
			{
				int pivot = column;
				for (int row = column + 1; row < size; row++)
				{
					if (Math.Abs(m[row, column]) > Math.Abs(m[pivot, column]))
						pivot = row;
				}

				if (Math.Abs(m[pivot, column]) < 1e-300)
				{
					error = new ExcelCalcErrorValue(ExcelCalcErrorCode.Num);
					return null;
				}

				SwapRows(m, pivot, column, size);
				SwapRows(inverse, pivot, column, size);

				double divisor = m[column, column];
				for (int k = 0; k < size; k++)
				{
					m[column, k] /= divisor;
					inverse[column, k] /= divisor;
				}

				for (int row = 0; row < size; row++)
				{
					if (row == column)
						continue;

					double factor = m[row, column];
					for (int k = 0; k < size; k++)
					{
						m[row, k] -= factor * m[column, k];
						inverse[row, k] -= factor * inverse[column, k];
					}
				}
			}

			return inverse;
		}

		/// <summary>
		/// The array with its rows and columns swapped.
		/// </summary>
		public static ArrayProxy TransposeMatrix(ArrayProxy array)
		{
			int width = array.GetLength(0);
			int height = array.GetLength(1);
			ExcelCalcValue[,] values = new ExcelCalcValue[height, width];

			for (int x = 0; x < width; x++)
			{
				for (int y = 0; y < height; y++)
					values[y, x] = new ExcelCalcValue(array[x, y].GetResolvedValue());
			}

			return new CLRArrayProxy(values);
		}

		private static void SwapRows(double[,] m, int a, int b, int size)
		{
			if (a == b)
				return;

			for (int k = 0; k < size; k++)
			{
				double temp = m[a, k];
				m[a, k] = m[b, k];
				m[b, k] = temp;
			}
		}
	}
}
