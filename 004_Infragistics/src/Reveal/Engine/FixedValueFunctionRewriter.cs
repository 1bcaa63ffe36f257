/*
 * Replaces every call to one configured function name with a constant produced by a supplied
 * block. The call's arguments are ignored, and nodes that don't match return null.
 */
#region Using directives

using System;
using System.Collections.Generic;
using Infragistics.Reveal.Core;
using Infragistics.Reveal.Core.Query;
using Infragistics.ReportPlus.DashboardModel;

#endregion

namespace Infragistics.Reveal.Engine
{
    class FixedValueFunctionRewriter : IQueryRewriter
    {
        readonly String name;
        readonly ObjectExecutionBlock block;

        public FixedValueFunctionRewriter(String name, ObjectExecutionBlock block)
        {
            this.name = name;
            this.block = block;
        }

        public BaseTableNode Rewrite(IServiceLocator serviceLocator, List<object> parentPath, QueryNode node, DashboardDataTypeInferenceHelper dataTypeInferenceHelper)
        {
            if (node is FunctionNode && ((FunctionNode) node).FunctionName == name)
            {
                // The block runs again for each matching node. If its result can change between
                // calls, two uses of the function in one query may get different constants.
                object res = block();
                return node.QueryByReplacing(new ConstantNode(res), parentPath);
            }

            return null;
        }
    }
}
