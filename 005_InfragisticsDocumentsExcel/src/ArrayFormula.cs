using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A formula applied to a region as one: every cell of the region shows one element of its result.
	/// </summary>
	public class ArrayFormula : Formula
	{
		private WorksheetRegion _cellRange;

		internal ArrayFormula(byte creationCellReferenceModeEncoded)
			: base(creationCellReferenceModeEncoded, FormulaType.ArrayFormula)
		{
		}

		internal ArrayFormula(ArrayFormula formula, bool forceCloneTokenArray)
			: base(formula, forceCloneTokenArray)
		{
		}

		internal override Formula Clone()
		{
			return new ArrayFormula(this, false);
		}

		/// <summary>
		/// The region the formula is applied to, or null when it is not applied.
		/// </summary>
		public WorksheetRegion CellRange
		{
			get { return this._cellRange; }
			internal set { this._cellRange = value; }
		}

		internal override Sheet Sheet
		{
			get { return this._cellRange == null ? null : this._cellRange.Worksheet; }
		}

		internal override Workbook Workbook
		{
			get
			{
				Sheet sheet = this.Sheet;
				return sheet == null ? null : sheet.Workbook;
			}
		}

		internal override WorksheetCellAddress OwningCellAddress
		{
			get
			{
				if (this._cellRange == null)
					return WorksheetCellAddress.InvalidReference;

				return new WorksheetCellAddress(this._cellRange.FirstRow, (short)this._cellRange.FirstColumn);
			}
		}

		internal override short OwningCellColumnIndex
		{
			get { return this._cellRange == null ? (short)-1 : (short)this._cellRange.FirstColumn; }
		}

		internal override WorksheetRow OwningCellRow
		{
			get { return this._cellRange == null ? null : this._cellRange.Worksheet.Rows[this._cellRange.FirstRow]; }
		}
	}
}
