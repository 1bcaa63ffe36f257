/*
 * Provides an IDbDatasetStorage for storages whose data stays in the source instead of being
 * loaded locally. The constructor keeps the context, data source, item and metadata in protected
 * fields for subclasses, which must supply RunColumnsQuery and GetQueryGenerator. The loading
 * steps report an error through the given errorHandler, and most other members return null, false
 * or true, or do nothing. Callers therefore get a storage that answers only column queries and
 * query generation.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Api.Dataset;
using Infragistics.ReportPlus.DataLayer.Engine.Db;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// Base class for dataset storages that use some form of aggregation to avoid loading all of the dataset into
    /// memory at the same time.
    /// <br/>
    /// This class is just a base that provides a skeleton of a dataset storage that only allows a few operations. For
    /// example as the name implies the class will not do any aggregation by itself - if you're looking for that try
    /// <see cref="BaseAggregationDbDatasetStorage"/> instead.
    /// </summary>
    public abstract class NoNonsenseAggregationDbDatasetStorage : IDbDatasetStorage
    {
        /// <summary>
        /// Shared with subclasses; BaseAggregationDbDatasetStorage, for example, passes these to
        /// its SQL client and reads the table name from the metadata.
        /// </summary>
        protected readonly IDataLayerContext _dataLayerContext;
        protected readonly BaseDataSource _dataSource;
        protected readonly BaseDataSourceItem _dataSourceItem;
        protected readonly DatasetMetadata _datasetMetadata;

        public NoNonsenseAggregationDbDatasetStorage(IDataLayerContext dataLayerContext, BaseDataSource dataSource,
            BaseDataSourceItem dataSourceItem, DatasetMetadata datasetMetadata)
        {
            _dataLayerContext = dataLayerContext;
            _dataSource = dataSource;
            _dataSourceItem = dataSourceItem;
            _datasetMetadata = datasetMetadata;
        }

        public string Path => null;

        public void AttachDataset(IDbDataset dataset, string alias)
        {
            // Not used.
        }

        /// <summary>
        /// Reports the error through the callback rather than throwing, so a caller that starts the
        /// load sequence gets its failure at this first step.
        /// </summary>
        public void BeginLoading(DataLayerErrorBlock errorHandler)
        {
            errorHandler(new ReportPlusError("Data loading not supported"));
        }

        public void CloseConnection()
        {
        }

        public IDataRow CreateRow()
        {
            return null;
        }

        /// <summary>
        /// Reports the error and also returns false, so callers that check only the return value
        /// still see the failure.
        /// </summary>
        public bool EndLoading(DataLayerErrorBlock errorHandler)
        {
            errorHandler(new ReportPlusError("Data loading not supported"));
            return false;
        }

        /// <summary>
        /// Returns the metadata given to the constructor, unchanged.
        /// </summary>
        public DatasetMetadata GetMetadata()
        {
            return _datasetMetadata;
        }

        public DatasetStats GetStats(List<TableSchemaColumn> schema)
        {
            return null;
        }

        public void Merge(IDbDatasetStorage storage)
        {
        }

        /// <summary>
        /// Accepts every row without storing it.
        /// </summary>
        public bool RowFinished(IDataRow row, DataLayerErrorBlock errorHandler)
        {
            return true;
        }

        public bool SupportsSecondaryLoaders()
        {
            return false;
        }

        public void RunCqlLoaderQuery(IDataLayerRequestContext requestContext, string query, List<DatasetField> fields,
            IDataLoader loader, IDataRow row, CPList datasetsAlias, Dictionary<string, object> datasetsByAlias,
            DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            errorHandler(new ReportPlusError("Not implemented"));
        }

        public void RunLoaderQuery(IDataLayerRequestContext requestContext, string sql, List<DatasetField> fields,
            IDataLoader loader,
            IDataRow row, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            errorHandler(new ReportPlusError("Not implemented"));
        }

        public void RunLoaderQuery(IDataLayerRequestContext requestContext, string sql, CPDictionary parameters,
            List<DatasetField> fields,
            IDataLoader loader, IDataRow row, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            errorHandler(new ReportPlusError("Not implemented"));
        }

        public void KeepData()
        {
        }

        /// <summary>
        /// After the error is reported the caller gets null, so the result must be checked before
        /// iterating.
        /// </summary>
        public IDatasetIterator Iterator(DataLayerErrorBlock errorHandler)
        {
            errorHandler(new ReportPlusError("Iterator not implemented"));
            return null;
        }

        /// <summary>
        /// Left to subclasses, together with GetQueryGenerator; these are the query paths this base
        /// does not refuse.
        /// </summary>
        public abstract void RunColumnsQuery(IDataLayerRequestContext requestContext, string sql, List<DatasetField> fields,
            int maxRowsToRead, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler);

        public abstract IQueryGenerator GetQueryGenerator();
    }
}
