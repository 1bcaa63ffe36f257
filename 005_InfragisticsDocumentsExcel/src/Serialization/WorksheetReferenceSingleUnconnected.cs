/*
 * Holds a worksheet named in a formula: only the worksheet name and an unconnected workbook
 * reference built from an optional file name. Until it is connected, every calculation reference
 * is the reference error and no names resolve. Connect replaces it with the reference that a
 * connected workbook gives for the stored name. GetReferenceName rebuilds the text form from the
 * file name and the sheet name.
 */
using System;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// A worksheet named in a formula before the formula is connected to a workbook; connecting
	/// looks the worksheet up by name.
	/// </summary>
	internal class WorksheetReferenceSingleUnconnected : WorksheetReferenceSingle
	{
		private readonly string _worksheetName;

		/// <param name="workbookFileName">The file name of the workbook, or null for the workbook the formula is in.</param>
		/// <param name="worksheetName">The name of the worksheet.</param>
		public WorksheetReferenceSingleUnconnected(string workbookFileName, string worksheetName)
			: base(new WorkbookReferenceUnconnected(workbookFileName, false))
		{
			this._worksheetName = worksheetName;
		}

		internal override WorksheetReference Connect(WorkbookReferenceBase workbookReference)
		{
			// Connecting to a missing or still-unconnected workbook keeps this reference, so
			// Connect can be called again later.
			if (workbookReference == null || !workbookReference.IsConnected)
				return this;

			return workbookReference.GetWorksheetReference(this._worksheetName);
		}

		public override int FirstWorksheetIndex
		{
			get { return -2; }
		}

		public override IExcelCalcReference GetCalcReference(WorksheetCellAddress cellAddress)
		{
			return ExcelReferenceError.Instance;
		}

		public override IExcelCalcReference GetCalcReference(WorksheetRegionAddress regionAddress)
		{
			return ExcelReferenceError.Instance;
		}

		public override IExcelCalcReference GetMultiSheetCalcReference(WorksheetReference lastSheetReference, WorksheetCellAddress cellAddress)
		{
			return ExcelReferenceError.Instance;
		}

		public override IExcelCalcReference GetMultiSheetCalcReference(WorksheetReference lastSheetReference, WorksheetRegionAddress regionAddress)
		{
			return ExcelReferenceError.Instance;
		}

		public override NamedReferenceBase GetNamedReference(string name)
		{
			return null;
		}

		public override string GetReferenceName(GetFormulaStringInfo getFormulaStringInfo, bool forceIncludeScopeName)
		{
			string fileName = this.WorkbookReference.FileName;
			// With file name Book2.xlsx and sheet Data, the text passed for quoting is
			// [Book2.xlsx]Data, followed by the appended "!". With a null file name, only the
			// sheet name is passed.
			string prefix = fileName == null ? string.Empty : "[" + fileName + "]";
			return CurrentWorkbookReference.QuoteWorksheetNameIfNeeded(prefix + this._worksheetName) + "!";
		}

		public override bool IsConnected
		{
			get { return false; }
		}

		public override bool IsExternal
		{
			// Whether the reference is external comes from the workbook reference built in the
			// constructor from the file name.
			get { return this.WorkbookReference.IsExternal; }
		}

		public override string Name
		{
			get { return this._worksheetName; }
		}
	}
}
