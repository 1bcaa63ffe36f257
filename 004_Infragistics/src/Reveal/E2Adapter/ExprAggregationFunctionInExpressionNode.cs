/*
 * Marks an aggregation call inside a calculated-field expression by giving it a prefixed function
 * name. Later stages can detect the mark with IsAggFunctionInExpr and recover the original name
 * with RemovePrefix. Instances come only from the factory method, report a Number result type, and
 * throw if evaluated.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Api.Dataset;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.Reveal.E2Adapter
{
    public class ExprAggregationFunctionInExpressionNode : ExprFunctionNode
    {
        internal static ExprAggregationFunctionInExpressionNode CreateForAggregationFunction(string name, int parameterCount)
        {
            return new ExprAggregationFunctionInExpressionNode()
            {
                FunctionName = prefix + name,
                ParameterCount = parameterCount
            };
        }

        internal static bool IsAggFunctionInExpr(string functionName)
        {
            return functionName.StartsWith(prefix);
        }

        internal static string RemovePrefix(string functionName)
        {
            // This cuts by the prefix length without checking that the prefix is present, so call
            // IsAggFunctionInExpr first; for example, AGGREGATION_IN_EXPRESSION_SUM gives SUM.
            return CPStringUtility.Substring(functionName, prefix.Length);
        }

        private ExprAggregationFunctionInExpressionNode() { }

        internal static readonly string prefix = "AGGREGATION_IN_EXPRESSION_";

        public override void Evaluate(ExprEvaluationContext context, Stack<object> stack)
        {
            throw new Exception("not meant to be evaluated");
        }

        public override void EvaluateResultType(ExprEvaluationContext context, Stack<object> stack)
        {
            stack.Push(DashboardDataType.Number);
        }
    }
}
