/*
 * Shared base for the memory-area, memory-error, memory-function and memory-no-memory tokens. It
 * holds the size of the reference sub-expression, makes that size part of equivalence, and prints
 * every subclass by its runtime class name instead of formula syntax.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal abstract class MemOperatorBase : SpecialFormulaToken
    {
        /// <summary>
        /// Starts at 0 and is set through SizeOfRefSubExpression. Two tokens that differ only in
        /// this value are not equivalent.
        /// </summary>
        private ushort sizeOfRefSubExpression;

        public MemOperatorBase(TokenClass tokenClass)
            : base(tokenClass)
        {
        }

        public override bool IsEquivalentTo(
            FormulaContext sourceContext,
            FormulaToken comparisonToken,
            FormulaContext comparisonContext
            )
        {
            if (!base.IsEquivalentTo(sourceContext, comparisonToken, comparisonContext))
                return false;

            // The cast assumes comparisonToken derives from MemOperatorBase. Any other type
            // reaching this line would throw InvalidCastException.
            var other = (MemOperatorBase)comparisonToken;

            return this.sizeOfRefSubExpression == other.sizeOfRefSubExpression;
        }

        /// <summary>
        /// Returns the class name, for example "MemFuncOperator", so these tokens show up as that
        /// text in formula strings and not as Excel syntax.
        /// </summary>
        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            return this.GetType().Name;
        }

        public ushort SizeOfRefSubExpression
        {
            get
            {
                return this.sizeOfRefSubExpression;
            }
            set
            {
                this.sizeOfRefSubExpression = value;
            }
        }
    }
}
