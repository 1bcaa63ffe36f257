/*
 * An operand token holding a single bool, with value class. Two shared static instances cover true
 * and false, and the public parameterless constructor yields a false token whose Value can be set
 * afterwards. GetCalcValue returns the stored bool, IsEquivalentTo compares it after the base
 * check, and ToString renders it in upper case using the context's culture.
 */
using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	#region BoolToken Class

	internal class BoolToken : OperandToken
    {
        #region Member Variables

        /// <summary>
        /// Shared instances built through the private constructor; because Value has a public
        /// setter, a change made to one of these is seen by every holder of it.
        /// </summary>
        public static readonly BoolToken FalseInstance = new BoolToken(false);
        public static readonly BoolToken TrueInstance = new BoolToken(true);

        private bool value;

        #endregion // Member Variables

        #region Constructor
        /// <summary>
        /// Passes TokenClass.Value to the base; the stored bool stays false until set.
        /// </summary>
        public BoolToken() : base(TokenClass.Value)
        {
        }

        private BoolToken(bool value) : this()
        {
            this.value = value;
        }

        #endregion // Constructor

        #region IToken Members

        public override void Accept( FormulaTokenVisitor visitor )
        {
            visitor.VisitBoolToken(this);
        }

        /// <summary>
        /// Visitor Accept that has a result value.
        /// </summary>
        /// <param name="visitor"></param>
        /// <returns></returns>
        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitBoolToken(this);
        }

        /// <summary>
        /// Accept the visitor which has a result value and an argument.
        /// </summary>
        /// <param name="visitor"></param>
        /// <param name="argument"></param>
        /// <returns></returns>
        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitBoolToken(this, argument);
        }
        #endregion // IToken Members

        #region Base Overrides

        /// <summary>
        /// Returns the calculated value for the formula token
        /// </summary>
        /// <param name="context">The context to use when accessing cell references</param>
        /// <returns>The calculated value for this token</returns>
        public override object GetCalcValue(FormulaContext context)
        {
            // Returned boxed as a bool, for example true for TrueInstance, with no use of the
            // context.
            return this.value;
        }

        public override bool IsEquivalentTo(FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext)
        {
            if (!base.IsEquivalentTo(sourceContext, comparisonToken, comparisonContext))
                return false;

            // Only reached once the base comparison passes; the cast assumes comparisonToken is a
            // BoolToken.
            BoolToken comparisonBoolToken = (BoolToken)comparisonToken;

            return this.value == comparisonBoolToken.value;
        }

        public override Token Token
        {
            get { return Token.Bool; }
        }

        public override string ToString(FormulaContext context, Infragistics.Documents.Excel.Serialization.GetFormulaStringInfo getFormulaStringInfo)
        {
            // bool.ToString gives True or False, which upper-casing turns into TRUE or FALSE.
            return this.value.ToString().ToUpper(context.Culture);
        }
        #endregion // Base Overrides

        #region Public Properties

        public bool Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
        #endregion // Public Properties
    }

    #endregion // BoolToken Class
}
