/*
 * Represents a cell reference in a formula that has no valid target. It evaluates to the
 * invalid-cell-reference error and prints as #REF!. When asked for its reference-error equivalent
 * it returns itself, so converting an already-converted token gives back the same instance. Its
 * serialized token depends only on its token class.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class RefErrToken : CellReferenceToken
    {
        #region Constructors

        public RefErrToken(TokenClass tokenClass)
            : base(tokenClass)
        {
        }

        #endregion Constructors

        #region Methods

        #region Public methods

        #region Overridden

        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitRefErrToken(this);
        }

        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitRefErrToken(this);
        }

        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitRefErrToken(this, argument);
        }

        /// <summary>
        /// Returns false, the same as the 3D error token.
        /// </summary>
        public override bool AreRelativeAddressesOffsets
        {
            get { return false; }
        }

        public override CellReferenceToken CreateEquivalentRefErrorToken()
        {
            // This token already represents a reference error, so it simply returns itself.
            return this;
        }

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
                // Reference, value and array classes each map to the 2D error token of the same
                // class.
                switch (TokenClass)
                {
                    case TokenClass.Reference: return Token.RefErrR;
                    case TokenClass.Value: return Token.RefErrV;
                    case TokenClass.Array: return Token.RefErrA;
                    default: return Token.RefErrV;
                }
            }
        }

        /// <summary>
        /// The text ignores the context and the string options. A formula containing this token
        /// therefore shows #REF! in its place.
        /// </summary>
        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            return "#REF!";
        }

        #endregion Overridden
        #endregion Public methods
        #endregion Methods
    }
}
