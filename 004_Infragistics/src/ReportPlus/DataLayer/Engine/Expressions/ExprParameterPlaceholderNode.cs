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
            return GetVariableValue(context, this.ParameterName);
        }

        /// <summary>
        /// The value of a global variable, or null when there is none of that name.
        /// </summary>
        internal static object GetVariableValue(ExprEvaluationContext context, string name)
        {
            Dictionary<string, object> variables = context.GetRuntimeValue(ExprEvaluationContext.GlobalVariablesKey) as Dictionary<string, object>;
            if (variables == null || name == null || !variables.ContainsKey(name))
            {
                return null;
            }
            return NativeDataLayerUtility.UnwrapNull(variables[name]);
        }

        /// <summary>
        /// Numbers, dates and times are typed as such; anything else, null included, as String.
        /// </summary>
        internal static DashboardDataType GetValueType(object value)
        {
            if (NativeDataLayerUtility.IsNumber(value))
            {
                return DashboardDataType.Number;
            }
            if (value is DateTime)
            {
                return DashboardDataType.DateTime;
            }
            if (value is TimeValue)
            {
                return DashboardDataType.Time;
            }
            return DashboardDataType.String;
        }

        public override void EvaluateResultType(ExprEvaluationContext context, Stack<object> stack)
        {
            stack.Push(GetValueType(this.GetValue(context)));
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
