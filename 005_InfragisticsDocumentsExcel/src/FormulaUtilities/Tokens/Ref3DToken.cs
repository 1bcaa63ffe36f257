/*
 * Absolute-style cell reference into a named worksheet, built on RefToken. It converts its address
 * without treating relative parts as offsets, returns a reference error value for invalid
 * addresses, and otherwise gets the calc reference from its worksheet reference. Its token class
 * decides whether it reports Ref3dR, Ref3dV or Ref3dA, and its printed form puts the worksheet
 * reference name before the cell text.
 */
using System;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class Ref3DToken : RefToken
    {
        /// <summary>
        /// Null after the TokenClass-only constructor until WorksheetReference is set. Evaluation
        /// and printing both read it.
        /// </summary>
        private WorksheetReference worksheetReference;

        public Ref3DToken(TokenClass tokenClass)
            : base(tokenClass)
        {
        }

        public Ref3DToken(WorksheetReference worksheetReference, CellAddress cellAddress)
            : base(cellAddress)
        {
            this.worksheetReference = worksheetReference;
        }

        public Ref3DToken(WorksheetReference worksheetReference, CellAddress cellAddress, TokenClass tokenClass)
            : base(cellAddress, tokenClass)
        {
            this.worksheetReference = worksheetReference;
        }

        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitRef3DToken(this);
        }

        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitRef3DToken(this);
        }

        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitRef3DToken(this, argument);
        }

        /// <summary>
        /// False, unlike Ref3DNToken, so the address is converted without treating relative parts
        /// as offsets.
        /// </summary>
        public override bool AreRelativeAddressesOffsets
        {
            get { return false; }
        }

        public override CellReferenceToken CreateEquivalentRefErrorToken()
        {
            return new RefErr3dToken(this.worksheetReference, this.CellAddress, this.TokenClass);
        }

        /// <summary>
        /// No owning-cell check is made here, unlike Ref3DNToken, because relative parts are not
        /// offsets.
        /// </summary>
        public override object GetCalcValue(FormulaContext context)
        {
            WorksheetCellAddress wca = this.CellAddress.ToAbsoluteAddress(context, this.AreRelativeAddressesOffsets, true);

            // An address that cannot be made absolute gives ExcelReferenceError.Instance.
            if (!wca.IsValid)
                return ExcelReferenceError.Instance;

            return this.worksheetReference.GetCalcReference(wca);
        }

        public override Token Token
        {
            get
            {
                // Reference maps to Ref3dR, Value to Ref3dV and Array to Ref3dA.
                switch (this.TokenClass)
                {
                    case TokenClass.Reference:
                        return Token.Ref3dR;

                    case TokenClass.Value:
                        return Token.Ref3dV;

                    case TokenClass.Array:
                        return Token.Ref3dA;
                }

                // Any other token class uses the value-class code.
                return Token.Ref3dV;
            }
        }

        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            string name = this.worksheetReference.GetReferenceName(getFormulaStringInfo, false);

            // When the worksheet part already reads "#REF!", the cell text is left off.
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
