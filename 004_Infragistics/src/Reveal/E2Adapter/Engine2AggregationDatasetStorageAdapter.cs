/*
 * Answers summarization and filter queries by loading rows through the engine step chain rather
 * than SQL. GetQueryGenerator supplies query objects that only carry specs. RunColumnsQuery
 * unpacks them by type, turns the spec into a SummarizationNode, prepares a data loader with the
 * resulting schema columns, and runs the chain through the shared Engine2AdapterQueryRunner. After
 * loading succeeds, the loader's dataset is read as an in-memory table and given to the caller as
 * a query result.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.Reveal.Engine;
using Infragistics.Reveal.Core;

namespace Infragistics.Reveal.E2Adapter
{
    internal class Engine2AggregationDatasetStorageAdapter : NoNonsenseAggregationDbDatasetStorage, IDbDatasetQueryStorage, IDbDatasetStorage
    {
        Engine2AdapterQueryRunner queryRunner;

        /// <summary>
        /// The query runner given here is shared by every query this storage runs.
        /// </summary>
        public Engine2AggregationDatasetStorageAdapter(Engine2AdapterQueryRunner queryRunner, IDataLayerContext dataLayerContext, BaseDataSource dataSource, BaseDataSourceItem dataSourceItem) :
            base (dataLayerContext, dataSource, dataSourceItem, null) {
                this.queryRunner = queryRunner;
        }

        public override IQueryGenerator GetQueryGenerator()
        {
            return new Engine2AdapterQueryGenerator();
        }

        /// <summary>
        /// SQL text cannot run here, so only the error handler is invoked.
        /// </summary>
        public override void RunColumnsQuery(IDataLayerRequestContext requestContext, string sql, List<DatasetField> fields, int maxRowsToRead, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            errorHandler.Invoke(new ReportPlusError("This is not a sql-based provider"));
        }

        public void RunColumnsQuery(IDataLayerRequestContext requestContext, IQuery query, int maxRowsToRead, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // A new loader is created for each call. loaderHandler reads its dataset only after
            // the chain reports success, then wraps the table in an InMemoryQueryResult.
            IDataLoader loader = _dataLayerContext.Dataset.GetNewDataLoader(false, false, requestContext.UserContext);
            DataLayerSuccessBlock loaderHandler = () =>
            {
                loader.GetDataset().GetTabularData(_dataLayerContext, requestContext, maxRowsToRead, (InMemoryDataTable imTable) =>
                {
                    handler.Invoke(new Infragistics.ReportPlus.DataLayer.Engine.InMemoryQueryResult(imTable, null));
                }, errorHandler);
            };

            if (query is DummyQuery)
            {
                DummyQuery q = (DummyQuery)query;
                List<Field> allFields = q.DataSpec.Fields;
                List<Field> filters = q.Filters;
                SummarizationSpec summSpec = q.DataSpec.SummarizationSpec;

                RunColumnsQuery(queryRunner, _dataLayerContext, requestContext,
                    loader, _dataSource, _dataSourceItem, allFields, filters, summSpec,
                    maxRowsToRead, loaderHandler, errorHandler);
            }
            else if (query is DummyFiltersQuery)
            {
                DummyFiltersQuery q = (DummyFiltersQuery)query;
                Engine2ConnectorAdapter.LoadData(queryRunner, _dataLayerContext, requestContext, _dataSource, _dataSourceItem, q.SelectedFields, q.Filters, loader, null, null, loaderHandler, errorHandler);
            }
            else
            {
                // Only the two query types built by Engine2AdapterQueryGenerator are understood;
                // any other IQuery throws instead of reaching a handler.
                throw new Exception("Unexpected IQuery implementation");
            }
        }

        /// <summary>
        /// Turns a summarization spec into an engine query and runs it, calling the given success
        /// handler once the rows have been loaded.
        /// </summary>
        internal static void RunColumnsQuery(Engine2AdapterQueryRunner queryRunner, IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext,
            IDataLoader loader, BaseDataSource dataSource, BaseDataSourceItem dataSourceItem, List<Field> selectedFields, List<Field> filters, SummarizationSpec summSpec,
            int maxRowsToRead, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            List<TableSchemaColumn> tableSchemaColumns = new List<TableSchemaColumn>();
            WidgetRequestToQueryTransformer transformer = new WidgetRequestToQueryTransformer(dataLayerContext, requestContext, true);
            // A maxRowsToRead of 0 is passed as null, meaning no limit; 500 becomes a limit of
            // 500. The transformer also fills tableSchemaColumns for the loader.
            Infragistics.Reveal.Core.Query.SummarizationNode query = transformer.Transform(summSpec, selectedFields, filters, maxRowsToRead == 0 ? null : (int?)maxRowsToRead, tableSchemaColumns);

            // If Prepare returns null, this method stops without running the chain and without
            // calling either handler itself.
            if (loader.Prepare(tableSchemaColumns, dataLayerContext, errorHandler) == null)
            {
                return;
            }

            queryRunner.Run(dataLayerContext.ServiceLocatorFactory.Create(dataLayerContext, requestContext),
                dataSource, dataSourceItem, query, loader, selectedFields,
                () =>
                {
                    // The loaded row count is recorded only when the context is the concrete
                    // RequestContext type.
                    if (requestContext is RequestContext)
                    {
                        ((RequestContext)requestContext).ExecutionInfo.RowsLoaded = loader.GetRowCount();
                    }

                    handler.Invoke();
                },
                (e) =>
                {
                    // On failure the loader is finished unsuccessfully, ignoring any error from
                    // finishing, before the caller's error handler runs.
                    loader.Finished(false, (fe) => { });
                    errorHandler.Invoke(e);
                });
        }
    }
}
