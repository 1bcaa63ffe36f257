/*
 * Replaces a call to the current-time-zone function with a constant holding the requesting user's
 * time zone, taken from the request attributes service. For any other node it returns null, which
 * means no rewrite.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.Reveal.Core;
using Infragistics.Reveal.Core.Query;

namespace Infragistics.Reveal.Engine
{
    class CurrentTimeZoneRewriter : IQueryRewriter
    {
        public BaseTableNode Rewrite(IServiceLocator serviceLocator, List<object> parentPath, QueryNode node, DashboardDataTypeInferenceHelper dataTypeInferenceHelper)
        {
            if (node is FunctionNode && ((FunctionNode) node).FunctionName == Functions.CURRENTTIMEZONE)
            {
                // The service is looked up only once a matching node is found, so queries without
                // this function never touch the request attributes.
                var requestAttributes = (IRequestAttributes) serviceLocator.GetService(typeof(IRequestAttributes));

                var currentTimeZone = requestAttributes.UserTimeZone;

                return node.QueryByReplacing(new ConstantNode(currentTimeZone), parentPath);
            }

            return null;
        }
    }
}
