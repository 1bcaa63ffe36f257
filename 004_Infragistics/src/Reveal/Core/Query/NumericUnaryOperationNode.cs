/*
 * Single-operand arithmetic node tagged with a NumericUnaryOperator. It infers Number and is
 * rebuilt, never changed in place, when its operand changes. Its constructor takes the operand
 * before the operator.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.Reveal.Core.Query {
    public class NumericUnaryOperationNode : UnaryOperationNode {
        public NumericUnaryOperator Operator {
            get; private set;
        }

        public NumericUnaryOperationNode(ExpressionNode operand, NumericUnaryOperator op) : base(operand) {
            this.Operator = op;
        }

        /// <summary>
        /// Only the operand can be replaced. The operator is kept, and any other oldNode throws.
        /// </summary>
        protected override QueryNode QueryNodeByReplacing(QueryNode oldNode, QueryNode newNode) {
            if (Operand != oldNode) {
                throw new Exception("Invalid replacement element");
            }

            return new NumericUnaryOperationNode((ExpressionNode)newNode, Operator);
        }

        /// <summary>
        /// Returns this when define rewriting leaves the operand unchanged; otherwise it returns a
        /// new node with the same operator.
        /// </summary>
        protected internal override QueryNode QueryNodeByReplacingDefines(List<DefineNode> oldDefinesList, List<DefineNode> newDefinesList) {
            ExpressionNode newOperand = (ExpressionNode)Operand.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList);

            if (newOperand != Operand) {
                return new NumericUnaryOperationNode(newOperand, Operator);
            }

            return this;
        }

        internal override DashboardDataType? InferType(Func<ExpressionNode, DashboardDataType> resolveChildExpressionType,
                                                       Func<string, DashboardDataType> columnTypeResolver) {
            return DashboardDataType.Number;
        }
    }
}
