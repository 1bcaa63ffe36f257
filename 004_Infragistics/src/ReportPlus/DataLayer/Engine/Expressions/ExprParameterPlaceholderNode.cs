using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Api.Dataset;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
    /// <summary>
    /// A {name} placeholder: the value of the global variable with that name, taken from the
    /// dictionary stored under ExprEvaluationContext.GlobalVariablesKey.
    /// </summary>
    public class ExprParameterPlaceholderNode : ExprNode
    {
        public string ParameterName { get; set; }

        private object GetValue(ExprEvaluationContext context)
        {
            Dictionary<string, object> variables = context.GetRuntimeValue(ExprEvaluationContext.GlobalVariablesKey) as Dictionary<string, object>;
            if (variables == null || !variables.ContainsKey(this.ParameterName))
            {
                return null;
            }
            return NativeDataLayerUtility.UnwrapNull(variables[this.ParameterName]);
        }

        public override void EvaluateResultType(ExprEvaluationContext context, Stack<object> stack)
        {
            object value = this.GetValue(context);
            if (NativeDataLayerUtility.IsNumber(value))
            {
                stack.Push(DashboardDataType.Number);
            }
            else if (value is DateTime)
            {
                stack.Push(DashboardDataType.DateTime);
            }
            else if (value is TimeValue)
            {
                stack.Push(DashboardDataType.Time);
            }
            else
            {
                stack.Push(DashboardDataType.String);
            }
        }

        public override void Evaluate(ExprEvaluationContext context, Stack<object> stack)
        {
            stack.Push(NativeDataLayerUtility.WrapNull(this.GetValue(context)));
        }

        public override bool EvaluateDatasetQueryNode(ExprEvaluationContext context, List<object> nodes)
        {
            object value = this.GetValue(context);
            nodes.Add(new DatasetQueryConstantNode(value == null ? null : value.ToString(), value));
            return true;
        }

        public override String GetNodeDescription()
        {
            return "{" + this.ParameterName + "}";
        }
    }
}
