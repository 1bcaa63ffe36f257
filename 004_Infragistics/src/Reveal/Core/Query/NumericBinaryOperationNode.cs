/*
 * Arithmetic node that combines two operands with a NumericOperator. It always infers Number
 * without looking at the operand types, so a string operand would not change the inferred type.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.Reveal.Core.Query {
    public class NumericBinaryOperationNode : BinaryOperationNode {
        public NumericOperator Operator {
            get; private set;
        }

        public NumericBinaryOperationNode(NumericOperator op,
                                          ExpressionNode leftOperand,
                                          ExpressionNode rightOperand) : base(leftOperand, rightOperand) {
            this.Operator = op;
        }

        /// <summary>
        /// Checks the left operand before the right, so when the same node sits on both sides only
        /// the left occurrence is swapped. The operator is carried over unchanged, and the call
        /// throws if oldNode is neither operand.
        /// </summary>
        protected override QueryNode QueryNodeByReplacing(QueryNode oldNode, QueryNode newNode) {
            if (LeftOperand == oldNode) {
                return new NumericBinaryOperationNode(Operator, (ExpressionNode)newNode, RightOperand);
            }

            if (RightOperand == oldNode) {
                return new NumericBinaryOperationNode(Operator, LeftOperand, (ExpressionNode)newNode);
            }

            throw new Exception("Invalid replacement element");
        }

        /// <summary>
        /// Both operands are rewritten, and a new node is made only if either one changed. This
        /// keeps identity stable for unaffected subtrees, which callers detect with !=.
        /// </summary>
        protected internal override QueryNode QueryNodeByReplacingDefines(List<DefineNode> oldDefinesList, List<DefineNode> newDefinesList) {
            QueryNode newLeft = LeftOperand.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList);
            QueryNode newRight = RightOperand.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList);

            if (newLeft != LeftOperand || newRight != RightOperand) {
                return new NumericBinaryOperationNode(Operator, (ExpressionNode)newLeft, (ExpressionNode)newRight);
            }

            return this;
        }

        internal override DashboardDataType? InferType(Func<ExpressionNode, DashboardDataType> resolveChildExpressionType,
                                                       Func<string, DashboardDataType> columnTypeResolver) {
            return DashboardDataType.Number;
        }
    }
}
