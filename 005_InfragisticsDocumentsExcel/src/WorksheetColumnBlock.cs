using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A run of adjacent columns with the same settings. The blocks of a worksheet cover every
	/// column, in order.
	/// </summary>
	internal class WorksheetColumnBlock
	{
		public WorksheetColumnBlock(short firstColumnIndex, short lastColumnIndex, WorksheetCellFormatData cellFormat)
		{
			this.FirstColumnIndex = firstColumnIndex;
			this.LastColumnIndex = lastColumnIndex;
			this.CellFormat = cellFormat;
			this.Width = -1;
		}

		public short FirstColumnIndex { get; set; }

		public short LastColumnIndex { get; set; }

		// The width in 256ths of a character, or -1 for the default width.
		public int Width { get; set; }

		public bool Hidden { get; set; }

		public byte OutlineLevel { get; set; }

		public bool IsCustomWidth { get; set; }

		public WorksheetCellFormatData CellFormat { get; set; }

		public bool IsEmpty
		{
			get { return this.Width < 0 && !this.Hidden && this.OutlineLevel == 0 && !this.IsCustomWidth && (this.CellFormat == null || this.CellFormat.IsEmpty); }
		}

		public WorksheetColumnBlock Clone(short firstColumnIndex, short lastColumnIndex)
		{
			WorksheetColumnBlock clone = new WorksheetColumnBlock(firstColumnIndex, lastColumnIndex, this.CellFormat);
			clone.Width = this.Width;
			clone.Hidden = this.Hidden;
			clone.OutlineLevel = this.OutlineLevel;
			clone.IsCustomWidth = this.IsCustomWidth;
			return clone;
		}

		// True when the other block has the same settings, so the two can be joined.
		public bool HasSameData(WorksheetColumnBlock other)
		{
			return other.Width == this.Width &&
				other.Hidden == this.Hidden &&
				other.OutlineLevel == this.OutlineLevel &&
				other.IsCustomWidth == this.IsCustomWidth &&
				object.ReferenceEquals(other.CellFormat, this.CellFormat);
		}

		public void VerifyFormatLimits(FormatLimitErrors limitErrors, WorkbookFormat testFormat)
		{
			if (this.OutlineLevel > RowColumnBase.MaxOutlineLevel)
				limitErrors.AddError(Utilities.GetString("LE_FormatLimitError_OutlineLevel"));
		}

		public override string ToString()
		{
			return string.Format("Columns {0}-{1}", this.FirstColumnIndex, this.LastColumnIndex);
		}
	}
}
