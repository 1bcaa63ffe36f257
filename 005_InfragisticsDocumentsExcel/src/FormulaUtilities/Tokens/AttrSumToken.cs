/*
 * An attribute token that stands in for a SUM call: through IFunctionToken it reports itself as
 * the SUM function with a single argument, and its TokenClass is set at construction to SUM's
 * return class. Formatting yields only the function name, and the Accept overloads dispatch to
 * VisitAttrSumToken.
 */
using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	#region AttrSumToken Class

	internal class AttrSumToken : AttrTokenBase, IFunctionToken
    {
        #region Constructor

        public AttrSumToken()
        {
			this.TokenClass = Function.SUM.ReturnClass;
        }

        #endregion // Constructor

        #region IFunctionToken

		/// <summary>
		/// Fixed at 1 whatever the surrounding formula contains.
		/// </summary>
		byte IFunctionToken.ArgumentCount
        {
            get { return 1; }
        }

        /// <summary>
        /// The getter always returns SUM and the setter discards its value, so assignments through
        /// the interface have no effect.
        /// </summary>
        Function IFunctionToken.Function
        {
	        get { return Function.SUM; }
	        set { }
        }

        /// <summary>
        /// The token is itself the function token, so no separate object is needed.
        /// </summary>
        FormulaToken IFunctionToken.FormulaToken
        {
            get { return this; }
        }
        #endregion

        #region Base Overrides

        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitAttrSumToken(this);
        }

        /// <summary>
        /// Visitor Accept that has a result value.
        /// </summary>
        /// <param name="visitor"></param>
        /// <returns></returns>
        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitAttrSumToken(this);
        }

        /// <summary>
        /// Accept the visitor which has a result value and an argument.
        /// </summary>
        /// <param name="visitor"></param>
        /// <param name="argument"></param>
        /// <returns></returns>
        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitAttrSumToken(this, argument);
        }

        public override string ToString(FormulaContext context, Infragistics.Documents.Excel.Serialization.GetFormulaStringInfo getFormulaStringInfo)
        {
            // Returns just the function name, with no parentheses or argument text.
            return Function.SUM.Name;
        }

        public override AttrType Type
        {
			get { return AttrTokenBase.AttrType.Sum; }
        }

        #endregion // Base Overrides
    }

	#endregion // AttrSumToken Class
}
