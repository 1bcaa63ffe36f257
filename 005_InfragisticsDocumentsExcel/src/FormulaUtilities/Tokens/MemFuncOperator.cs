/*
 * Token for the memory-function form of a memory sub-expression. It inherits the size field and
 * the equivalence rules from MemOperatorBase, dispatches to VisitMemFuncOperator, and maps its
 * token class to one of three token codes.
 */
using System;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class MemFuncOperator : MemOperatorBase
    {
        public MemFuncOperator(TokenClass tokenClass)
            : base(tokenClass)
        {
        }

        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitMemFuncOperator(this);
        }

        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitMemFuncOperator(this);
        }

        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitMemFuncOperator(this, argument);
        }

        public override Token Token
        {
            get
            {
                // Reference maps to MemFuncR, Value to MemFuncV and Array to MemFuncA.
                switch (this.TokenClass)
                {
                    case TokenClass.Reference:
                        return Token.MemFuncR;

                    case TokenClass.Value:
                        return Token.MemFuncV;

                    case TokenClass.Array:
                        return Token.MemFuncA;
                }

                // Token classes outside those three fall back to the value-class code.
                return Token.MemFuncV;
            }
        }
    }
}
