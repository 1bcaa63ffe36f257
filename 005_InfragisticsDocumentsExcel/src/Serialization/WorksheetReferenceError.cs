/*
 * Represents a sheet reference whose name is #REF!. Every calc reference it produces, single or
 * multi-sheet, is ExcelReferenceError.Instance, and it finds no named references. Its sheet index
 * is -1, and connecting asks the target workbook reference for the sheet reference at that index.
 * Connection and external status come straight from its workbook reference, so those properties
 * need a non-null one.
 */
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.Serialization
{
    internal class WorksheetReferenceError : WorksheetReferenceSingle
    {
        public WorksheetReferenceError(WorkbookReferenceBase workbook)
            : base(workbook)
        {
        }

        internal override WorksheetReference Connect(WorkbookReferenceBase workbookReference)
        {
            // Resolves through GetWorksheetReference(-1), so the connected object is whatever the
            // workbook reference keeps for that index.
            return workbookReference.GetWorksheetReference(FirstWorksheetIndex);
        }

        public override int FirstWorksheetIndex
        {
            get { return -1; }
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
            // Null tells callers that no named reference can be reached through this sheet
            // reference.
            return null;
        }

        public override bool IsConnected
        {
            get
            {
                // Reports connected only when the underlying workbook reference is, overriding the
                // base default of true.
                return this.WorkbookReference.IsConnected;
            }
        }

        public override bool IsExternal
        {
            get
            {
                return this.WorkbookReference.IsExternal;
            }
        }

        public override string Name
        {
            get { return "#REF!"; }
        }
    }
}
