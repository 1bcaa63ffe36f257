/*
 * Conjunction node in the query expression tree that holds any number of operand expressions and
 * always infers Boolean. Rewrites never change the node in place; they build a new
 * AndOperationNode with a fresh operand list, so other trees that share this node see no change.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.Reveal.Core.Query {
    public class AndOperationNode : ExpressionNode {
        public List<ExpressionNode> Operands {
            get; private set;
        }

        public AndOperationNode(List<ExpressionNode> operands) {
            this.Operands = operands;
        }

        /// <summary>
        /// Replaces the first operand matching oldNode under == and keeps its position. For
        /// example, operands [a, b, c] with oldNode b become [a, newNode, c]. Throws when oldNode
        /// is not a direct operand.
        /// </summary>
        protected override QueryNode QueryNodeByReplacing(QueryNode oldNode, QueryNode newNode) {
            for (int i = 0; i < Operands.Count; ++i) {
                ExpressionNode operand = Operands[i];

                if (operand == oldNode) {
                    List<ExpressionNode> newOperands = new List<ExpressionNode>();
                    newOperands.AddRange(Operands);
                    newOperands.RemoveAt(i);
                    newOperands.Insert(i, (ExpressionNode)newNode);
                    return new AndOperationNode(newOperands);
                }
            }

            throw new Exception("Invalid replacement element");
        }

        /// <summary>
        /// Rewrites every operand against the define lists. It returns this unchanged when every
        /// operand comes back as the same object, so untouched subtrees keep their identity.
        /// </summary>
        protected internal override QueryNode QueryNodeByReplacingDefines(List<DefineNode> oldDefinesList, List<DefineNode> newDefinesList) {
            bool replacedDefine = false;
            List<ExpressionNode> newOperands = new List<ExpressionNode>();

            for (int i = 0; i < Operands.Count; ++i) {
                ExpressionNode o = Operands[i];
                ExpressionNode no = (ExpressionNode)o.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList);
                newOperands.Add(no);

                if (no != o) {
                    replacedDefine = true;
                }
            }

            if (!replacedDefine) {
                return this;
            }

            return new AndOperationNode(newOperands);
        }

        internal override DashboardDataType? InferType(Func<ExpressionNode, DashboardDataType> resolveChildExpressionType, Func<string, DashboardDataType> columnTypeResolver) {
            return DashboardDataType.Boolean;
        }
    }
}
