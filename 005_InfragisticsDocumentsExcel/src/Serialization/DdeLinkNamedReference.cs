/*
 * Represents a name defined inside a DDE-link workbook reference. The name is never calculated and
 * cannot be undone. It takes its culture and its text prefix from the owning
 * DdeLinkWorkbookReference, which is set once at construction.
 */
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization
{
    internal class DdeLinkNamedReference : NamedReferenceBase
    {
        #region Member Variables

        DdeLinkWorkbookReference _workbook;
        #endregion // Member Variables

        #region Constructor
        internal DdeLinkNamedReference(DdeLinkWorkbookReference workbook, object scope)
            : base(scope, false)
        {
            this._workbook = workbook;
        }
        #endregion // Constructor

        #region Base Overrides
        internal override RefBase CalcReference
        {
            // Calculation always gets the shared reference-error instance instead of a real cell
            // or range reference.
            get { return ExcelReferenceError.Instance; }
        }

        internal override bool CanUndo
        {
            get { return false; }
        }

        internal override CultureInfo Culture
        {
            get { return _workbook.TargetWorkbook.CultureResolved; }
        }
        
        public override string ToString()
        {
            // Uses the shared Default info, which carries no external-reference map and is not in
            // serializing mode.
            return this.ToString(GetFormulaStringInfo.Default);
        }

        internal override string ToString(GetFormulaStringInfo getFormulaStringInfo, bool forceIncludeScopeName = false)
        {
            Workbook workbook = _workbook.TargetWorkbook;
            string name = this.PreprocessName();

            // Builds the text by appending the preprocessed name directly after the owning
            // reference's workbook string. No separator is added here.
            return _workbook.GetWorkbookReferenceString(getFormulaStringInfo, forceIncludeScopeName) + name;
        }

        /// <summary>
        /// Reports the OleObject name type, the same as the OLE-link named reference does.
        /// </summary>
        internal override NameType Type { get { return NameType.OleObject; } }

        internal override Workbook Workbook { get { return null; /* This named reference is not associated with current workbook */; } }

        internal override WorkbookReferenceBase WorkbookReference { get { return _workbook; } }
        #endregion // Base Overrides
    }
}
