/*
 * Simplifies an IN test with exactly one literal value into an equality comparison. For example, x
 * IN (5) becomes x = 5, where the 5 is held as a constant node.
 */
#region Using directives

using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.Reveal.Core;
using Infragistics.Reveal.Core.Query;

#endregion

namespace Infragistics.Reveal.Engine
{
    class SingleValueInListRewriter : IQueryRewriter
    {
        public BaseTableNode Rewrite(IServiceLocator serviceLocator, List<object> parentPath, QueryNode node, DashboardDataTypeInferenceHelper dataTypeInferenceHelper)
        {
            // IN tests backed by a table subquery are left alone, because their values are only
            // known once TableSubQueryStep has run. Lists of two or more values keep the IN form.
            if (node is ValueInListNode && ((ValueInListNode) node).TableSubQuery == null && ((ValueInListNode) node).Values.Count == 1)
            {
                ValueInListNode valueInList = (ValueInListNode) node;

                ConstantNode constant = new ConstantNode(valueInList.Values[0]);
                ComparisonNode equals = new ComparisonNode(ComparisonOperator.Equals, valueInList.Operand, constant);

                return valueInList.QueryByReplacing(equals, parentPath);
            }

            return null;
        }
    }
}
