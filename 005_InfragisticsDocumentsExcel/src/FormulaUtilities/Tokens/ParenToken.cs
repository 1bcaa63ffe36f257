/*
 * Closing parenthesis token in the control token class. It prints as ")", reports the Paren token
 * code and dispatches to VisitParenToken. Unlike the operator singletons, it has a public
 * constructor and keeps the inherited TokenClass behavior.
 */
using Infragistics.Documents.Excel.Serialization;
namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class ParenToken : FormulaToken
    {
        /// <summary>
        /// A new instance is made for each use, because there is no shared instance.
        /// </summary>
        public ParenToken()
            : base(TokenClass.Control)
        {
        }

        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitParenToken(this);
        }

        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitParenToken(this);
        }

        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitParenToken(this, argument);
        }

        public override Token Token
        {
            get { return Token.Paren; }
        }

        /// <summary>
        /// Prints only the closing parenthesis.
        /// </summary>
        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            return ")";
        }
    }
}
