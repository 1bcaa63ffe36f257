/*
 * Named definition that binds a name to an expression, so that other expressions can point at it
 * through define references.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Reveal.Core.Query {
    public class DefineNode : QueryNode {
        public String Name {
            get; private set;
        }

        public ExpressionNode Expression {
            get; private set;
        }

        public DefineNode(String name, ExpressionNode expression) {
            Name = name;
            Expression = expression;
        }

        /// <summary>
        /// The expression is the only child, so any other oldNode throws. The name is carried over
        /// to the new node.
        /// </summary>
        protected override QueryNode QueryNodeByReplacing(QueryNode oldNode, QueryNode newNode) {
            if (Expression != oldNode) {
                throw new Exception("Invalid replacement element");
            }

            return new DefineNode(Name, (ExpressionNode)newNode);
        }

        /// <summary>
        /// Rewrites references inside the expression and keeps this instance when nothing changed,
        /// so list rebuilding keeps untouched defines by identity.
        /// </summary>
        protected internal override QueryNode QueryNodeByReplacingDefines(List<DefineNode> oldDefinesList,
                                                                           List<DefineNode> newDefinesList) {
            ExpressionNode newExpr = (ExpressionNode)Expression.QueryNodeByReplacingDefines(oldDefinesList, newDefinesList);

            if (newExpr != Expression) {
                return new DefineNode(Name, newExpr);
            }

            return this;
        }
    }
}
