using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions.Lookupandreference
{
    /// <summary>
    /// ROW(): the number of the row being evaluated.
    /// </summary>
    public class ExprFunctionNodeRow : ExprFunctionNode
    {
        protected override object EvaluateFunction(ExprEvaluationContext context, object[] args)
        {
            return Number(context.GetCurrentRow());
        }
    }

    /// <summary>
    /// VARIABLE(name): the value of the dashboard's global variable of that name. The name is kept
    /// as an expression of its own, so the result can be typed by the variable's value.
    /// </summary>
    public class ExprFunctionNodeVariable : ExprFunctionNode, IExprNodeWithParameterExpressions
    {
        public List<object> ParameterExpressions { get; set; }

        private object GetValue(ExprEvaluationContext context)
        {
            object name = new ExprEvaluator(context, (List<object>)this.ParameterExpressions[0]).Evaluate(false);
            return ExprParameterPlaceholderNode.GetVariableValue(context, ToText(name));
        }

        public override void Evaluate(ExprEvaluationContext context, Stack<object> stack)
        {
            stack.Push(NativeDataLayerUtility.WrapNull(this.GetValue(context)));
        }

        public override void EvaluateResultType(ExprEvaluationContext context, Stack<object> stack)
        {
            stack.Push(ExprParameterPlaceholderNode.GetValueType(this.GetValue(context)));
        }

        public override bool EvaluateDatasetQueryNode(ExprEvaluationContext context, List<object> nodes)
        {
            return false;
        }
    }
}
