/*
 * An operand token holding an ErrorValue. It normally has value class, but when the error is
 * InvalidCellReference it reports reference class, both from the constructor and from the
 * TokenClass getter. GetCalcValue converts the error into a calculation error value except for
 * Circularity, ToString uses the ErrorValue's own text, and IsEquivalentTo compares the stored
 * value after the base check.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	#region ErrToken

	internal class ErrToken : OperandToken
    {
        #region Member Variables

        private ErrorValue value;

        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// Leaves the stored error at its default until Value is set.
        /// </summary>
        public ErrToken() : base(TokenClass.Value)
        {
        }

        public ErrToken(ErrorValue value) : this()
        {
            this.value = value;

			// Assigned through the TokenClass property at construction; the getter override below
			// applies the same rule on every read.
			if (this.value == ErrorValue.InvalidCellReference)
				this.TokenClass = TokenClass.Reference;
        }

        #endregion // Constructor

        #region IToken Members
        public override void Accept( FormulaTokenVisitor visitor )
        {
            visitor.VisitErrToken(this);
        }

        /// <summary>
        /// Visitor Accept that has a result value.
        /// </summary>
        /// <param name="visitor"></param>
        /// <returns></returns>
        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitErrToken(this);
        }

        /// <summary>
        /// Accept the visitor which has a result value and an argument.
        /// </summary>
        /// <param name="visitor"></param>
        /// <param name="argument"></param>
        /// <returns></returns>
        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitErrToken(this, argument);
        }
        #endregion // IToken Members

        #region Base Overrides

        public override object GetCalcValue(FormulaContext context)
        {
			// This should return 0 for circularity errors like Excel.
            if (this.value == ErrorValue.Circularity)
				return 0;

            // Every other error goes through ToCalcErrorValue; the Circularity branch above
            // returns a boxed int rather than an error object.
            return this.value.ToCalcErrorValue();
        }

        public override bool IsEquivalentTo(FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext)
        {
            if (!base.IsEquivalentTo(sourceContext, comparisonToken, comparisonContext))
                return false;

            // Reached only after the base comparison passes; the cast assumes an ErrToken.
            ErrToken comparisonErrorToken = (ErrToken)comparisonToken;

            return this.value == comparisonErrorToken.value;
        }

        public override Token Token
        {
            get { return Token.Err; }
        }

		/// <summary>
		///	<seealso cref="FormulaToken.TokenClass"/>
		/// </summary>
		public override TokenClass TokenClass
		{
			// Checks the current Value on each read, so setting Value to InvalidCellReference
			// after construction also makes the token report reference class.
			get
			{ 
				// Constructor sets the token class to Reference if the Value == ErrorValue.InvalidCellReference
				if (this.Value == ErrorValue.InvalidCellReference)
					return TokenClass.Reference;
				else
					return base.TokenClass;
			}
		}

        public override string ToString(FormulaContext context, Infragistics.Documents.Excel.Serialization.GetFormulaStringInfo getFormulaStringInfo)
        {
            // The text comes from ErrorValue's own ToString, with no use of the context.
            return this.value.ToString();
        }
        #endregion // Base Overrides

        #region Public Properties

        public ErrorValue Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
        #endregion // Public Properties
    }

    #endregion // ErrToken
}
