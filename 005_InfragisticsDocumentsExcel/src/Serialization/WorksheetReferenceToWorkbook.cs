/*
 * Stands for a workbook-level reference with no sheet name and sheet index -2. Any cell or region
 * calc reference built from it is ExcelReferenceError.Instance. Named references are looked up in
 * the workbook's own scope, which is also what it reports as NamedReferenceScope. Connecting asks
 * the target workbook reference for the sheet reference at index -2. Connection and external
 * status come straight from its workbook reference.
 */
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.Serialization
{
    internal class WorksheetReferenceToWorkbook : WorksheetReferenceSingle
    {
        public WorksheetReferenceToWorkbook(WorkbookReferenceBase workbook)
            : base(workbook)
        {
        }

        internal override WorksheetReference Connect(WorkbookReferenceBase workbookReference)
        {
            // The connected object is whatever the workbook reference returns for index -2, not a
            // new instance of this class.
            return workbookReference.GetWorksheetReference(this.FirstWorksheetIndex);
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
            // The lookup uses the workbook's own scope, so names are resolved at workbook level
            // rather than against a sheet.
            return this.WorkbookReference.GetNamedReference(name, this.WorkbookReference.WorkbookScope, true);
        }

        public override bool IsConnected
        {
            get
            {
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
            // A null name means Disconnect yields an unconnected reference carrying the workbook's
            // file name but no sheet name.
            get { return null; }
        }

        public override object NamedReferenceScope
        {
            get { return this.WorkbookReference.WorkbookScope; }
        }
    }
}
