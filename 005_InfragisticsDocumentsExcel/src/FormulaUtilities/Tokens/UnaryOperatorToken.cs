/*
 * Abstract base for operators that take one operand. Every subclass, including PercentOperator, is
 * visited through VisitUnaryOperatorToken, so a visitor must check the concrete type or Token to
 * tell them apart.
 */
namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal abstract class UnaryOperatorToken : OperatorToken
    {
        public UnaryOperatorToken(TokenClass tokenClass)
            : base(tokenClass)
        {
        }

        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitUnaryOperatorToken(this);
        }

        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitUnaryOperatorToken(this);
        }

        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitUnaryOperatorToken(this, argument);
        }
    }
}
