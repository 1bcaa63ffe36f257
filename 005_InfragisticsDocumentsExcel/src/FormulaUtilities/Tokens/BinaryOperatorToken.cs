/*
 * Base for operators that take two operands. Every subclass reaches visitors through
 * VisitBinaryOperatorToken, so a visitor tells the concrete operator apart by checking its type or
 * its Token.
 */
namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal abstract class BinaryOperatorToken : OperatorToken
    {
        public BinaryOperatorToken(TokenClass tokenClass)
            : base(tokenClass)
        {
        }

        /// <summary>
        /// Each subclass, whether MulOperator, NEOperator, PowerOperator or RangeOperator, is
        /// dispatched here. None of them overrides Accept.
        /// </summary>
        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitBinaryOperatorToken(this);
        }

        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitBinaryOperatorToken(this);
        }

        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitBinaryOperatorToken(this, argument);
        }
        
        /// <summary>
        /// Defaults to false. RangeOperator overrides it to true, which lets callers single out the
        /// operator that joins references instead of values.
        /// </summary>
        public virtual bool IsReferenceOperator
        {
            get { return false; }
        }
    }
}
