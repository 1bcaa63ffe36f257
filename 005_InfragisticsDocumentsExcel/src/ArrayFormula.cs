using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A formula applied to a region as one: every cell of the region shows one element of its result.
	/// </summary>
	public class ArrayFormula : Formula, IRegionBlockingValue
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

		/// <summary>
		/// Parses the text of an array formula; returns false when it is not a valid formula.
		/// </summary>
		internal static bool TryParse(string value, CellReferenceMode cellReferenceMode, WorkbookFormat format, System.Globalization.CultureInfo culture,
			out ArrayFormula formula, out FormulaParseException exception, System.Collections.Generic.IList<Serialization.WorkbookReferenceBase> indexedReferences)
		{
			Formula parsed;
			bool result = Formula.TryParse(value, cellReferenceMode, FormulaType.ArrayFormula, format, culture, indexedReferences, out parsed, out exception);
			formula = parsed as ArrayFormula;
			return result && formula != null;
		}

		/// <summary>
		/// Puts the formula into <paramref name="region"/> as one: each cell shows one element of the result.
		/// </summary>
		public override void ApplyTo(WorksheetRegion region)
		{
			if (region == null)
				throw new ArgumentNullException("region");

			this._cellRange = region;
			Worksheet worksheet = region.Worksheet;

			for (int rowIndex = region.FirstRow; rowIndex <= region.LastRow; rowIndex++)
			{
				WorksheetRow row = worksheet.Rows[rowIndex];

				for (int columnIndex = region.FirstColumn; columnIndex <= region.LastColumn; columnIndex++)
					row.SetCellValueRaw((short)columnIndex, new ArrayInteriorFormula(this), true);
			}
		}

		internal override Formula Clone()
		{
			return new ArrayFormula(this, false);
		}

		#region IRegionBlockingValue

		WorksheetRegion IRegionBlockingValue.BlockedRegion
		{
			get { return this._cellRange; }
		}

		/// <summary>Clears the cells of the array formula (Excel removes an array formula as a whole).</summary>
		void IRegionBlockingValue.RemoveFromRegion()
		{
			WorksheetRegion region = this._cellRange;
			if (region == null)
				return;

			Worksheet worksheet = region.Worksheet;
			for (int rowIndex = region.FirstRow; rowIndex <= region.LastRow; rowIndex++)
			{
				WorksheetRow row = worksheet.Rows[rowIndex];
				for (int columnIndex = region.FirstColumn; columnIndex <= region.LastColumn; columnIndex++)
					row.SetCellValueRaw((short)columnIndex, null, true);
			}

			this._cellRange = null;
		}

		void IRegionBlockingValue.ThrowBlockingException()
		{
			throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_ArrayFormulaBlocking"));
		}

		void IRegionBlockingValue.ThrowExceptionWhenMergedCellsInRegion()
		{
			throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_ArrayFormulaMergedCells"));
		}

		void IRegionBlockingValue.ThrowExceptionWhenTableInRegion()
		{
			throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_ArrayFormulaInTable"));
		}

		#endregion // IRegionBlockingValue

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
