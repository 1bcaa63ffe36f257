/*
 * Logical negation of a single operand. It always infers Boolean and, like the other unary nodes,
 * is rebuilt rather than changed when its operand is replaced.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.Reveal.Core.Query {
    public class NotNode : UnaryOperationNode {
        public NotNode(ExpressionNode operand) : base(operand) {
        }

        /// <summary>
        /// The operand is the only child, so any other oldNode throws.
        /// </summary>
        protected override QueryNode QueryNodeByReplacing(QueryNode oldNode, QueryNode newNode) {
            if (Operand != oldNode) {
                throw new Exception("Invalid replacement element");
            }

            return new NotNode((ExpressionNode)newNode);
        }

        /// <summary>
        /// Returns this when rewriting the operand gives back the same instance; otherwise it wraps
        /// the rewritten operand in a new NotNode.
        /// </summary>
        protected internal override QueryNode QueryNodeByReplacingDefines(List<DefineNode> oldDefinesList, List<DefineNode> newDefinesList) {
            ExpressionNode newOperand = (ExpressionNode)Operand.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList);

            if (newOperand != Operand) {
                return new NotNode(newOperand);
            }

            return this;
        }

        internal override DashboardDataType? InferType(Func<ExpressionNode, DashboardDataType> resolveChildExpressionType,
                                                       Func<string, DashboardDataType> columnTypeResolver) {
            return DashboardDataType.Boolean;
        }
    }
}
