/*
 * Resolves IN-subqueries before the main query runs. A depth-first search finds the first IN node
 * backed by a table subquery and runs that subquery into an in-memory loader. The node is then
 * replaced with a plain IN list of the returned values. The step calls itself on the rewritten
 * query, one subquery per pass, until none are left and the chain runner continues.
 */
using System.Collections.Generic;
using Infragistics.Reveal.Core;
using Infragistics.Reveal.Core.Query;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;

namespace Infragistics.Reveal.Engine
{
    class TableSubQueryStep : IQueryExecutionStep
    {
        readonly IQueryLoader queryLoader;

        public TableSubQueryStep(IQueryLoader queryLoader)
        {
            this.queryLoader = queryLoader;
        }

        #region IQueryExecutionStep Members

        public void Run(StepsChainRunner chain, IServiceLocator serviceLocator, BaseTableNode query, BaseDataSource dataSource, BaseDataSourceItem dataSourceItem, IDataLoader dataLoader, List<Field> allFields, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            ValueInListNode foundNode = null;
            List<object> foundNodeParents = null;
            DFSVisitor.Visit(query, new FoundNode((parentPath, node) =>
            {
                if (node is ValueInListNode && ((ValueInListNode) node).TableSubQuery != null)
                {
                    foundNode = (ValueInListNode) node;
                    // Copies the parent path into a list of its own, because it is used in the
                    // asynchronous callback after the visit has ended.
                    foundNodeParents = DataLayerUtility.CreateNativeList(parentPath);
                    return false; // stop DFS
                }

                return true; // continue DFS
            }));

            if (foundNode != null)
            {
                GetValues(serviceLocator, foundNode.TableSubQuery.QueryTableExpression, dataSource, dataSourceItem, allFields, o =>
                {
                    List<object> values = (List<object>) o;

                    QueryNode replacement;
                    if (values.Count > 0)
                    {
                        // The new IN list carries no table subquery, so the search in the next
                        // pass skips it and the recursion ends once every such node has been
                        // replaced.
                        replacement = new ValueInListNode(foundNode.Operand, values);
                    }
                    else
                    {
                        // Replacing the node with the always-false comparison 1 = 0 avoids
                        // building an empty IN list. For example, x IN (subquery returning zero
                        // rows) becomes 1 = 0, which no row satisfies.
                        replacement = new ComparisonNode(ComparisonOperator.Equals, new ConstantNode(1), new ConstantNode(0));
                    }

                    BaseTableNode modifiedQuery = foundNode.QueryByReplacing(replacement, foundNodeParents);
                    Run(chain, serviceLocator, modifiedQuery, dataSource, dataSourceItem, dataLoader, allFields, handler, errorHandler);
                }, errorHandler);
            }
            else
            {
                chain.Run(serviceLocator, query, dataSource, dataSourceItem, dataLoader, allFields, handler, errorHandler);
            }
        }

        #endregion

        void GetValues(IServiceLocator serviceLocator, BaseTableNode query, BaseDataSource dataSource, BaseDataSourceItem dataSourceItem, List<Field> allFields, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            InMemoryDataLoader loader = new InMemoryDataLoader(10000, 0);
            List<TableSchemaColumn> columns = new List<TableSchemaColumn>();
            // The subquery's rows are read through a single numeric column. GetAllValues(0)
            // collects that column into the object the caller casts to a list.
            columns.Add(new TableSchemaColumn("Single", null, DashboardDataType.Number));
            loader.Prepare(columns, null, null);

            queryLoader.RunDataQuery(serviceLocator, dataSource, dataSourceItem, query, loader, allFields, () =>
            {
                InMemoryDataset ds = (InMemoryDataset)loader.GetDataset();
                object input = loader.GetAllValues(0);
                handler(input);
            }, errorHandler);
        }
    }
}
