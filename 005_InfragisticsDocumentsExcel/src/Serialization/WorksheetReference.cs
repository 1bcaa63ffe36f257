/*
 * Abstract base for a reference to one or more worksheets, possibly in an external workbook. A
 * reference can start unconnected and be resolved later. Connect(FormulaContext) first resolves
 * its workbook reference, or falls back to the context's current workbook when it has none. It
 * then passes the result to the virtual Connect(WorkbookReferenceBase), which subclasses override
 * to find the actual sheet. By default a reference counts as connected, ends at its first sheet
 * index and uses itself as the named-reference scope.
 */
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.Serialization
{
    internal abstract class WorksheetReference 
    {
        /// <summary>
        /// Null means the reference targets the workbook the formula belongs to, which is the case
        /// Connect handles through the context.
        /// </summary>
        private WorkbookReferenceBase workbookReference;

        protected WorksheetReference(WorkbookReferenceBase workbook)
        {
            this.workbookReference = workbook;
        }
        internal WorksheetReference Connect(FormulaContext context)
        {
            // An already connected reference returns itself, so repeated Connect calls do no
            // further work.
            if (this.IsConnected)
            {
                return this;
            }

            if (this.WorkbookReference == null)
            {
                // This is a reference to the current workbook so connect to the 
                // current workbook reference.
                if(context.Workbook == null)
                    return this;

                // The context's current workbook reference is cast so the overload below receives
                // it; without a workbook in the context the reference was returned unchanged just
                // above.
                return this.Connect((WorkbookReferenceBase)context.Workbook.CurrentWorkbookReference);
            }

            // For a reference with its own workbook, that workbook reference is connected first
            // and the sheet is then resolved against whatever it returns.
            return this.Connect(this.WorkbookReference.Connect(context));
        }

        /// <summary>
        /// The default leaves the reference as is; subclasses override this to look up their sheet
        /// in the given workbook reference.
        /// </summary>
        internal virtual WorksheetReference Connect(WorkbookReferenceBase workbookReference)
        {
            return this;
        }

        /// <summary>
        /// Disconnects this WorksheetReference from its workbook reference.
        /// </summary>
        /// <returns>An unconnected reference.</returns>
        public abstract WorksheetReference Disconnect();

        public abstract IExcelCalcReference GetCalcReference(WorksheetCellAddress cellAddress);

        public abstract IExcelCalcReference GetCalcReference(WorksheetRegionAddress regionAddress);

        public abstract string GetReferenceName(GetFormulaStringInfo getFormulaStringInfo, bool forceIncludeScopeName = false);

        public virtual bool IsConnected
        {
            get { return true; }
        }

        public abstract int FirstWorksheetIndex
        {
            get;
        }

        public abstract NamedReferenceBase GetNamedReference(string name);

        public abstract bool IsExternal
        {
            get;
        }
        public abstract bool IsMultiSheet
        {
            get;
        }

        /// <summary>
        /// A single-sheet reference ends where it starts: FirstWorksheetIndex 2 gives 2 here too.
        /// </summary>
        public virtual int LastWorksheetIndex
        {
            get { return this.FirstWorksheetIndex; }
        }

        public virtual object NamedReferenceScope
        {
            get { return this; }
        }

        /// <summary>
        /// Gets the reference string including reference name.
        /// </summary>
        public string ReferenceName
        {
            get
            {
                // Formats with default options and leaves forceIncludeScopeName false.
                return this.GetReferenceName(GetFormulaStringInfo.Default);
            }
        }

        public WorkbookReferenceBase WorkbookReference
        {
            get
            {
                return this.workbookReference;
            }
        }
    }
}
