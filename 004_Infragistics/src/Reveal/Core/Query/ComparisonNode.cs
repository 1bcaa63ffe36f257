/*
 * Binary comparison node that pairs a ComparisonOperator with a left and a right operand. Its
 * inferred type is Boolean whatever the operand types are. When a child changes, the node is
 * rebuilt rather than modified.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.Reveal.Core.Query {
    public class ComparisonNode : BinaryOperationNode {
        public ComparisonOperator Operator {
            get; private set;
        }

        public ComparisonNode(ComparisonOperator op,
                              ExpressionNode leftOperand,
                              ExpressionNode rightOperand) : base(leftOperand, rightOperand) {
            this.Operator = op;
        }

        /// <summary>
        /// The left operand is checked first, so if oldNode is both operands only the left one is
        /// replaced. If neither operand matches, the call throws.
        /// </summary>
        protected override QueryNode QueryNodeByReplacing(QueryNode oldNode, QueryNode newNode) {
            if (LeftOperand == oldNode) {
                return new ComparisonNode(Operator, (ExpressionNode)newNode, RightOperand);
            }

            if (RightOperand == oldNode) {
                return new ComparisonNode(Operator, LeftOperand, (ExpressionNode)newNode);
            }

            throw new Exception("Invalid replacement element");
        }

        /// <summary>
        /// Both sides are always rewritten. A new node is built only when at least one side
        /// changed; otherwise the same instance is returned.
        /// </summary>
        protected internal override QueryNode QueryNodeByReplacingDefines(List<DefineNode> oldDefinesList, List<DefineNode> newDefinesList) {
            QueryNode newLeft = LeftOperand.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList);
            QueryNode newRight = RightOperand.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList);

            if (newLeft != LeftOperand || newRight != RightOperand) {
                return new ComparisonNode(Operator, (ExpressionNode)newLeft, (ExpressionNode)newRight);
            }

            return this;
        }

        internal override DashboardDataType? InferType(Func<ExpressionNode, DashboardDataType> resolveChildExpressionType,
                                                       Func<string, DashboardDataType> columnTypeResolver) {
            return DashboardDataType.Boolean;
        }
    }
}
