/*
 * Resolves scalar subqueries before the main query runs. A depth-first search finds the first
 * scalar subquery node, and its inner table query runs into an in-memory loader. The single value
 * read back replaces the node as a constant. The step then calls itself on the rewritten query,
 * removing one subquery per pass, until none is left and the chain runner moves on. The rest of
 * the work happens in success callbacks, and a subquery failure goes straight to the error
 * handler.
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
    class ScalarSubQueryStep : IQueryExecutionStep
    {
        readonly IQueryLoader queryLoader;

        public ScalarSubQueryStep(IQueryLoader queryLoader)
        {
            this.queryLoader = queryLoader;
        }

        #region IQueryExecutionStep Members

        public void Run(StepsChainRunner chain, IServiceLocator serviceLocator, BaseTableNode query, BaseDataSource dataSource, BaseDataSourceItem dataSourceItem, IDataLoader dataLoader, List<Field> allFields, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            ScalarSubQueryNode scalarSubQueryNode = null;
            List<object> subQueryNodeParents = null;
            DFSVisitor.Visit(query, new FoundNode((parentPath, node) =>
            {
                if (node is ScalarSubQueryNode)
                {
                    scalarSubQueryNode = (ScalarSubQueryNode) node;
                    // Copies the parent path into a list of its own, because it is used after the
                    // visit has returned, when the node is replaced inside the asynchronous
                    // callback.
                    subQueryNodeParents = DataLayerUtility.CreateNativeList(parentPath);
                    return false; // stop DFS
                }

                return true; // continue DFS
            }));

            if (scalarSubQueryNode != null)
            {
                GetValue(serviceLocator, scalarSubQueryNode.QueryTableExpression, dataSource, dataSourceItem, allFields, o =>
                {
                    QueryNode replacement = new ConstantNode(o);
                    BaseTableNode modifiedQuery = scalarSubQueryNode.QueryByReplacing(replacement, subQueryNodeParents);
                    // Recursing restarts the search on the modified query, so further scalar
                    // subqueries are resolved in later passes. This includes ones that were inside
                    // the replaced node's siblings.
                    Run(chain, serviceLocator, modifiedQuery, dataSource, dataSourceItem, dataLoader, allFields, handler, errorHandler);
                }, errorHandler);
            }
            else
            {
                chain.Run(serviceLocator, query, dataSource, dataSourceItem, dataLoader, allFields, handler, errorHandler);
            }
        }

        #endregion

        void GetValue(IServiceLocator serviceLocator, BaseTableNode query, BaseDataSource dataSource, BaseDataSourceItem dataSourceItem, List<Field> allFields, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            InMemoryDataLoader loader = new InMemoryDataLoader(10000, 0);
            List<TableSchemaColumn> columns = new List<TableSchemaColumn>();
            // The subquery's result is read through one declared numeric column, and GetScalar
            // reads it once the query succeeds.
            columns.Add(new TableSchemaColumn("Scalar", null, DashboardDataType.Number));
            loader.Prepare(columns, null, null);

            queryLoader.RunDataQuery(serviceLocator, dataSource, dataSourceItem, query, loader, allFields, () =>
            {
                object scalarValue = loader.GetScalar();
                handler(scalarValue);
            }, errorHandler);
        }
    }
}
