/*
 * Marker for an opening parenthesis, used as a single shared instance in the control token class.
 * It has no dedicated visitor method and falls through to DefaultVisit. Its precedence is
 * int.MaxValue, above every numbered operator level, it prints as "(", and it ignores TokenClass
 * assignment.
 */
using Infragistics.Documents.Excel.Serialization;
namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class OpenParenOperator : OperatorToken
    {
        /// <summary>
        /// There is only one instance, and the private constructor prevents any others.
        /// </summary>
        public static readonly OpenParenOperator Instance = new OpenParenOperator();

        private OpenParenOperator()
            : base(TokenClass.Control)
        {
        }

        /// <summary>
        /// Every Accept overload goes to DefaultVisit, because visitors have no
        /// VisitOpenParenOperator.
        /// </summary>
        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.DefaultVisit(this);
        }

        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.DefaultVisit(this);
        }

        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.DefaultVisit(this, argument);
        }

        /// <summary>
        /// int.MaxValue exceeds each of the constants 0 through 8 used by the other operators.
        /// </summary>
        public override int Precedence
        {
            get { return int.MaxValue; }
        }

        public override Token Token
        {
            // Returns the enum value -1. unchecked lets the constant be converted even if Token's
            // underlying type cannot hold it.
            get { return unchecked((Token)(-1)); }
        }

        /// <summary>
        /// The setter is ignored so the shared instance keeps the Control class.
        /// </summary>
        public override TokenClass TokenClass
        {
            set { }
        }

        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            return "(";
        }
    }
}
