/*
 * An attribute token whose Type is Choose, carrying a ushort index for the selector function and a
 * list of skip-token indexes. Code working through ISelectorFunctionOptimizationToken reads and
 * writes the same index as ChooseFunctionIndex, because the explicit interface property forwards
 * to it. Each Accept overload passes the token to the visitor's VisitAttrChooseToken, with or
 * without a result and an argument, so all behavior beyond storing these values lives in the
 * visitors.
 */
using System;
using System.Collections.Generic;
namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	internal class AttrChooseToken : AttrTokenBase, ISelectorFunctionOptimizationToken
    {
        #region Member Variables

        /// <summary>
        /// Backing store for ChooseFunctionIndex; it stays 0 until a caller sets it.
        /// </summary>
        private ushort _chooseFunctionIndex;
        private List<ushort> _skipTokenIndexes;

        #endregion // Member Variables

        #region Constructor

        public AttrChooseToken()
        {
        }

        #endregion // Constructor

        #region ISelectorOptimizationToken Members

        /// <summary>
        /// Explicit implementation whose get and set go straight through ChooseFunctionIndex, so
        /// both names always see one stored value.
        /// </summary>
        ushort ISelectorFunctionOptimizationToken.SelectorFunctionTokenIndex
        {
            get { return this.ChooseFunctionIndex; }
            set { this.ChooseFunctionIndex = value; }
        }

        #endregion // ISelectorOptimizationToken Members

        #region Base Overrides

        public override void Accept( FormulaTokenVisitor visitor )
        {
            visitor.VisitAttrChooseToken(this);
        }

        /// <summary>
        /// Visitor Accept that has a result value.
        /// </summary>
        /// <param name="visitor"></param>
        /// <returns></returns>
        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitAttrChooseToken(this);
        }

        /// <summary>
        /// Accept the visitor which has a result value and an argument.
        /// </summary>
        /// <param name="visitor"></param>
        /// <param name="argument"></param>
        /// <returns></returns>
        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitAttrChooseToken(this, argument);
        }

        public override AttrType Type
        {
            get { return AttrType.Choose; }
        }

        #endregion // Base Overrides

        #region Public Properties

        public ushort ChooseFunctionIndex
        {
            get { return _chooseFunctionIndex; }
            set { _chooseFunctionIndex = value; }
        }

        /// <summary>
        /// The list is created on first read, so callers never get null and can Add directly; a
        /// token whose property was never read holds no list at all.
        /// </summary>
        public List<ushort> SkipTokenIndexes
        {
            get
            {
                if ( _skipTokenIndexes == null )
                    _skipTokenIndexes = new List<ushort>();

                return _skipTokenIndexes;
            }
        }

        #endregion // Public Properties
    }
}
