using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A column of a worksheet. Its settings live in the worksheet's column blocks.
	/// </summary>
	public class WorksheetColumn : RowColumnBase
	{
		private WorksheetColumnOwnedFormatProxy _cellFormat;

		internal WorksheetColumn(Worksheet worksheet, short index)
			: base(worksheet, index)
		{
		}

		internal short IndexInternal
		{
			get { return (short)this.Index; }
		}

		private WorksheetColumnBlock Block
		{
			get { return this.Worksheet.GetColumnBlock(this.IndexInternal); }
		}

		/// <summary>The format of the cells of the column that have none of their own.</summary>
		public override IWorksheetCellFormat CellFormat
		{
			get
			{
				if (_cellFormat == null)
					_cellFormat = new WorksheetColumnOwnedFormatProxy(this.Worksheet.Workbook.CellFormats, this);
				return _cellFormat;
			}
		}

		/// <summary>Whether the column is hidden.</summary>
		public override bool Hidden
		{
			get { return this.Block.Hidden; }
			set
			{
				if (this.Hidden == value)
					return;
				this.OnBeforeColumnChange().Hidden = value;
				this.OnAfterColumnChange();
			}
		}

		/// <summary>The outline level of the column.</summary>
		public override int OutlineLevel
		{
			get { return this.Block.OutlineLevel; }
			set
			{
				VerifyOutlineLevel(value);
				if (this.OutlineLevel == value)
					return;
				this.OnBeforeColumnChange().OutlineLevel = (byte)value;
				this.OnAfterColumnChange();
			}
		}

		/// <summary>The width in 256ths of the width of a '0' of the default font (padding included); -1 for the default width.</summary>
		public int Width
		{
			get { return this.Block.Width; }
			set
			{
				if (value < -1 || 255 * 256 < value)
					throw new ArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_ColumnWidth"));
				if (this.Width == value)
					return;
				WorksheetColumnBlock block = this.OnBeforeColumnChange();
				block.Width = value;
				block.IsCustomWidth = value >= 0;
				this.OnAfterColumnChange();
			}
		}

		/// <summary>Sets the width in the unit given.</summary>
		public void SetWidth(double value, WorksheetColumnWidthUnit units)
		{
			Utilities.VerifyEnumValue(units);
			this.Width = (int)Math.Round(this.Worksheet.ConvertToCharacter256thsHorizontal(value, units));
		}

		// Gives the column a block of its own to change; OnAfterColumnChange joins it back to
		// equal neighbors.
		internal WorksheetColumnBlock OnBeforeColumnChange()
		{
			return this.Worksheet.SplitColumnBlock(this.IndexInternal);
		}

		internal WorksheetColumnBlock OnAfterColumnChange()
		{
			this.Worksheet.JoinColumnBlocks();
			this.Worksheet.OnColumnExtentChanged(this.IndexInternal);
			return this.Block;
		}

		internal void OnCurrentFormatChanged()
		{
		}

		public override string ToString()
		{
			return "Column " + Utilities.GetColumnString(this.Index);
		}
	}
}
