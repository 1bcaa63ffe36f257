/*
 * For an operator or function token and an argument position, works out which token class that
 * argument should have. Reference operators want Reference operands, and functions defer to their
 * Function's per-index rule. Every other case wants Value.
 */
namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{

    internal class ExpectedParameterClassVisitor : FormulaTokenVisitor<int, TokenClass>
    {
        #region Private/internal members
        #region Fields

        public static readonly ExpectedParameterClassVisitor Instance = new ExpectedParameterClassVisitor();
        #endregion // Fields

        #region Methods
        public override TokenClass DefaultVisit(FormulaToken token, int index)
        {
            return TokenClass.Value;
        }

        #endregion // Methods
        #endregion // Private/internal members

        #region FormulaTokenVisitor<int,TokenClass> Members

        public override void Reset()
        {
            // No Stack to reset
        }

        public override TokenClass VisitBinaryOperatorToken(BinaryOperatorToken token, int index)
        {
            // Operands of reference operators must stay references, while all other binary
            // operators take values, whichever position index names.
            if (token.IsReferenceOperator)
                return TokenClass.Reference;
            else
                return TokenClass.Value;
        }

        public override TokenClass VisitFunctionToken(IFunctionToken token, int index)
        {
            // Only this case uses index, passing it to the function's GetExpectedParameterClass.
            return token.Function.GetExpectedParameterClass(index);
        }

        public override TokenClass VisitUnaryOperatorToken(UnaryOperatorToken token, int index)
        {
            return TokenClass.Value;
        }
        #endregion // FormulaTokenVisitor<int,TokenClass> Members
    }
}
