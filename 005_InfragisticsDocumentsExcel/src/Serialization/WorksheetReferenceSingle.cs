/*
 * Base for references to exactly one sheet. IsMultiSheet is sealed to false, and subclasses supply
 * a sheet Name and calc references that span to a last sheet. Disconnect builds an unconnected
 * reference holding the workbook's file name, or null without a workbook reference, plus the sheet
 * name. Reference text comes from the workbook reference, using the first and last sheet indexes.
 */
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.Serialization
{
    internal abstract class WorksheetReferenceSingle : WorksheetReference
    {
        protected WorksheetReferenceSingle(WorkbookReferenceBase workbook)
            : base(workbook)
        {
        }
        public override WorksheetReference Disconnect()
        {
            string workbookName = null;
            WorkbookReferenceBase workbookRef = this.WorkbookReference;
            if (workbookRef != null)
            {
                workbookName = workbookRef.FileName;
            }

            return new WorksheetReferenceSingleUnconnected(workbookName, this.Name);
        }
        public override string GetReferenceName(GetFormulaStringInfo getFormulaStringInfo, bool forceIncludeScopeName)
        {
            // WorkbookReference is used without a null check here, so formatting needs a workbook
            // reference even though Disconnect handles its absence.
            return this.WorkbookReference.GetWorksheetReferenceString(this.FirstWorksheetIndex, this.LastWorksheetIndex, getFormulaStringInfo, forceIncludeScopeName);
        }

        public abstract IExcelCalcReference GetMultiSheetCalcReference(WorksheetReference lastSheetReference, WorksheetCellAddress cellAddress);

        public abstract IExcelCalcReference GetMultiSheetCalcReference(WorksheetReference lastSheetReference, WorksheetRegionAddress regionAddress);

        public abstract string Name
        {
            get;
        }

        public sealed override bool IsMultiSheet
        {
            get { return false; }
        }
    }
}
