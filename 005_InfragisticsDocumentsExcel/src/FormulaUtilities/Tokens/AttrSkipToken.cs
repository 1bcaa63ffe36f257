/*
 * An attribute token whose Type is Skip, storing the ushort index of the selector function that
 * owns it, plus a Size constant of 4. It carries no other state, and each Accept overload routes
 * the token to VisitAttrSkipToken on the given visitor.
 */
using System;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class AttrSkipToken : AttrTokenBase
    {
        #region Member Variables

        public const byte Size = 4;

        private ushort _owningSelectorFunctionIndex;

        #endregion // Member Variables

        #region Constructor

        public AttrSkipToken()
        {
        }

        #endregion // Constructor

        #region Base Overrides

        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitAttrSkipToken(this);
        }

        /// <summary>
        /// Visitor Accept that has a result value.
        /// </summary>
        /// <param name="visitor"></param>
        /// <returns></returns>
        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitAttrSkipToken(this);
        }

        /// <summary>
        /// Accept the visitor which has a result value and an argument.
        /// </summary>
        /// <param name="visitor"></param>
        /// <param name="argument"></param>
        /// <returns></returns>
        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitAttrSkipToken(this, argument);
        }

        public override AttrType Type
        {
            get { return AttrTokenBase.AttrType.Skip; }
        }

        #endregion // Base Overrides

        #region Public Properties

        /// <summary>
        /// Plain get and set with no validation; the default of 0 cannot be told apart from an
        /// explicitly assigned 0.
        /// </summary>
        public ushort OwningSelectorFunctionIndex
        {
            get { return _owningSelectorFunctionIndex; }
            set { _owningSelectorFunctionIndex = value; }
        }

        #endregion // Public Properties
    }
}
