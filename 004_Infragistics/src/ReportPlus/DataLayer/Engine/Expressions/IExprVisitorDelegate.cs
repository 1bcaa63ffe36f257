/*
 * Declares one callback per expression construct, each returning an ExprNode. Operator callbacks
 * take no operands, and function calls pass only a name and a parameter count.
 */
namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
    public interface IExprVisitorDelegate
    {
        public ExprNode VisitColumnReference(string name, int start, int length);

        public ExprNode VisitComparisonOperatorTerm(string operation);

        public ExprNode VisitDivFactor();

        /// <summary>
        /// Has the same signature as VisitFunctionCall, so the caller chooses which of the two to
        /// invoke.
        /// </summary>
        public ExprNode VisitDynamicEvaluationFunctionCall(string functionName, int parameterCount);

        public ExprNode VisitExponentFactor();

        public ExprNode VisitFunctionCall(string functionName, int parameterCount);

        public ExprNode VisitMinusTerm();

        /// <summary>
        /// Receives both the literal's source text and its double value.
        /// </summary>
        public ExprNode VisitNumericConstant(string text, double value);

        public ExprNode VisitParameterPlaceholder(string name);

        public ExprNode VisitPlusTerm();

        public ExprNode VisitStringConcatTerm();

        public ExprNode VisitStringConstant(string text);

        public ExprNode VisitTimesFactor();

        public ExprNode VisitUnaryMinusTerm();

        public void PushExpression();
    }
}
