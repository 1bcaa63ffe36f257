/*
 * Matches function nodes by name and lets a caller-supplied delegate build the replacement subtree
 * from the matched node. The query is then rebuilt with that subtree in place of the call.
 */
using System;
using System.Collections.Generic;
using Infragistics.Reveal.Core;
using Infragistics.Reveal.Core.Query;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.Reveal.Engine
{
    /// <summary>
    /// Can be used to replace {QueryNode} native elements with other {QueryNode}s
    /// </summary>
    class FunctionRewriter : IQueryRewriter
    {
        readonly string functionName;
        /// <summary>
        /// Receives the whole matched function node, so the replacement can reuse the call's
        /// arguments.
        /// </summary>
        readonly Func<QueryNode, QueryNode> replacer;

        internal FunctionRewriter(string functionName, Func<QueryNode, QueryNode> replacer)
        {
            this.functionName = functionName;
            this.replacer = replacer;
        }

        public BaseTableNode Rewrite(IServiceLocator serviceLocator, List<object> parentPath, QueryNode node, DashboardDataTypeInferenceHelper dataTypeInferenceHelper)
        {
            if (node is FunctionNode && ((FunctionNode) node).FunctionName == functionName)
            {
                QueryNode replacement = replacer(node);
                // A null replacement means the delegate declined. The method then falls through
                // and returns null, and the node stays as it was.
                if (replacement != null)
                    return node.QueryByReplacing(replacement, parentPath);
            }

            return null;
        }
    }
}
