/*
 * Exposes a worksheet region to the calc engine as a two-dimensional array whose elements are cell
 * references, not cell values. Region is read on every call, so the lengths and elements follow
 * the region's current address. Iteration along either dimension and ToArray are both built on
 * GetLength and GetValueHelper.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	/// <summary>
	/// An array over the cells of a worksheet region. The first dimension is the column and the
	/// second the row, both counted from the region's top-left cell; each element holds the
	/// reference to its cell.
	/// </summary>
	internal abstract class RegionArrayProxyBase : ArrayProxy
	{
		/// <summary>The region.</summary>
		public abstract WorksheetRegion Region { get; }

		internal override bool AreValuesReusable
		{
			get { return false; }
		}

		internal override bool ContainsReferences
		{
			get { return true; }
		}

		public override int GetLength(int dimension)
		{
			WorksheetRegionAddress address = this.Region.Address;

			switch (dimension)
			{
				case 0:
					// For example, B2:D5 gives 3 for dimension 0 and 4 for dimension 1.
					return address.LastColumnIndex - address.FirstColumnIndex + 1;
				case 1:
					return address.LastRowIndex - address.FirstRowIndex + 1;
				default:
					// The return of 0 is reached only if the call above returns.
					this.ThrowOutOfBoundsException();
					return 0;
			}
		}

		internal override IEnumerable<KeyValuePair<int, ExcelCalcValue>> GetIteratorHelper(int dimension, int index)
		{
			int length;

			switch (dimension)
			{
				// Dimension 0 fixes the column at index and walks its rows; each key is a row
				// offset.
				case 0:
					length = this.GetLength(1);
					for (int i = 0; i < length; i++)
						yield return new KeyValuePair<int, ExcelCalcValue>(i, this.GetValueHelper(new ArrayValueContext(index, i)));
					break;

				// Dimension 1 fixes the row at index and walks its columns; each key is a column
				// offset.
				case 1:
					length = this.GetLength(0);
					for (int i = 0; i < length; i++)
						yield return new KeyValuePair<int, ExcelCalcValue>(i, this.GetValueHelper(new ArrayValueContext(i, index)));
					break;

				default:
					this.ThrowOutOfBoundsException();
					break;
			}
		}

		internal override ExcelCalcValue GetValueHelper(ArrayValueContext valueContext)
		{
			WorksheetRegion region = this.Region;
			WorksheetRegionAddress address = region.Address;

			// Offsets are checked against the lengths before any row is fetched.
			if (valueContext.X < 0 || valueContext.Y < 0 || valueContext.X >= this.GetLength(0) || valueContext.Y >= this.GetLength(1))
				this.ThrowOutOfBoundsException();

			// Offsets are added to the top-left cell. For region B2:D5 with X 1 and Y 2, this
			// gives row index 4 and column index 2, the cell C5.
			WorksheetRow row = region.Worksheet.Rows[address.FirstRowIndex + valueContext.Y];
			return new ExcelCalcValue(row.GetCellCalcReference((short)(address.FirstColumnIndex + valueContext.X)));
		}

		internal override ExcelCalcValue[,] ToArray()
		{
			int width = this.GetLength(0);
			int height = this.GetLength(1);
			ExcelCalcValue[,] values = new ExcelCalcValue[width, height];

			for (int x = 0; x < width; x++)
			{
				for (int y = 0; y < height; y++)
					values[x, y] = this.GetValue(new ArrayValueContext(x, y));
			}

			return values;
		}
	}
}
