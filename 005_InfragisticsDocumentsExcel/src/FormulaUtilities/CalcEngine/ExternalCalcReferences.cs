/*
 * Three calculation references point into worksheets of another workbook. None of them calculates
 * anything; each reads its values through WorksheetReferenceExternal.GetCachedValue. The cell
 * reference holds one row and column. The region reference holds an address, builds a
 * column-by-row array of cached values, and enumerates its cells by asking its worksheet reference
 * for a calc reference per cell. The multi-sheet reference repeats one cell address over a run of
 * worksheets, and its value is one array per sheet. Equality compares the worksheet references
 * with == along with the address, and each GetHashCode uses the same fields, so equal references
 * hash alike.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	#region ExternalCellCalcReference

	/// <summary>
	/// A cell of a worksheet in another workbook; its value is the one cached in the file.
	/// </summary>
	internal sealed class ExternalCellCalcReference : RefBase
	{
		/// <summary>
		/// All of this cell's cached values are read through this worksheet reference, and equality
		/// compares it with ==.
		/// </summary>
		private readonly WorksheetReferenceExternal _worksheetReference;
		private readonly int _rowIndex;
		/// <summary>
		/// Kept as short to match the type of the ColumnIndex override.
		/// </summary>
		private readonly short _columnIndex;

		public ExternalCellCalcReference(WorksheetReferenceExternal worksheetReference, int rowIndex, short columnIndex)
		{
			this._worksheetReference = worksheetReference;
			this._rowIndex = rowIndex;
			this._columnIndex = columnIndex;
		}

		/// <summary>The address of the cell.</summary>
		public WorksheetCellAddress Address
		{
			// A new address is built from the stored row and column on each call.
			get { return new WorksheetCellAddress(this._rowIndex, this._columnIndex); }
		}

		public override short ColumnIndex
		{
			get { return this._columnIndex; }
		}

		/// <summary>
		/// A single cell contains only itself, so containment here and in IsSubsetReference reduces
		/// to equality.
		/// </summary>
		public override bool ContainsReference(IExcelCalcReference inReference)
		{
			return this.Equals(inReference);
		}

		public override string ElementName
		{
			// The worksheet reference's name is followed directly by the address text; nothing is
			// inserted between them here.
			get { return this._worksheetReference.ReferenceName + this.Address.ToString(); }
		}

		protected override bool EqualsReferenceHelper(IExcelCalcReference resolvedReference)
		{
			ExternalCellCalcReference other = resolvedReference as ExternalCellCalcReference;
			// Only another ExternalCellCalcReference can match, on the same worksheet reference
			// (by ==) and the same row and column.
			return other != null && other._worksheetReference == this._worksheetReference
				&& other._rowIndex == this._rowIndex && other._columnIndex == this._columnIndex;
		}

		public override int GetHashCode()
		{
			// The row is shifted left 8 bits before the XOR. For example, row 2 and column 3 give
			// 512 ^ 3 = 515, which is then XORed with the worksheet reference's hash.
			return this._worksheetReference.GetHashCode() ^ (this._rowIndex << 8) ^ this._columnIndex;
		}

		public override bool IsSubsetReference(IExcelCalcReference inReference)
		{
			return this.Equals(inReference);
		}

		public override WorksheetRow Row
		{
			// The cell has no row among this workbook's worksheets, so null is returned, and
			// callers must allow for it.
			get { return null; }
		}

		public override int RowIndex
		{
			get { return this._rowIndex; }
		}

		protected override ExcelCalcValue ValueInternal
		{
			// The cached value is read and converted on every access; nothing is stored here.
			get { return CalcUtilities.CreateExcelCalcValue(this._worksheetReference.GetCachedValue(this._rowIndex, this._columnIndex)); }
		}

		/// <summary>The worksheet of the cell.</summary>
		public new WorksheetReferenceExternal WorksheetReference
		{
			// This property hides the base member with new, so code holding the object as RefBase
			// gets the base property instead.
			get { return this._worksheetReference; }
		}
	}

	#endregion // ExternalCellCalcReference

	#region ExternalRegionCalcReference

	/// <summary>
	/// A region of a worksheet in another workbook; its values are the ones cached in the file.
	/// </summary>
	internal sealed class ExternalRegionCalcReference : RefBase
	{
		private readonly WorksheetReferenceExternal _worksheetReference;
		private readonly WorksheetRegionAddress _address;

		public ExternalRegionCalcReference(WorksheetReferenceExternal worksheetReference, WorksheetRegionAddress address)
		{
			this._worksheetReference = worksheetReference;
			this._address = address;
		}

		/// <summary>The address of the region.</summary>
		public WorksheetRegionAddress Address
		{
			get { return this._address; }
		}

		public override short ColumnIndex
		{
			// ColumnIndex and RowIndex report the region's top-left cell.
			get { return this._address.FirstColumnIndex; }
		}

		public override bool ContainsReference(IExcelCalcReference inReference)
		{
			// A cell counts as contained when it is on the same worksheet reference and inside the
			// address.
			ExternalCellCalcReference cell = ExcelCalcEngine.GetResolvedReference(inReference) as ExternalCellCalcReference;
			if (cell != null)
				return cell.WorksheetReference == this._worksheetReference && this._address.Contains(cell.Address);

			// Another region only needs to overlap to count as contained. With this A1:B2 and the
			// other B2:C3, this method gives true, while IsSubsetReference gives false.
			ExternalRegionCalcReference region = ExcelCalcEngine.GetResolvedReference(inReference) as ExternalRegionCalcReference;
			return region != null && region._worksheetReference == this._worksheetReference && this._address.IntersectsWith(region._address);
		}

		public override string ElementName
		{
			get { return this._worksheetReference.ReferenceName + this._address.ToString(); }
		}

		protected override bool EqualsReferenceHelper(IExcelCalcReference resolvedReference)
		{
			ExternalRegionCalcReference other = resolvedReference as ExternalRegionCalcReference;
			return other != null && other._worksheetReference == this._worksheetReference && other._address == this._address;
		}

		public override int GetHashCode()
		{
			return this._worksheetReference.GetHashCode() ^ this._address.GetHashCode();
		}

		public override bool IsEnumerable
		{
			get { return true; }
		}

		public override bool IsSubsetReference(IExcelCalcReference inReference)
		{
			ExternalCellCalcReference cell = ExcelCalcEngine.GetResolvedReference(inReference) as ExternalCellCalcReference;
			if (cell != null)
				return cell.WorksheetReference == this._worksheetReference && this._address.Contains(cell.Address);

			ExternalRegionCalcReference region = ExcelCalcEngine.GetResolvedReference(inReference) as ExternalRegionCalcReference;
			// For a subset, the other region must lie wholly inside this one.
			return region != null && region._worksheetReference == this._worksheetReference && this._address.Contains(region._address);
		}

		public override IExcelCalcReferenceCollectionEx References
		{
			// A new CellCollection is made on each access; it walks the cells only when
			// enumerated.
			get { return new CellCollection(this); }
		}

		public override WorksheetRow Row
		{
			get { return null; }
		}

		public override int RowIndex
		{
			get { return this._address.FirstRowIndex; }
		}

		protected override ExcelCalcValue ValueInternal
		{
			get
			{
				// The array is indexed [column, row]. For example, B2:D3 gives width 3 and height
				// 2.
				int width = this._address.LastColumnIndex - this._address.FirstColumnIndex + 1;
				int height = this._address.LastRowIndex - this._address.FirstRowIndex + 1;
				ExcelCalcValue[,] values = new ExcelCalcValue[width, height];

				for (int x = 0; x < width; x++)
				{
					for (int y = 0; y < height; y++)
					{
						// The worksheet row is the first row plus y, and the column is the first
						// column plus x, cast back to short.
						object cached = this._worksheetReference.GetCachedValue(this._address.FirstRowIndex + y, (short)(this._address.FirstColumnIndex + x));
						values[x, y] = CalcUtilities.CreateExcelCalcValue(cached);
					}
				}

				// The result is an array value built from the cached values, not a reference.
				return new ExcelCalcValue(new CLRArrayProxy(values));
			}
		}

		/// <summary>The worksheet of the region.</summary>
		public new WorksheetReferenceExternal WorksheetReference
		{
			get { return this._worksheetReference; }
		}

		/// <summary>
		/// The cells are yielded row by row, left to right within each row, each one obtained from
		/// the owner's worksheet reference.
		/// </summary>
		private sealed class CellCollection : IExcelCalcReferenceCollectionEx
		{
			private readonly ExternalRegionCalcReference _owner;

			public CellCollection(ExternalRegionCalcReference owner)
			{
				this._owner = owner;
			}

			public IEnumerator<IExcelCalcReference> GetEnumerator()
			{
				// The owner's address is read when enumeration starts.
				WorksheetRegionAddress address = this._owner._address;

				for (int row = address.FirstRowIndex; row <= address.LastRowIndex; row++)
				{
					for (short column = address.FirstColumnIndex; column <= address.LastColumnIndex; column++)
						yield return this._owner._worksheetReference.GetCalcReference(new WorksheetCellAddress(row, column));
				}
			}

			/// <summary>
			/// The non-generic enumerator forwards to the generic one.
			/// </summary>
			IEnumerator IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}
		}
	}

	#endregion // ExternalRegionCalcReference

	#region MultiSheetExternalCellCalcReference

	/// <summary>
	/// The same cell on a span of worksheets of another workbook, as in [Book2.xlsx]Sheet1:Sheet3!A1.
	/// </summary>
	internal sealed class MultiSheetExternalCellCalcReference : RefBase
	{
		/// <summary>
		/// The first and last ends of the sheet span; the cells between them are found through
		/// their FirstWorksheetIndex values.
		/// </summary>
		private readonly WorksheetReferenceExternal _firstWorksheetReference;
		private readonly WorksheetReferenceExternal _lastWorksheetReference;
		private readonly WorksheetCellAddress _address;

		public MultiSheetExternalCellCalcReference(WorksheetReferenceExternal firstWorksheetReference, WorksheetReferenceExternal lastWorksheetReference, WorksheetCellAddress address)
		{
			this._firstWorksheetReference = firstWorksheetReference;
			this._lastWorksheetReference = lastWorksheetReference;
			this._address = address;
		}

		/// <summary>The address of the cell.</summary>
		public WorksheetCellAddress Address
		{
			get { return this._address; }
		}

		public WorksheetReferenceExternal FirstWorksheetReference
		{
			get { return this._firstWorksheetReference; }
		}

		public WorksheetReferenceExternal LastWorksheetReference
		{
			get { return this._lastWorksheetReference; }
		}

		public override short ColumnIndex
		{
			get { return this._address.ColumnIndex; }
		}

		public override bool ContainsReference(IExcelCalcReference inReference)
		{
			return this.Equals(inReference);
		}

		public override string ElementName
		{
			// Only the first worksheet's name is joined to the address.
			get { return this._firstWorksheetReference.ReferenceName + this._address.ToString(); }
		}

		protected override bool EqualsReferenceHelper(IExcelCalcReference resolvedReference)
		{
			MultiSheetExternalCellCalcReference other = resolvedReference as MultiSheetExternalCellCalcReference;
			// Equal only when both ends of the span and the address all match.
			return other != null && other._firstWorksheetReference == this._firstWorksheetReference
				&& other._lastWorksheetReference == this._lastWorksheetReference && other._address.Equals(this._address);
		}

		public override int GetHashCode()
		{
			// The last sheet's hash is shifted left 1, so swapping the first and last sheets
			// usually changes the result.
			return this._firstWorksheetReference.GetHashCode() ^ (this._lastWorksheetReference.GetHashCode() << 1) ^ this._address.GetHashCode();
		}

		public override bool IsEnumerable
		{
			get { return true; }
		}

		public override bool IsSubsetReference(IExcelCalcReference inReference)
		{
			return this.Equals(inReference);
		}

		public override IExcelCalcReferenceCollectionEx References
		{
			get
			{
				List<IExcelCalcReference> cells = new List<IExcelCalcReference>();
				// Every worksheet in the span is looked up by index through the first sheet's
				// workbook reference.
				WorkbookReferenceBase workbook = this._firstWorksheetReference.WorkbookReference;

				// The range is inclusive. For example, indexes 0 and 2 give three cell references;
				// if the last index is below the first, the list is empty.
				for (int i = this._firstWorksheetReference.FirstWorksheetIndex; i <= this._lastWorksheetReference.FirstWorksheetIndex; i++)
					cells.Add(workbook.GetWorksheetReference(i).GetCalcReference(this._address));

				// The list is rebuilt on each access, including each read of ValueInternal.
				return new ListCollection(cells);
			}
		}

		public override WorksheetRow Row
		{
			get { return null; }
		}

		public override int RowIndex
		{
			get { return this._address.RowIndex; }
		}

		protected override ExcelCalcValue ValueInternal
		{
			get
			{
				List<ArrayProxy> arrays = new List<ArrayProxy>();

				// Each sheet's cell value becomes one ArrayProxy, in sheet order, and the result
				// wraps the array of them.
				foreach (IExcelCalcReference cell in this.References)
					arrays.Add(new CLRArrayProxy(cell.Value));

				return new ExcelCalcValue(arrays.ToArray());
			}
		}

		/// <summary>
		/// Wraps a list that is already built; enumeration yields it in list order.
		/// </summary>
		private sealed class ListCollection : IExcelCalcReferenceCollectionEx
		{
			private readonly List<IExcelCalcReference> _references;

			public ListCollection(List<IExcelCalcReference> references)
			{
				this._references = references;
			}

			public IEnumerator<IExcelCalcReference> GetEnumerator()
			{
				return this._references.GetEnumerator();
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}
		}
	}

	#endregion // MultiSheetExternalCellCalcReference
}
