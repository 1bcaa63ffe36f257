using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.Reveal.Core.Query {
    /// <summary>
    /// Points at a define node by instance, not by name.
    /// </summary>
    public class DefineReferenceNode : ExpressionNode {
        public DefineNode ReferencedDefine {
            get; private set;
        }

        public DefineReferenceNode(DefineNode referencedDefine) {
            ReferencedDefine = referencedDefine;
        }

        protected override QueryNode QueryNodeByReplacing(QueryNode oldNode, QueryNode newNode) {
            throw new Exception("Unsupported");
        }

        protected internal override QueryNode QueryNodeByReplacingDefines(List<DefineNode> oldDefinesList,
                                                                           List<DefineNode> newDefinesList) {
            // By definition a define reference "points" to another defined expression, so at the time the 
            // reference was created it didn't have access to the list of defines it belonged to. However 
            // now it does. Let's replace a define reference to the previous list of definitions by a new reference
            // to a define in the new list at the same position.

            int index = oldDefinesList.IndexOf(ReferencedDefine);

            // A reference into a different list is left unchanged.
            if (index < 0) {
                return this;
            }

            // Relies on both lists sharing positions: the define at the same index in the new list
            // is taken.
            return new DefineReferenceNode(newDefinesList[index]);
        }

        internal override DashboardDataType? InferType(Func<ExpressionNode, DashboardDataType> resolveChildExpressionType,
                                                       Func<string, DashboardDataType> columnTypeResolver) {
            // The type is that of the referenced expression, not of this node.
            return ReferencedDefine.Expression.InferType(resolveChildExpressionType, columnTypeResolver);
        }
    }
}
