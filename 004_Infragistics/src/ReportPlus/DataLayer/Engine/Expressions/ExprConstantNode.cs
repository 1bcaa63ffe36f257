/*
 * Literal leaf node. Evaluation pushes Value as stored, and type inference reports Number for a
 * numeric value and String for anything else, including null. Query translation passes both the
 * text form and the value.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions.Aggregation;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api.Dataset;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
    public class ExprConstantNode : ExprNode
    {
        public string StringValue { get; set; }
        /// <summary>
        /// The new modifier hides an inherited member named Value; Evaluate and type inference read
        /// this property.
        /// </summary>
        public new object Value { get; set; }

        public override void EvaluateResultType(ExprEvaluationContext context, Stack<object> stack)
        {
            if (NativeDataLayerUtility.IsNumber(this.Value))
            {
                stack.Push(DashboardDataType.Number);
                return;
            }

            stack.Push(DashboardDataType.String);
        }

        public override void Evaluate(ExprEvaluationContext context, Stack<object> stack)
        {
            stack.Push(Value);
        }

        public override String GetNodeDescription()
        {
            // With a null Value the description is just "constant: ".
            return "constant: " + Value?.ToString();
        }

        public override bool EvaluateDatasetQueryNode(ExprEvaluationContext context, List<object> nodes)
        {
            nodes.Add(new DatasetQueryConstantNode(this.StringValue, this.Value));
            return true;
        }

    }
}
