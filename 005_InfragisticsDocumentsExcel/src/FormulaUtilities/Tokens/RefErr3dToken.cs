/*
 * Represents a worksheet-qualified cell reference that has become an error. Whatever its worksheet
 * and address, evaluating it gives the invalid-cell-reference error, and its serialized token is
 * picked from its token class. Visitors reach it through the three Accept overloads, which all
 * dispatch to VisitRefErr3DToken.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class RefErr3dToken : Ref3DToken
    {
        #region Constructors

        public RefErr3dToken(TokenClass tokenClass)
            : base(tokenClass)
        {
        }

        /// <summary>
        /// Fills the address with row 0 and column 0, with both flags false. GetCalcValue in this
        /// class never reads the address.
        /// </summary>
        public RefErr3dToken(WorksheetReference worksheet)
            : base(worksheet, new CellAddress(0, false, 0, false))
        {
        }

        public RefErr3dToken(WorksheetReference worksheet, CellAddress cellAddress, TokenClass tokenClass)
            : base(worksheet, cellAddress, tokenClass)
        {
        }

        #endregion Constructors

        #region Methods

        #region Public methods

        #region Overridden

        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitRefErr3DToken(this);
        }

        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitRefErr3DToken(this);
        }

        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitRefErr3DToken(this, argument);
        }

        public override bool AreRelativeAddressesOffsets
        {
            get { return false; }
        }

        /// <summary>
        /// Ignores both the context and the stored address, so evaluation gives the
        /// invalid-cell-reference error every time.
        /// </summary>
        public override object GetCalcValue(FormulaContext context)
        {
            return ErrorValue.InvalidCellReference.ToCalcErrorValue();
        }

        public override bool IsReferenceError
        {
            get { return true; }
        }

        public override Token Token
        {
            get
            {
                // Reference, value and array classes each map to the 3D error token of the same
                // class.
                switch (TokenClass)
                {
                    case TokenClass.Reference: return Token.RefErr3dR;
                    case TokenClass.Value: return Token.RefErr3dV;
                    case TokenClass.Array: return Token.RefErr3dA;
                    default: return Token.RefErrV;
                }
            }
        }

        #endregion Overridden
        #endregion Public methods
        #endregion Methods
    }
}
