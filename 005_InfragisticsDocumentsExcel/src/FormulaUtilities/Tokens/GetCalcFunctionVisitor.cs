/*
 * Finds the calc-engine function that carries out an operator or function token, looking it up in
 * the UltraCalcFunctionFactory passed with each visit. Reference operators are fetched by name
 * through the factory indexer. Arithmetic, comparison and unary operators come through
 * GetOperator, and function tokens are found by their function name. Parentheses, other token
 * kinds and unlisted operators give null.
 */
namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{

    using Infragistics.Documents.Excel.CalcEngine;

    internal class GetCalcFunctionVisitor : FormulaTokenVisitor<UltraCalcFunctionFactory, ExcelCalcFunction>
    {
        #region Private/internal members
        #region Fields

        /// <summary>
        /// Shared instance; Reset has nothing to clear because every result depends only on the
        /// token and factory passed in.
        /// </summary>
        public static readonly GetCalcFunctionVisitor Instance = new GetCalcFunctionVisitor();

        #endregion // Fields

        #region Methods

        public override ExcelCalcFunction DefaultVisit(FormulaToken token, UltraCalcFunctionFactory functionFactory)
        {
            return null;
        }

        #endregion // Methods
        #endregion // Private/internal members

        #region FormulaTokenVisitor<UltraCalcFunctionFactory,ExcelCalcFunction> Members

        public override void Reset()
        {
        }

        public override ExcelCalcFunction VisitBinaryOperatorToken(BinaryOperatorToken token, UltraCalcFunctionFactory functionFactory)
        {
            switch (token.Token)
            {
                // Intersection, range and union are looked up by name rather than through
                // GetOperator.
                case Token.Isect: return functionFactory["xlintersect"];
                case Token.Range: return functionFactory["xlrange"];
                case Token.Union: return functionFactory["xlunion"];

                case Token.Add: return functionFactory.GetOperator(UltraCalcOperatorFunction.Add);
                case Token.Concat: return functionFactory.GetOperator(UltraCalcOperatorFunction.Concatenate);
                case Token.Div: return functionFactory.GetOperator(UltraCalcOperatorFunction.Divide);
                case Token.EQ: return functionFactory.GetOperator(UltraCalcOperatorFunction.Equal);
                case Token.Power: return functionFactory.GetOperator(UltraCalcOperatorFunction.Exponent);
                case Token.GT: return functionFactory.GetOperator(UltraCalcOperatorFunction.GreaterThan);
                case Token.GE: return functionFactory.GetOperator(UltraCalcOperatorFunction.GreaterThanOrEqual);
                case Token.LT: return functionFactory.GetOperator(UltraCalcOperatorFunction.LessThan);
                case Token.LE: return functionFactory.GetOperator(UltraCalcOperatorFunction.LessThanOrEqual);
                case Token.Mul: return functionFactory.GetOperator(UltraCalcOperatorFunction.Multiply);
                case Token.NE: return functionFactory.GetOperator(UltraCalcOperatorFunction.NotEqual);
                case Token.Sub: return functionFactory.GetOperator(UltraCalcOperatorFunction.Subtract);

                // Operator tokens outside this list yield null, so callers must handle a missing
                // function.
                default: return null;
            }
        }

        public override ExcelCalcFunction VisitFunctionToken(IFunctionToken token, UltraCalcFunctionFactory functionFactory)
        {
            Function function = token.Function;
            string functionName = function.Name;
            // For the function with ID 261, the first '.' is removed from the name before lookup:
            // "X.Y" gives IndexOf 1, so "X" + "Y" becomes "XY". The name must contain a dot, since
            // IndexOf returning -1 would make Substring(0, -1) throw.
            if (function.ID == 261)
            {
                int i = functionName.IndexOf('.');
                functionName = functionName.Substring(0, i) + functionName.Substring(i + 1);
            }

            // All other names go to the factory indexer unchanged.
            return functionFactory[functionName];
        }

        public override ExcelCalcFunction VisitParenToken(ParenToken token, UltraCalcFunctionFactory argument)
        {
            // Parentheses map to no calc function.
            return null;
        }

        public override ExcelCalcFunction VisitUnaryOperatorToken(UnaryOperatorToken token, UltraCalcFunctionFactory functionFactory)
        {
            switch (token.Token)
            {
                case Token.Percent: return functionFactory.GetOperator(UltraCalcOperatorFunction.Percent);
                case Token.Uminus: return functionFactory.GetOperator(UltraCalcOperatorFunction.UnaryMinus);
                case Token.Uplus: return functionFactory.GetOperator(UltraCalcOperatorFunction.UnaryPlus);

                // Any other unary token gives null.
                default: return null;
            }
        }
        #endregion // FormulaTokenVisitor<UltraCalcFunctionFactory,ExcelCalcFunction> Members
    }
}
