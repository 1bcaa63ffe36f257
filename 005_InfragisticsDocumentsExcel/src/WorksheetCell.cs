using System;
using System.Globalization;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A cell of a worksheet. Cells are light handles on the row's storage: two cells of the same
	/// row and column are equal.
	/// </summary>
	public class WorksheetCell : IFormattedStringOwner
	{
		private readonly WorksheetRow _row;
		private readonly short _columnIndex;

		internal WorksheetCell(WorksheetRow row, short columnIndex)
		{
			_row = row;
			_columnIndex = columnIndex;
		}

		#region Properties

		/// <summary>The row of the cell.</summary>
		public WorksheetRow Row
		{
			get { return _row; }
		}

		/// <summary>The worksheet of the cell.</summary>
		public Worksheet Worksheet
		{
			get { return _row.Worksheet; }
		}

		/// <summary>The zero-based row index.</summary>
		public int RowIndex
		{
			get { return _row.Index; }
		}

		/// <summary>The zero-based column index.</summary>
		public int ColumnIndex
		{
			get { return _columnIndex; }
		}

		internal short ColumnIndexInternal
		{
			get { return _columnIndex; }
		}

		internal WorksheetCellAddress Address
		{
			get { return new WorksheetCellAddress(_row.Index, _columnIndex); }
		}

		/// <summary>The value of the cell (the calculated value for a formula).</summary>
		public object Value
		{
			get { return _row.GetCellValue(_columnIndex); }
			set { _row.SetCellValue(_columnIndex, value); }
		}

		/// <summary>The format of the cell.</summary>
		public IWorksheetCellFormat CellFormat
		{
			get { return _row.GetCellFormatInternal(_columnIndex, true); }
		}

		/// <summary>True when the cell has a format of its own.</summary>
		public bool HasCellFormat
		{
			get { return _row.HasCellFormatForCell(_columnIndex); }
		}

		/// <summary>The comment of the cell, or null.</summary>
		public WorksheetCellComment Comment
		{
			get { return _row.GetCellCommentInternal(_columnIndex); }
			set { _row.SetCellCommentInternal(_columnIndex, value); }
		}

		/// <summary>The formula of the cell, or null.</summary>
		public Formula Formula
		{
			get { return _row.GetCellFormulaInternal(_columnIndex); }
		}

		/// <summary>The merged region the cell belongs to, or null.</summary>
		public WorksheetMergedCellsRegion AssociatedMergedCellsRegion
		{
			get { return _row.GetCellAssociatedMergedCellsRegionInternal(_columnIndex); }
		}

		#endregion // Properties

		#region Methods

		/// <summary>Parses the formula (e.g. "=SUM(A1:A3)") and puts it into the cell.</summary>
		public void ApplyFormula(string formula)
		{
			Workbook workbook = this.Worksheet.Workbook;
			Formula parsed = Formula.Parse(formula, workbook.CellReferenceMode, FormulaType.Formula, workbook.CurrentFormat, workbook.CultureResolved, null);
			parsed.ApplyTo(this);
		}

		/// <summary>The text of the cell formatted by its number format.</summary>
		public string GetText(TextFormatMode textFormatMode)
		{
			return _row.GetCellText(_columnIndex, textFormatMode);
		}

		// The region of this one cell.
		internal WorksheetRegion GetCachedRegion()
		{
			return this.Worksheet.GetCachedRegion(_row.Index, _columnIndex, _row.Index, _columnIndex);
		}

		/// <summary>The address of the cell, such as "B3".</summary>
		public override string ToString()
		{
			return this.ToString(this.Worksheet.CellReferenceMode, false);
		}

		/// <summary>The address of the cell in the reference mode given.</summary>
		public string ToString(CellReferenceMode cellReferenceMode)
		{
			return this.ToString(cellReferenceMode, false);
		}

		/// <summary>The address of the cell, optionally with the worksheet name.</summary>
		public string ToString(CellReferenceMode cellReferenceMode, bool includeWorksheetName)
		{
			return this.ToString(cellReferenceMode, includeWorksheetName, true, true);
		}

		/// <summary>The address of the cell, with relative or absolute ($) column and row.</summary>
		public string ToString(CellReferenceMode cellReferenceMode, bool includeWorksheetName, bool useRelativeColumn, bool useRelativeRow)
		{
			return _row.GetCellAddressString(_columnIndex, cellReferenceMode, includeWorksheetName, useRelativeColumn, useRelativeRow);
		}

		#region IFormattedStringOwner

		bool IFormattedStringOwner.AllowDefaultValues
		{
			get { return true; }
		}

		IWorkbookFont IFormattedStringOwner.GetDefaultFont()
		{
			return _row.GetResolvedCellFormat(_columnIndex).Font;
		}

		IWorkbookFontDefaultsResolver IFormattedStringOwner.GetFontDefaultsResolver()
		{
			return _row.GetResolvedCellFormat(_columnIndex);
		}

		void IFormattedStringOwner.OnFormattingChanged()
		{
		}

		void IFormattedStringOwner.OnUnformattedStringChanged(FormattedString sender)
		{
		}

		Sheet ISheetProvider.Sheet
		{
			get { return _row.Worksheet; }
		}

		#endregion // IFormattedStringOwner

		public override bool Equals(object obj)
		{
			WorksheetCell other = obj as WorksheetCell;
			return other != null && other._row == _row && other._columnIndex == _columnIndex;
		}

		public override int GetHashCode()
		{
			return _row.GetHashCode() ^ (_columnIndex << 16);
		}

		#endregion // Methods
	}
}
