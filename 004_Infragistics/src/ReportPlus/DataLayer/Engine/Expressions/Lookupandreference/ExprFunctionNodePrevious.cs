using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions.Lookupandreference
{
    /// <summary>
    /// PREVIOUS(value, defaultValue): the value of an expression on the row before, or the
    /// default on the first row of a scope. After each row, ExprEvaluator calls
    /// EvaluateFirstParameter, which works the expression out on that row and keeps it for the
    /// next; [SELF] in it reads the row's own result, so PREVIOUS([SELF], 0) + [x] is a running
    /// total.
    /// </summary>
    public class ExprFunctionNodePrevious : ExprFunctionNode, IExprNodeWithParameterExpressions
    {
        private readonly string variableName = "_previous" + ExprFunctionFactory.NextVariableNumber();

        public List<object> ParameterExpressions { get; set; }

        public override void Evaluate(ExprEvaluationContext context, Stack<object> stack)
        {
            object value = context.GetRuntimeValue(this.variableName);
            if (value == null && this.ParameterExpressions.Count > 1)
            {
                value = new ExprEvaluator(context, (List<object>)this.ParameterExpressions[1]).Evaluate(false);
            }
            stack.Push(NativeDataLayerUtility.WrapNull(value));
        }

        public override void EvaluateResultType(ExprEvaluationContext context, Stack<object> stack)
        {
            object type = new ExprEvaluator(context, (List<object>)this.ParameterExpressions[0]).EvaluateResultType();
            stack.Push(type ?? NativeDataLayerUtility.WrapNull(null));
        }

        public void EvaluateFirstParameter(ExprEvaluationContext context)
        {
            object value = new ExprEvaluator(context, (List<object>)this.ParameterExpressions[0]).Evaluate(false);
            context.SetRuntimeValue(this.variableName, value);
        }

        public override bool EvaluateDatasetQueryNode(ExprEvaluationContext context, List<object> nodes)
        {
            return false;
        }
    }
}
