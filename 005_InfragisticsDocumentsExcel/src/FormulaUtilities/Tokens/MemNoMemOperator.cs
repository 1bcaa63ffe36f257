/*
 * Token for the no-memory form of a memory sub-expression. Like its sibling memory operators, it
 * adds only visitor dispatch to VisitMemNoMemOperator and a token code picked from the token class
 * given at construction.
 */
using System;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class MemNoMemOperator : MemOperatorBase
    {
        public MemNoMemOperator(TokenClass tokenClass)
            : base(tokenClass)
        {
        }

        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitMemNoMemOperator(this);
        }

        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitMemNoMemOperator(this);
        }

        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitMemNoMemOperator(this, argument);
        }

        public override Token Token
        {
            get
            {
                // Reference maps to MemNoMemR, Value to MemNoMemV and Array to MemNoMemA.
                switch (this.TokenClass)
                {
                    case TokenClass.Reference:
                        return Token.MemNoMemR;

                    case TokenClass.Value:
                        return Token.MemNoMemV;

                    case TokenClass.Array:
                        return Token.MemNoMemA;
                }

                // Any other token class gets the value-class code.
                return Token.MemNoMemV;
            }
        }
    }
}
