/*
 * Emulates a case-insensitive sort on a string key by sorting on LOWER(key) with no collation. The
 * ascending or descending direction is kept as it was.
 */
#region Using directives

using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.Reveal.Core.Query;
using Infragistics.Reveal.Core;

#endregion

namespace Infragistics.Reveal.Engine
{
    class NoCollationSortNodeRewriter : IQueryRewriter
    {
        public BaseTableNode Rewrite(IServiceLocator serviceLocator, List<object> parentPath, QueryNode node, DashboardDataTypeInferenceHelper dataTypeInferenceHelper)
        {
            if (node is SortSpecificationNode)
            {
                SortSpecificationNode sortSpecification = (SortSpecificationNode) node;

                // Both conditions must hold. For example, a no-case sort on a number column, or a
                // case-sensitive sort on a string column, returns null and is left untouched. Only
                // string keys are wrapped in LOWER.
                if (sortSpecification.Collation == CollationType.NoCase && dataTypeInferenceHelper.GetDashboardDataType(sortSpecification.SortKey) == DashboardDataType.String)
                {
                    SortSpecificationNode newSortSpecification = new SortSpecificationNode(
                        new FunctionNode(Functions.LOWER, sortSpecification.SortKey),
                        sortSpecification.IsDescending, CollationType.None);

                    return sortSpecification.QueryByReplacing(newSortSpecification, parentPath);
                }
            }

            return null;
        }
    }
}
