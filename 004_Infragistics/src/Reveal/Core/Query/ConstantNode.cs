/*
 * Leaf node wrapping a literal value of any type. It has no children, so replacement throws and
 * define rewriting returns the node itself.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.Reveal.Core.Query {
    public class ConstantNode : ExpressionNode {
        public Object Value {
            get; private set;
        }

        public ConstantNode(Object v) {
            this.Value = v;
        }

        protected override QueryNode QueryNodeByReplacing(QueryNode oldNode, QueryNode newNode) {
            throw new Exception("Invalid replacement element");
        }

        protected internal override QueryNode QueryNodeByReplacingDefines(List<DefineNode> oldDefinesList, List<DefineNode> newDefinesList) {
            return this;
        }

        internal override DashboardDataType? InferType(Func<ExpressionNode, DashboardDataType> resolveChildExpressionType,
                                                       Func<string, DashboardDataType> columnTypeResolver) {
            // The type is taken from the runtime value. A value the data-layer number check
            // accepts is Number, a DateTime is DateTime, and anything else falls back to String.
            if (NativeDataLayerUtility.IsNumber(Value)) {
                return DashboardDataType.Number;
            }

            if (Value is DateTime) {
                return DashboardDataType.DateTime;
            }

            return DashboardDataType.String;
        }

        /// <summary>
        /// Returns the value only when node is a ConstantNode holding a string. Any other node, a
        /// null node or a non-string value gives null.
        /// </summary>
        public static string StringValue(ExpressionNode node) {
            ConstantNode constant = node as ConstantNode;

            if (constant == null) {
                return null;
            }

            string s = constant.Value as string;

            if (s == null) {
                return null;
            }

            return s;
        }
    }
}
