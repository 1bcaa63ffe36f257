/*
 * Numeric literal operand, always in the value token class. It stores a double that is returned
 * unchanged as its calc value, is compared with == for equivalence, and is printed using the
 * formula context's culture.
 */
using Infragistics.Documents.Excel.Serialization;
namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class NumberToken : OperandToken
    {
        /// <summary>
        /// Defaults to 0 when the parameterless constructor is used.
        /// </summary>
        private double value;

        public NumberToken()
            : base(TokenClass.Value)
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor so the token class is set to Value before the
        /// number is stored.
        /// </summary>
        public NumberToken(double value)
            : this()
        {
            this.value = value;
        }

        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitNumberToken(this);
        }

        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitNumberToken(this);
        }

        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitNumberToken(this, argument);
        }

        public override object GetCalcValue(FormulaContext context)
        {
            // The double is boxed and returned as is, with no lookup needed.
            return this.value;
        }

        public override bool IsEquivalentTo(
            FormulaContext sourceContext,
            FormulaToken comparisonToken,
            FormulaContext comparisonContext
            )
        {
            if (!base.IsEquivalentTo(sourceContext, comparisonToken, comparisonContext))
                return false;

            NumberToken other = (NumberToken)comparisonToken;
            // Plain double comparison: 0.0 and -0.0 are equivalent, while a NaN value never equals
            // itself.
            return (this.value == other.value);
        }

        public override Token Token
        {
            get
            {
                return Token.Number;
            }
        }

        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            // The output follows the context's culture. For example, 1.5 prints as "1,5" under a
            // culture that uses a comma as the decimal separator.
            return this.value.ToString(context.Culture);
        }

        public double Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
    }
}
