/*
 * Runs dataset queries directly against a SQL data source instead of loading rows into local
 * storage. RunColumnsQuery sends the given SQL through the injected ISqlClient and passes the
 * collected result to the success callback. GetQueryGenerator builds a DefaultSqlQueryGenerator
 * from the same two factories this class receives, so query building and query execution share one
 * set of collaborators. The context, data source, item and metadata are kept by the base class.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Db;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DataLayer.Providers;
using Infragistics.ReportPlus.DataLayer.Providers.Sql;
using Field = Infragistics.ReportPlus.DashboardModel.Field;
namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// Base storage class for storages that do query-time aggregation (as opposed to for example a storage that just
    /// holds basic query results in memory that can later be aggregated as the user needs).
    /// </summary>
    public class BaseAggregationDbDatasetStorage : NoNonsenseAggregationDbDatasetStorage
    {
        /// <summary>
        /// Runs the SQL passed to RunColumnsQuery; the two factories below are handed on to each
        /// new query generator.
        /// </summary>
        private readonly Providers.Sql.ISqlClient _sqlClient;
        private readonly IQueryBuilderFactory _queryBuilderFactory;
        private readonly IQueryVisitorFactory _queryVisitorFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseAggregationDbDatasetStorage" /> class.
        /// </summary>
        public BaseAggregationDbDatasetStorage(IDataLayerContext context, BaseDataSource dataSource,
            BaseDataSourceItem dataSourceItem, DatasetMetadata datasetMetadata, ISqlClient sqlClient,
            IQueryBuilderFactory queryBuilderFactory, IQueryVisitorFactory queryVisitorFactory)
            : base(context, dataSource, dataSourceItem, datasetMetadata)
        {
            _sqlClient = sqlClient;
            _queryBuilderFactory = queryBuilderFactory;
            _queryVisitorFactory = queryVisitorFactory;
        }


        /// <inheritdoc />
        public override void RunColumnsQuery(IDataLayerRequestContext requestContext, string sql,
            List<DatasetField> fields, int maxRowsToRead, DataLayerObjectSuccessBlock handler,
            DataLayerErrorBlock errorHandler)
        {
            // The adapter collects what the client loads into it, and its QueryResult is read only
            // inside the completion callback passed below, not right after the call.
            LoaderToQueryResultAdapter loader = new LoaderToQueryResultAdapter(
                EngineUtility.DatasetStorageParams(_dataLayerContext, requestContext));
            // The SQL client takes dashboard Field objects, so the dataset field list is converted
            // first.
            List<Field> dashboardFields = EngineUtility.ToFieldList(fields);
            _sqlClient.RunDataQuery(_dataLayerContext, requestContext, _dataSource, _dataSourceItem, sql,
                dashboardFields, loader, () => { handler(loader.QueryResult); }, errorHandler);
        }

        /// <inheritdoc />
        public override IQueryGenerator GetQueryGenerator()
        {
            // A new generator is built on each call, aimed at the table name from the metadata.
            return new DefaultSqlQueryGenerator(_datasetMetadata.TableName, _datasetMetadata, _queryBuilderFactory,
                _queryVisitorFactory);
        }
    }
}
