using System;
using System.Globalization;
using System.Text;

namespace Infragistics.Documents.Excel.FormulaUtilities
{
	/// <summary>
	/// A cell address in a formula token: a row and a column, each either absolute ($A$1) or
	/// relative (A1). Relative parts of shared-formula tokens hold offsets from the owning cell
	/// instead of indexes; the methods take a flag saying which.
	/// </summary>
	internal class CellAddress
	{
		#region Member Variables

		private int _row;
		private bool _rowAddressIsRelative;
		private short _column;
		private bool _columnAddressIsRelative;

		#endregion // Member Variables

		#region Constructor

		public CellAddress(int row, bool rowAddressIsRelative, short column, bool columnAddressIsRelative)
		{
			this._row = row;
			this._rowAddressIsRelative = rowAddressIsRelative;
			this._column = column;
			this._columnAddressIsRelative = columnAddressIsRelative;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>The column index, or the column offset when it is relative and offsets are used.</summary>
		public short Column
		{
			get { return this._column; }
			set { this._column = value; }
		}

		public bool ColumnAddressIsRelative
		{
			get { return this._columnAddressIsRelative; }
			set { this._columnAddressIsRelative = value; }
		}

		/// <summary>Whether the row or the column is relative.</summary>
		public bool HasRelativeAddresses
		{
			get { return this._rowAddressIsRelative || this._columnAddressIsRelative; }
		}

		/// <summary>The row index, or the row offset when it is relative and offsets are used.</summary>
		public int Row
		{
			get { return this._row; }
			set { this._row = value; }
		}

		public bool RowAddressIsRelative
		{
			get { return this._rowAddressIsRelative; }
			set { this._rowAddressIsRelative = value; }
		}

		#endregion // Properties

		#region Methods

		#region Base Class Overrides

		public override bool Equals(object obj)
		{
			CellAddress other = obj as CellAddress;

			if (other == null)
				return false;

			return this._row == other._row
				&& this._column == other._column
				&& this._rowAddressIsRelative == other._rowAddressIsRelative
				&& this._columnAddressIsRelative == other._columnAddressIsRelative;
		}

		public override int GetHashCode()
		{
			return this._row ^ (this._column << 20) ^ (this._rowAddressIsRelative ? 0x40000000 : 0) ^ (this._columnAddressIsRelative ? 0x20000000 : 0);
		}

		public override string ToString()
		{
			return GetCellReferenceString(this._row, this._column, WorkbookFormat.Excel2007, this._rowAddressIsRelative, this._columnAddressIsRelative, -1, -1, false, CellReferenceMode.A1);
		}

		#endregion // Base Class Overrides

		/// <summary>
		/// The text of the address in the context's reference mode.
		/// </summary>
		public string ToString(FormulaContext context, bool relativeAddressesAreOffsets)
		{
			WorksheetCellAddress origin = context.OwningCellAddress;

			return GetCellReferenceString(this._row, this._column, context.Format,
				this._rowAddressIsRelative, this._columnAddressIsRelative,
				origin.RowIndex, origin.ColumnIndex, relativeAddressesAreOffsets, context.CellReferenceMode);
		}

		/// <summary>
		/// A copy whose relative parts hold indexes: offsets are added to the owning cell.
		/// </summary>
		public CellAddress ToAbsolute(FormulaContext context, bool relativeAddressesAreOffsets)
		{
			if (!relativeAddressesAreOffsets || !this.HasRelativeAddresses)
				return new CellAddress(this._row, this._rowAddressIsRelative, this._column, this._columnAddressIsRelative);

			WorksheetCellAddress origin = context.OwningCellAddress;
			int maxRows = Workbook.GetMaxRowCount(context.Format);
			int maxColumns = Workbook.GetMaxColumnCount(context.Format);

			int row = this._rowAddressIsRelative ? Wrap(origin.RowIndex + this._row, maxRows) : this._row;
			int column = this._columnAddressIsRelative ? Wrap(origin.ColumnIndex + this._column, maxColumns) : this._column;

			return new CellAddress(row, this._rowAddressIsRelative, (short)column, this._columnAddressIsRelative);
		}

		/// <summary>
		/// The cell the address refers to from the owning cell of <paramref name="context"/>.
		/// </summary>
		/// <param name="context">The context of the formula.</param>
		/// <param name="relativeAddressesAreOffsets">Whether relative parts hold offsets from the owning cell.</param>
		/// <param name="invalidWhenOutOfRange">Whether an address past the edge of the sheet is invalid; otherwise it wraps around.</param>
		public WorksheetCellAddress ToAbsoluteAddress(FormulaContext context, bool relativeAddressesAreOffsets, bool invalidWhenOutOfRange)
		{
			int row = this._row;
			int column = this._column;

			if (relativeAddressesAreOffsets && this.HasRelativeAddresses)
			{
				WorksheetCellAddress origin = context.OwningCellAddress;

				if (this._rowAddressIsRelative)
					row += Math.Max(0, origin.RowIndex);

				if (this._columnAddressIsRelative)
					column += Math.Max((short)0, origin.ColumnIndex);
			}

			int maxRows = Workbook.GetMaxRowCount(context.Format);
			int maxColumns = Workbook.GetMaxColumnCount(context.Format);

			if (row < 0 || row >= maxRows || column < 0 || column >= maxColumns)
			{
				if (invalidWhenOutOfRange)
					return WorksheetCellAddress.InvalidReference;

				row = Wrap(row, maxRows);
				column = Wrap(column, maxColumns);
			}

			return new WorksheetCellAddress(row, (short)column);
		}

		/// <summary>
		/// A copy whose relative parts hold offsets from the owning cell.
		/// </summary>
		public CellAddress ToOffset(FormulaContext context)
		{
			WorksheetCellAddress origin = context.OwningCellAddress;

			int row = this._rowAddressIsRelative ? this._row - Math.Max(0, origin.RowIndex) : this._row;
			int column = this._columnAddressIsRelative ? this._column - Math.Max((short)0, origin.ColumnIndex) : this._column;

			return new CellAddress(row, this._rowAddressIsRelative, (short)column, this._columnAddressIsRelative);
		}

		private static int Wrap(int index, int count)
		{
			index %= count;

			if (index < 0)
				index += count;

			return index;
		}

		#region Static Text Methods

		/// <summary>
		/// The text of a cell address, such as A1, $A$1 or R[1]C2.
		/// </summary>
		/// <param name="row">The row index, or offset for a relative row when <paramref name="relativeAddressesAreOffsets"/> is true.</param>
		/// <param name="column">The column index, or offset likewise.</param>
		/// <param name="format">The file format whose sheet size applies.</param>
		/// <param name="rowIsRelative">Whether the row is relative.</param>
		/// <param name="columnIsRelative">Whether the column is relative.</param>
		/// <param name="originRow">The row of the owning cell (for R1C1 and offsets), or -1.</param>
		/// <param name="originColumn">The column of the owning cell, or -1.</param>
		/// <param name="relativeAddressesAreOffsets">Whether relative parts hold offsets.</param>
		/// <param name="mode">The reference mode.</param>
		public static string GetCellReferenceString(int row, int column, WorkbookFormat format, bool rowIsRelative, bool columnIsRelative,
			int originRow, int originColumn, bool relativeAddressesAreOffsets, CellReferenceMode mode)
		{
			if (mode == CellReferenceMode.R1C1)
			{
				return GetRowString(row, rowIsRelative, format, originRow, relativeAddressesAreOffsets, mode)
					+ GetColumnString(column, columnIsRelative, format, originColumn, relativeAddressesAreOffsets, mode);
			}

			return GetColumnString(column, columnIsRelative, format, originColumn, relativeAddressesAreOffsets, mode)
				+ GetRowString(row, rowIsRelative, format, originRow, relativeAddressesAreOffsets, mode);
		}

		/// <summary>
		/// The A1 text of a column, such as B or $B.
		/// </summary>
		public static string GetColumnString(int column, bool isRelative, WorkbookFormat format, int originColumn)
		{
			return GetColumnString(column, isRelative, format, originColumn, false, CellReferenceMode.A1);
		}

		/// <summary>
		/// The text of a column: B or $B in A1 mode, C2 or C[1] in R1C1 mode.
		/// </summary>
		public static string GetColumnString(int column, bool isRelative, WorkbookFormat format, int originColumn, bool relativeAddressesAreOffsets, CellReferenceMode mode)
		{
			int maxColumns = Workbook.GetMaxColumnCount(format);

			if (mode == CellReferenceMode.R1C1)
				return "C" + GetR1C1Part(column, isRelative, originColumn, relativeAddressesAreOffsets, maxColumns);

			if (isRelative && relativeAddressesAreOffsets && originColumn >= 0)
				column = Wrap(originColumn + column, maxColumns);

			string letters = Utilities.GetColumnString(column);
			return isRelative ? letters : "$" + letters;
		}

		/// <summary>
		/// The text of a row: 3 or $3 in A1 mode, R3 or R[1] in R1C1 mode.
		/// </summary>
		public static string GetRowString(int row, bool isRelative, WorkbookFormat format, int originRow, bool relativeAddressesAreOffsets, CellReferenceMode mode)
		{
			int maxRows = Workbook.GetMaxRowCount(format);

			if (mode == CellReferenceMode.R1C1)
				return "R" + GetR1C1Part(row, isRelative, originRow, relativeAddressesAreOffsets, maxRows);

			if (isRelative && relativeAddressesAreOffsets && originRow >= 0)
				row = Wrap(originRow + row, maxRows);

			string number = (row + 1).ToString(CultureInfo.InvariantCulture);
			return isRelative ? number : "$" + number;
		}

		private static string GetR1C1Part(int index, bool isRelative, int origin, bool relativeAddressesAreOffsets, int count)
		{
			if (!isRelative)
				return (index + 1).ToString(CultureInfo.InvariantCulture);

			int offset;
			if (relativeAddressesAreOffsets)
				offset = index;
			else if (origin >= 0)
				offset = index - origin;
			else
				return (index + 1).ToString(CultureInfo.InvariantCulture);

			// Offsets go the short way around the sheet, so R[-1] is used rather than R[1048575].
			if (offset > count / 2)
				offset -= count;
			else if (offset < -count / 2)
				offset += count;

			return offset == 0 ? string.Empty : "[" + offset.ToString(CultureInfo.InvariantCulture) + "]";
		}

		#endregion // Static Text Methods

		#endregion // Methods
	}
}
