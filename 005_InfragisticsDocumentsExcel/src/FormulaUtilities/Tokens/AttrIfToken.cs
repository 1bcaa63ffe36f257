/*
 * An attribute token whose Type is If, holding a ushort IF function index, a list of skip-token
 * indexes and a Size constant of 4. The index can also be reached through
 * ISelectorFunctionOptimizationToken, whose explicit property forwards to IfFunctionIndex.
 * HasFalseCondition is derived from the skip list on every read, so its answer changes as indexes
 * are added. The Accept overloads dispatch to VisitAttrIfToken.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class AttrIfToken : AttrTokenBase, ISelectorFunctionOptimizationToken
    {
        #region Member Variables

        public const byte Size = 4;

        private ushort _ifFunctionIndex;
        private List<ushort> _skipTokenIndexes;

        #endregion // Member Variables

        #region Constructor

        public AttrIfToken()
        {
        }

        #endregion // Constructor

        #region ISelectorFunctionOptimizationToken Members

        /// <summary>
        /// Both names share one stored value because this property forwards to IfFunctionIndex in
        /// both directions.
        /// </summary>
        ushort ISelectorFunctionOptimizationToken.SelectorFunctionTokenIndex
        {
            get { return this.IfFunctionIndex; }
            set { this.IfFunctionIndex = value; }
        }

        #endregion // ISelectorFunctionOptimizationToken Members

        #region Base Overrides

        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitAttrIfToken(this);
        }

        /// <summary>
        /// Visitor Accept that has a result value.
        /// </summary>
        /// <param name="visitor"></param>
        /// <returns></returns>
        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitAttrIfToken(this);
        }

        /// <summary>
        /// Accept the visitor which has a result value and an argument.
        /// </summary>
        /// <param name="visitor"></param>
        /// <param name="argument"></param>
        /// <returns></returns>
        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitAttrIfToken(this, argument);
        }

        public override AttrType Type
        {
	        get { return AttrTokenBase.AttrType.If; }
        }

        #endregion // Base Overrides

        #region Public Properties

        /// <summary>
        /// True only once the skip list has two or more entries; with zero or one entry it is
        /// false, so a list holding a single index reports no false condition.
        /// </summary>
        public bool HasFalseCondition
        {
            get { return this.SkipTokenIndexes.Count > 1; }
        }

        public ushort IfFunctionIndex
        {
            get { return _ifFunctionIndex; }
            set { _ifFunctionIndex = value; }
        }

        /// <summary>
        /// Lazily created on first read, so it is never null; reading HasFalseCondition also
        /// triggers this creation as a side effect.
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
