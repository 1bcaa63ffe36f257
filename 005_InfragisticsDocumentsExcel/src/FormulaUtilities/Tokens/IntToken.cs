/*
 * Integer operand that stores an unsigned 16-bit value, 0 to 65535. It returns that value for
 * calculation and writes it as decimal text. Two such tokens are equivalent when their values
 * match.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    /// <summary>
    /// Integer Operand class. Represents the <see cref="Token.Int"/> token.
    /// </summary>
    internal class IntToken : OperandToken
    {
        /// <summary>
        /// Left at 0 by the parameterless constructor until Value is set.
        /// </summary>
        private ushort value;

        public IntToken()
            : base( TokenClass.Value )
        {
        }

        /// <param name="value">The integer value of the operand</param>
        public IntToken( ushort value )
            : this()
        {
            this.value = value;
        }
        
        #region FormulaToken overrides

        public override void Accept( FormulaTokenVisitor visitor )
        {
            visitor.VisitIntToken( this );
        }

        public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
        {
            return visitor.VisitIntToken( this );
        }

        public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
        {
            return visitor.VisitIntToken( this, argument );
        }

        /// <summary>
        /// The result is a boxed ushort, so callers must unbox it as ushort or convert it rather
        /// than unboxing it as int or double.
        /// </summary>
        public override object GetCalcValue( FormulaContext context )
        {
            return this.value;
        }

        public override bool IsEquivalentTo( FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext )
        {
            if ( !base.IsEquivalentTo( sourceContext, comparisonToken, comparisonContext ) )
            {
                return false;
            }

            IntToken intToken = (IntToken)comparisonToken;
            return ( this.value == intToken.value );
        }

        public override Token Token
        {
            get
            {
                return Token.Int;
            }
        }

        public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
        {
            // Plain decimal text, for example 42 gives "42", with no sign or separators.
            return value.ToString();
        }

        #endregion FormulaToken overrides

        // Data access

        public ushort Value
        {
            get { return value; }
            set { this.value = value; }
        }
    }
}
