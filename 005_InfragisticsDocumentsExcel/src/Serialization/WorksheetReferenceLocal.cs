/*
 * Resolves formula references against a live Worksheet of the workbook that holds the formula. A
 * worksheet whose Workbook is null resolves to the reference error for cell, region and
 * multi-sheet references alike. Multi-sheet references require both ends to be local and are put
 * in ascending sheet order before a MultiSheetRegionCalcReference is built. Name lookup tries the
 * worksheet scope first and then the workbook scope.
 */
using System;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// A reference to a worksheet of the workbook itself.
	/// </summary>
	internal class WorksheetReferenceLocal : WorksheetReferenceSingle
	{
		private readonly Worksheet _worksheet;

		public WorksheetReferenceLocal(WorkbookReferenceBase workbook, Worksheet worksheet)
			: base(workbook)
		{
			this._worksheet = worksheet;
		}

		public override int FirstWorksheetIndex
		{
			get { return this._worksheet.Index; }
		}

		public override IExcelCalcReference GetCalcReference(WorksheetCellAddress cellAddress)
		{
			// A worksheet whose Workbook is null yields the error rather than reading its rows.
			if (!cellAddress.IsValid || this._worksheet.Workbook == null)
				return ExcelReferenceError.Instance;

			return this._worksheet.Rows[cellAddress.RowIndex].GetCellCalcReference(cellAddress.ColumnIndex);
		}

		public override IExcelCalcReference GetCalcReference(WorksheetRegionAddress regionAddress)
		{
			if (!regionAddress.IsValid || this._worksheet.Workbook == null)
				return ExcelReferenceError.Instance;

			// Region references come from the worksheet's cached region for that address, not from
			// a new object each time.
			return this._worksheet.GetCachedRegion(regionAddress).CalcReference;
		}

		public override IExcelCalcReference GetMultiSheetCalcReference(WorksheetReference lastSheetReference, WorksheetCellAddress cellAddress)
		{
			// A single cell becomes a one-cell region, so both overloads share the region path and
			// its checks.
			return this.GetMultiSheetCalcReference(lastSheetReference, new WorksheetRegionAddress(cellAddress, cellAddress));
		}

		public override IExcelCalcReference GetMultiSheetCalcReference(WorksheetReference lastSheetReference, WorksheetRegionAddress regionAddress)
		{
			WorksheetReferenceLocal last = lastSheetReference as WorksheetReferenceLocal;

			if (last == null || !regionAddress.IsValid)
				return ExcelReferenceError.Instance;

			Worksheet first = this._worksheet;
			Worksheet lastWorksheet = last._worksheet;

			if (first.Workbook == null || lastWorksheet.Workbook == null)
				return ExcelReferenceError.Instance;

			// Puts the lower index first: Sheet3:Sheet1 with indices 2 and 0 becomes first index
			// 0, last index 2.
			if (lastWorksheet.Index < first.Index)
			{
				Worksheet temp = first;
				first = lastWorksheet;
				lastWorksheet = temp;
			}

			return new MultiSheetRegionCalcReference(first, lastWorksheet, regionAddress);
		}

		/// <summary>
		/// A name of the worksheet, or else a name of the workbook.
		/// </summary>
		public override NamedReferenceBase GetNamedReference(string name)
		{
			// A name scoped to the worksheet wins; only when that lookup gives null is the
			// workbook scope tried, so a sheet-level name hides a workbook-level name of the same
			// text.
			return this.WorkbookReference.GetNamedReference(name, this._worksheet, false)
				?? this.WorkbookReference.GetNamedReference(name, this.WorkbookReference.WorkbookScope, false);
		}

		public override bool IsExternal
		{
			get { return false; }
		}

		public override string Name
		{
			get { return this._worksheet.Name; }
		}

		public override object NamedReferenceScope
		{
			get { return this._worksheet; }
		}

		/// <summary>The worksheet.</summary>
		public Worksheet Worksheet
		{
			get { return this._worksheet; }
		}
	}
}
