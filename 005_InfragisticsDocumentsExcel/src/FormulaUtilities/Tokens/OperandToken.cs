/*
 * Abstract base for tokens that stand for values or references and can produce a calc value from a
 * formula context.
 */
namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal abstract class OperandToken : FormulaToken
    {
        /// <summary>
        /// Each operand decides its own result. For example, NumberToken returns its double,
        /// MissArgToken returns null and NameToken returns the named reference's calc reference.
        /// </summary>
        public abstract object GetCalcValue(FormulaContext context);

        public OperandToken(TokenClass tokenClass)
            : base(tokenClass)
        {
        }
    }
}
