/*
 * Token for the memory-error form of a memory sub-expression. It adds nothing to MemOperatorBase
 * except visitor dispatch to VisitMemErrOperator and a token code chosen from its token class.
 */
using System;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class MemErrOperator : MemOperatorBase
    {
        public MemErrOperator(TokenClass tokenClass)
            : base(tokenClass)
        {
        }

        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitMemErrOperator(this);
        }

        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitMemErrOperator(this);
        }

        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitMemErrOperator(this, argument);
        }

        public override Token Token
        {
            get
            {
                // The token class maps to a code: Reference gives MemErrR, Value gives MemErrV and
                // Array gives MemErrA.
                switch (this.TokenClass)
                {
                    case TokenClass.Reference:
                        return Token.MemErrR;

                    case TokenClass.Value:
                        return Token.MemErrV;

                    case TokenClass.Array:
                        return Token.MemErrA;
                }

                // Any other token class, such as Control, gets the value-class code.
                return Token.MemErrV;
            }
        }
    }
}
