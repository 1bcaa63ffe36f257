/*
 * Handles a leading minus in postfix order: the operand is already on the stack, and this node
 * replaces it with its negation, or with the type Number when the formula is only being typed. A
 * missing operand stays missing in both passes. The same operation is also handed to the dataset
 * query as a node of its own.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api.Dataset;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
    /// <summary>
    /// A leading minus: negates the number on top of the stack.
    /// </summary>
    public class ExprUnaryOperationNode : ExprNode
    {
        public string Operation { get; set; }

        public override void EvaluateResultType(ExprEvaluationContext context, Stack<object> stack)
        {
            object o = NativeDataLayerUtility.UnwrapNull(stack.Pop());
            stack.Push(o == null ? NativeDataLayerUtility.WrapNull(null) : (object)DashboardDataType.Number);
        }

        public override void Evaluate(ExprEvaluationContext context, Stack<object> stack)
        {
            object o = NativeDataLayerUtility.UnwrapNull(stack.Pop());
            if (o == null)
            {
                stack.Push(NativeDataLayerUtility.WrapNull(null));
                return;
            }
            double d = NativeDataLayerUtility.ToDouble(o);
            // Only the operation "-" negates; any other value of Operation pushes the operand
            // unchanged, after its conversion to a number.
            stack.Push(NativeDataLayerUtility.WrapDouble(this.Operation == "-" ? -d : d));
        }

        public override bool EvaluateDatasetQueryNode(ExprEvaluationContext context, List<object> nodes)
        {
            nodes.Add(new DatasetQueryUnaryOperationNode(this.Operation));
            return true;
        }

        public override String GetNodeDescription()
        {
            return "unary " + this.Operation + " operator";
        }
    }
}
