/*
 * Concatenation of two operands that infers String whatever the operand types are. Like the other
 * binary nodes, it returns fresh nodes on replacement.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.Reveal.Core.Query {
    public class StringConcatNode : BinaryOperationNode {
        public StringConcatNode(ExpressionNode leftOperand, ExpressionNode rightOperand) : base(leftOperand, rightOperand) {
        }

        /// <summary>
        /// The left side is checked first, so an oldNode present on both sides is replaced only on
        /// the left. An oldNode that is not an operand throws.
        /// </summary>
        protected override QueryNode QueryNodeByReplacing(QueryNode oldNode, QueryNode newNode) {
            if (LeftOperand == oldNode) {
                return new StringConcatNode((ExpressionNode)newNode, RightOperand);
            }

            if (RightOperand == oldNode) {
                return new StringConcatNode(LeftOperand, (ExpressionNode)newNode);
            }

            throw new Exception("Invalid replacement element");
        }

        /// <summary>
        /// Both sides are rewritten. The same instance comes back when neither changed; otherwise a
        /// new concat node of the rewritten sides is returned.
        /// </summary>
        protected internal override QueryNode QueryNodeByReplacingDefines(List<DefineNode> oldDefinesList, List<DefineNode> newDefinesList) {
            QueryNode newLeft = LeftOperand.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList);
            QueryNode newRight = RightOperand.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList);

            if (newLeft != LeftOperand || newRight != RightOperand) {
                return new StringConcatNode((ExpressionNode)newLeft, (ExpressionNode)newRight);
            }

            return this;
        }

        internal override DashboardDataType? InferType(Func<ExpressionNode, DashboardDataType> resolveChildExpressionType,
                                                       Func<string, DashboardDataType> columnTypeResolver) {
            return DashboardDataType.String;
        }
    }
}
