using System;

namespace Infragistics.Documents.Excel.FormulaUtilities
{
	/// <summary>
	/// A rectangular region in a formula token, given by its top-left and bottom-right cell addresses.
	/// </summary>
	internal class CellAddressRange
	{
		#region Member Variables

		private CellAddress _topLeftCellAddress;
		private CellAddress _bottomRightCellAddress;

		#endregion // Member Variables

		#region Constructor

		public CellAddressRange(CellAddress topLeftCellAddress, CellAddress bottomRightCellAddress)
		{
			this._topLeftCellAddress = topLeftCellAddress;
			this._bottomRightCellAddress = bottomRightCellAddress;
		}

		#endregion // Constructor

		#region Properties

		public CellAddress BottomRightCellAddress
		{
			get { return this._bottomRightCellAddress; }
			set { this._bottomRightCellAddress = value; }
		}

		/// <summary>Whether either corner has a relative part.</summary>
		public bool HasRelativeAddresses
		{
			get { return this._topLeftCellAddress.HasRelativeAddresses || this._bottomRightCellAddress.HasRelativeAddresses; }
		}

		public CellAddress TopLeftCellAddress
		{
			get { return this._topLeftCellAddress; }
			set { this._topLeftCellAddress = value; }
		}

		#endregion // Properties

		#region Methods

		public override bool Equals(object obj)
		{
			CellAddressRange other = obj as CellAddressRange;

			if (other == null)
				return false;

			return this._topLeftCellAddress.Equals(other._topLeftCellAddress)
				&& this._bottomRightCellAddress.Equals(other._bottomRightCellAddress);
		}

		public override int GetHashCode()
		{
			return this._topLeftCellAddress.GetHashCode() ^ (this._bottomRightCellAddress.GetHashCode() << 1);
		}

		public override string ToString()
		{
			return this._topLeftCellAddress.ToString() + ":" + this._bottomRightCellAddress.ToString();
		}

		/// <summary>
		/// The text of the range in the context's reference mode; whole columns are written as A:B
		/// and whole rows as 1:2 in A1 mode.
		/// </summary>
		public string ToString(FormulaContext context, bool relativeAddressesAreOffsets)
		{
			CellAddress topLeft = this._topLeftCellAddress;
			CellAddress bottomRight = this._bottomRightCellAddress;
			WorksheetCellAddress origin = context.OwningCellAddress;

			int maxRows = Workbook.GetMaxRowCount(context.Format);
			int maxColumns = Workbook.GetMaxColumnCount(context.Format);

			bool allRows = !topLeft.RowAddressIsRelative && !bottomRight.RowAddressIsRelative
				&& topLeft.Row == 0 && bottomRight.Row == maxRows - 1;
			bool allColumns = !topLeft.ColumnAddressIsRelative && !bottomRight.ColumnAddressIsRelative
				&& topLeft.Column == 0 && bottomRight.Column == maxColumns - 1;

			if (allRows && !allColumns)
			{
				return CellAddress.GetColumnString(topLeft.Column, topLeft.ColumnAddressIsRelative, context.Format, origin.ColumnIndex, relativeAddressesAreOffsets, context.CellReferenceMode)
					+ ":"
					+ CellAddress.GetColumnString(bottomRight.Column, bottomRight.ColumnAddressIsRelative, context.Format, origin.ColumnIndex, relativeAddressesAreOffsets, context.CellReferenceMode);
			}

			if (allColumns && !allRows)
			{
				return CellAddress.GetRowString(topLeft.Row, topLeft.RowAddressIsRelative, context.Format, origin.RowIndex, relativeAddressesAreOffsets, context.CellReferenceMode)
					+ ":"
					+ CellAddress.GetRowString(bottomRight.Row, bottomRight.RowAddressIsRelative, context.Format, origin.RowIndex, relativeAddressesAreOffsets, context.CellReferenceMode);
			}

			return topLeft.ToString(context, relativeAddressesAreOffsets) + ":" + bottomRight.ToString(context, relativeAddressesAreOffsets);
		}

		/// <summary>
		/// A copy whose relative parts hold indexes.
		/// </summary>
		public CellAddressRange ToAbsolute(FormulaContext context, bool relativeAddressesAreOffsets)
		{
			return new CellAddressRange(
				this._topLeftCellAddress.ToAbsolute(context, relativeAddressesAreOffsets),
				this._bottomRightCellAddress.ToAbsolute(context, relativeAddressesAreOffsets));
		}

		/// <summary>
		/// The region the range refers to from the owning cell of <paramref name="context"/>; an
		/// invalid region when a corner cannot be resolved.
		/// </summary>
		public WorksheetRegionAddress ToAbsoluteAddress(FormulaContext context, bool relativeAddressesAreOffsets, bool invalidWhenOutOfRange)
		{
			WorksheetCellAddress topLeft = this._topLeftCellAddress.ToAbsoluteAddress(context, relativeAddressesAreOffsets, invalidWhenOutOfRange);
			WorksheetCellAddress bottomRight = this._bottomRightCellAddress.ToAbsoluteAddress(context, relativeAddressesAreOffsets, invalidWhenOutOfRange);

			if (!topLeft.IsValid || !bottomRight.IsValid)
				return WorksheetRegionAddress.InvalidReference;

			return new WorksheetRegionAddress(topLeft, bottomRight);
		}

		/// <summary>
		/// The region of <paramref name="worksheet"/> the range refers to from the cell at
		/// <paramref name="originRow"/> and <paramref name="originColumn"/> (-1 when there is none),
		/// or null when it cannot be resolved.
		/// </summary>
		public WorksheetRegion GetTargetRegion(Worksheet worksheet, int originRow, int originColumn, bool relativeAddressesAreOffsets)
		{
			if (worksheet == null)
				return null;

			FormulaContext context = new FormulaContext(worksheet, originRow, originColumn, worksheet.CurrentFormat, null, null, CellReferenceMode.A1);
			WorksheetRegionAddress address = this.ToAbsoluteAddress(context, relativeAddressesAreOffsets, true);

			if (!address.IsValid)
				return null;

			return worksheet.GetCachedRegion(address);
		}

		/// <summary>
		/// A copy whose relative parts hold offsets from the owning cell.
		/// </summary>
		public CellAddressRange ToOffset(FormulaContext context)
		{
			return new CellAddressRange(
				this._topLeftCellAddress.ToOffset(context),
				this._bottomRightCellAddress.ToOffset(context));
		}

		#endregion // Methods
	}
}
