/*
 * Holds a string literal operand of a formula. The text lives in one mutable field that is read by
 * evaluation, by equivalence checks and by formula text output, and is changed through Value. Both
 * constructors set the token class to Value, and the serialized token is always Str.
 */
using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class StrToken : OperandToken
    {
        #region Member Variables

        /// <summary>
        /// GetCalcValue returns this as it is. The parameterless constructor leaves it null until
        /// Value is assigned.
        /// </summary>
        private String value;

        #endregion Member Variables

        #region Constructors

        public StrToken()
            : base(TokenClass.Value)
        {
        }

        public StrToken(String value)
            : this()
        {
            this.value = value;
        }

        #endregion Constructors

        #region Methods

        #region Public methods

        #region Accept

        #region Overridden

        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitStrToken(this);
        }

        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitStrToken(this);
        }

        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitStrToken(this, argument);
        }

        #endregion Overridden

        #endregion Accept

        #region GetCalcValue

        #region Overridden

        public override object GetCalcValue(FormulaContext context)
        {
            return value;
        }

        #endregion Overridden

        #endregion GetCalcValue

        #region IsEquivalentTo

        #region Overridden

        /// <summary>
        /// The text comparison runs only after the base check passes, and then reads the other
        /// token as a StrToken. String == is ordinal and case-sensitive, so tokens holding "abc"
        /// and "ABC" are not equivalent.
        /// </summary>
        public override bool IsEquivalentTo(FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext)
        {
            if (!base.IsEquivalentTo(sourceContext, comparisonToken, comparisonContext))
                return false;

            StrToken comparisonStrToken = comparisonToken as StrToken;
            return this.value == comparisonStrToken.value;
        }

        #endregion Overridden

        #endregion IsEquivalentTo

        #region Overridable

        #region Token

        public override Token Token { get { return Token.Str; } }

        #endregion Token

        #endregion Overridable

        #region ToString

        #region Overridden

        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            // Quotation mark characters are placed inside the formula string and are represented as double quotation mark characters ("" in the string).
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        #endregion ToString

        #endregion Overridden

        #endregion Public methods

        #endregion Methods

        #region Properties

        #region Public properties

        #region Value

        /// <summary>
        /// Setting this changes what GetCalcValue, IsEquivalentTo and ToString produce for this
        /// same instance.
        /// </summary>
        public String Value { get { return value; } set { this.value = value; } }

        #endregion Value

        #endregion Public properties

        #endregion Properties
    }
}
