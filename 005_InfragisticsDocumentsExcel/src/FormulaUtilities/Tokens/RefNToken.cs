/*
 * Represents a single-cell reference whose token is chosen from the RefN family by token class. It
 * also reports that its relative address parts are offsets. Construction and evaluation are
 * inherited from RefToken, so this class changes only visitor dispatch, the offset flag and the
 * serialized token id.
 */
using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class RefNToken : RefToken
    {
        #region Constructors

        public RefNToken(TokenClass tokenClass)
            : base(tokenClass)
        {
        }

        public RefNToken(CellAddress cellAddress)
            : base(cellAddress)
        { }

        public RefNToken(CellAddress cellAddress, TokenClass tokenClass)
            : base(cellAddress, tokenClass)
        {
        }

        #endregion Constructors

        #region Methods

        #region Public methods

        #region Overridden

        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitRefNToken(this);
        }

        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitRefNToken(this);
        }

        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitRefNToken(this, argument);
        }

        /// <summary>
        /// Returns true here, while both RefErr tokens return false. Code that reads this flag
        /// decides how relative rows and columns are resolved.
        /// </summary>
        public override bool AreRelativeAddressesOffsets
        {
            get { return true; }
        }

        public override Token Token
        {
            get
            {
                // The array class gives RefNA and the reference class gives RefNR. The value
                // class, or any other class, gives RefNV.
                switch (TokenClass)
                {
                    case TokenClass.Reference: return Token.RefNR;
                    case TokenClass.Value: return Token.RefNV;
                    case TokenClass.Array: return Token.RefNA;
                    default: return Token.RefNV;
                }
            }
        }

        #endregion Overridden
        #endregion Public methods
        #endregion Methods
    }
}
