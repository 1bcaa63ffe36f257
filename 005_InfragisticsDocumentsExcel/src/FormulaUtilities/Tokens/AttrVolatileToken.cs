using System;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    /// <summary>
    /// A token for indicating volatility.
    /// </summary>
	/// <remarks>
    /// Dependencies may be lost otherwise, even if they are a single function that is volatile 
    /// (e.g. OFFSET, INDIRECT are volatile functions, but not marked as volatile if trimDeps flag is 0)
    /// </remarks>
	internal class AttrVolatileToken : AttrTokenBase
    {
        #region Constructor

        public AttrVolatileToken()
        {
        }

        #endregion // Constructor

        #region Base Overrides

        public override void Accept( FormulaTokenVisitor visitor )
        {
            visitor.VisitAttrVolatileToken(this);
        }

        /// <summary>
        /// Visitor Accept that has a result value.
        /// </summary>
        /// <param name="visitor"></param>
        /// <returns></returns>
        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitAttrVolatileToken(this);
        }

        /// <summary>
        /// Accept the visitor which has a result value and an argument.
        /// </summary>
        /// <param name="visitor"></param>
        /// <param name="argument"></param>
        /// <returns></returns>
        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitAttrVolatileToken(this, argument);
        }

        /// <summary>
        /// Reports AttrType.Volatile, and Volatile below also returns true. Checks on either the
        /// type or the flag will therefore see this token as volatile.
        /// </summary>
        public override AttrType Type
        {
            get { return AttrType.Volatile; }
        }

		/// <summary>
		///	<seealso cref="AttrTokenBase.Volatile"/>
		/// </summary>
		public override bool Volatile 
		{ 
			// Always true, however many functions the formula holds. Per the remarks, dependencies
			// may otherwise be lost.
			get { return true; }
		}

        #endregion // Base Overrides
    }
}
