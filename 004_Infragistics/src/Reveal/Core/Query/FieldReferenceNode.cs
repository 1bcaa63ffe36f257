/*
 * Leaf node naming a column by field name. It has no children, so replacement throws and define
 * rewriting returns it unchanged.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.Reveal.Core.Query {
    public class FieldReferenceNode : ExpressionNode {
        public String FieldName {
            get; private set;
        }

        public FieldReferenceNode(String field) {
            FieldName = field;
        }

        protected override QueryNode QueryNodeByReplacing(QueryNode oldNode, QueryNode newNode) {
            throw new Exception("Invalid replacement element");
        }

        protected internal override QueryNode QueryNodeByReplacingDefines(List<DefineNode> oldDefinesList, List<DefineNode> newDefinesList) {
            return this;
        }

        /// <summary>
        /// The type is whatever the caller-supplied column resolver reports for the field name, so
        /// the node itself holds no schema knowledge.
        /// </summary>
        internal override DashboardDataType? InferType(Func<ExpressionNode, DashboardDataType> resolveChildExpressionType,
                                                       Func<string, DashboardDataType> columnTypeResolver) {
            return columnTypeResolver(FieldName);
        }
    }
}
