/*
 * Cell reference into a named worksheet, built on RefNToken and resolved against the owning cell.
 * Evaluation needs a valid owning cell address, treats relative parts as offsets when converting
 * to an absolute address, and asks the worksheet reference for the calc reference. An address that
 * is out of range gives a reference error value. Printing puts the worksheet reference name in
 * front of the base cell text, unless the worksheet part is already "#REF!".
 */
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class Ref3DNToken : RefNToken
    {
        /// <summary>
        /// Set by both constructors and replaceable through WorksheetReference.
        /// </summary>
        private WorksheetReference worksheetReference;

        public Ref3DNToken(WorksheetReference worksheetReference, CellAddress cellAddress)
            : base(cellAddress)
        {
            this.worksheetReference = worksheetReference;
        }

        public Ref3DNToken(WorksheetReference worksheetReference, CellAddress cellAddress, TokenClass tokenClass)
            : base(cellAddress, tokenClass)
        {
            this.worksheetReference = worksheetReference;
        }

        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitRef3DNToken(this);
        }

        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitRef3DNToken(this);
        }

        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitRef3DNToken(this, argument);
        }

        /// <summary>
        /// True, so relative row and column parts are read as offsets from the owning cell and not
        /// as fixed positions.
        /// </summary>
        public override bool AreRelativeAddressesOffsets
        {
            get { return true; }
        }

        /// <summary>
        /// Keeps the worksheet, address and token class, so only the kind of token changes.
        /// </summary>
        public override CellReferenceToken CreateEquivalentRefErrorToken()
        {
            return new RefErr3dToken(this.worksheetReference, this.CellAddress, this.TokenClass);
        }

        public override object GetCalcValue(FormulaContext context)
        {
            // Without a valid owning cell there is nothing to offset from, so the result is null
            // and not an error.
            if (!context.OwningCellAddress.IsValid)
                return null;

            WorksheetCellAddress wca = this.CellAddress.ToAbsoluteAddress(context, this.AreRelativeAddressesOffsets, true);

            // An offset that falls outside the sheet gives ExcelReferenceError.Instance instead of
            // a reference.
            if (!wca.IsValid)
                return ExcelReferenceError.Instance;

            return this.worksheetReference.GetCalcReference(wca);
        }

        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            string name = this.worksheetReference.GetReferenceName(getFormulaStringInfo, false);

            // When the worksheet part is already "#REF!", the cell text is dropped and only
            // "#REF!" is returned.
            if (name == "#REF!")
                return name;

            return name + base.ToString(context, getFormulaStringInfo);
        }

        public override WorksheetReference WorksheetReference
        {
            get { return this.worksheetReference; }

            set { this.worksheetReference = value; }
        }
    }
}
