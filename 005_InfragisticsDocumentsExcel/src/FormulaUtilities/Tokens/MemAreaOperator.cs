/*
 * Token that carries a list of cell ranges for a memory-area sub-expression. The R, V or A token
 * code comes from the token class set at construction. The ranges array is filled in afterwards
 * through Ranges. Equivalence first runs the MemOperatorBase check, which compares the
 * sub-expression size, and then compares the ranges pair by pair in order. Visitors reach it
 * through their own VisitMemAreaOperator overloads.
 */
using System;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class MemAreaOperator : MemOperatorBase
    {
        public MemAreaOperator(TokenClass tokenClass)
            : base(tokenClass)
        {
        }

        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitMemAreaOperator(this);
        }

        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitMemAreaOperator(this);
        }

        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitMemAreaOperator(this, argument);
        }

        /// <summary>
        /// Two tokens are equivalent only if the base comparison passes and both hold the same
        /// ranges in the same order.
        /// </summary>
        public override bool IsEquivalentTo(
            FormulaContext sourceContext,
            FormulaToken comparisonToken,
            FormulaContext comparisonContext
            )
        {
            // The base comparison runs first. The cast below assumes comparisonToken is a
            // MemAreaOperator, and a token of any other type that got past this check would throw
            // InvalidCastException.
            if (!base.IsEquivalentTo(sourceContext, comparisonToken, comparisonContext))
                return false;

            var other = (MemAreaOperator)comparisonToken;

            // Both tokens need Ranges set, because reading Length on a null array throws.
            if (this.ranges.Length != other.ranges.Length)
                return false;

            // Matching is by position, so the same ranges in a different order are not equivalent.
            // For [A1:B2, C3] against [C3, A1:B2], the loop returns false at i = 0.
            for (int i = 0; i < this.ranges.Length; i++)
            {
                if (!this.ranges[i].Equals(other.ranges[i]))
                    return false;
            }

            return true;
        }


        /// <summary>
        /// Picks the token code from the token class. For example, TokenClass.Array yields
        /// MemAreaA.
        /// </summary>
        public override Token Token
        {
            get
            {
                switch (this.TokenClass)
                {
                    case TokenClass.Reference:
                        return Token.MemAreaR;

                    case TokenClass.Value:
                        return Token.MemAreaV;

                    case TokenClass.Array:
                        return Token.MemAreaA;
                }

                // Any token class other than Reference, Value or Array falls back to the
                // value-class code.
                return Token.MemAreaV;
            }
        }

        /// <summary>
        /// Gets or sets the ranges that comprise this <see cref="MemAreaOperator"/>
        /// </summary>
        /// <value>The ranges</value>
        public CellAddressRange[] Ranges
        {
            get
            {
                return this.ranges;
            }
            // Stores the caller's array as is, without copying it. Later changes made to that
            // array show up in this token.
            set
            {
                this.ranges = value;
            }
        }

        /// <summary>
        /// Stays null until Ranges is set.
        /// </summary>
        private CellAddressRange[] ranges;
    }
}
