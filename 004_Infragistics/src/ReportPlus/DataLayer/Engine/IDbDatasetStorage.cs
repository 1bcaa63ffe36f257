namespace Infragistics.ReportPlus.DataLayer.Engine
{
    using Infragistics;
    using Infragistics.ReportPlus.DataLayer;
    using Infragistics.ReportPlus.DataLayer.Api;
    using Infragistics.ReportPlus.DataLayer.Engine.Db;
    using Providers;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// 
    /// </summary>
    public interface IDbDatasetStorage
    {
        /// <summary>
        /// File system path of the database that backs this storage.
        /// </summary>
        String Path { get; }

        /// <summary>
        /// Creates an empty row. It is filled during loading and then passed to RowFinished.
        /// </summary>
        IDataRow CreateRow();

        /// <summary>
        /// Metadata that describes the stored dataset.
        /// </summary>
        DatasetMetadata GetMetadata();

        /// <summary>
        /// Runs the SQL and reads at most maxRowsToRead rows into the given fields. The result goes
        /// to the handler as an object, and failures go to the error handler.
        /// </summary>
        void RunColumnsQuery(IDataLayerRequestContext requestContext, String sql, List<DatasetField> fields, Int32 maxRowsToRead,
            DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Runs a query through the loader using the reusable row. The alias list and the
        /// alias-to-dataset map are passed through so that attached datasets can be referenced by
        /// alias in the query.
        /// </summary>
        void RunCqlLoaderQuery(IDataLayerRequestContext requestContext, String query, List<DatasetField> fields, IDataLoader loader, IDataRow row,
            CPList datasetsAlias, Dictionary<String, Object> datasetsByAlias,
            DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Runs the loader query.
        /// </summary>
        /// <param name="requestContext">Request context</param>
        /// <param name="sql">The SQL.</param>
        /// <param name="fields">The fields.</param>
        /// <param name="loader">The loader.</param>
        /// <param name="row">The row.</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        /// <returns></returns>
        void RunLoaderQuery(IDataLayerRequestContext requestContext, String sql, List<DatasetField> fields, IDataLoader loader, IDataRow row, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Runs the loader query.
        /// </summary>
        /// <param name="requestContext">Request context</param>
        /// <param name="sql">The sql.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="fields">The fields.</param>
        /// <param name="loader">The loader.</param>
        /// <param name="row">The row.</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        void RunLoaderQuery(IDataLayerRequestContext requestContext, String sql, CPDictionary parameters, List<DatasetField> fields, IDataLoader loader, IDataRow row, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the query generator.
        /// </summary>
        /// <returns></returns>
        IQueryGenerator GetQueryGenerator();

        /// <summary>
        /// Determines whether [supports secondary loaders].
        /// </summary>
        /// <returns></returns>
        Boolean SupportsSecondaryLoaders();

        /// <summary>
        /// Closes the connection.
        /// </summary>
        void CloseConnection();

        /// <summary>
        /// Keeps the data.
        /// </summary>
        void KeepData();

        /// <summary>
        /// Begins loading data into the storage.
        /// </summary>
        /// <param name="errorHandler">The error handler.</param>
        void BeginLoading(DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Rows the finished.
        /// </summary>
        Boolean RowFinished(IDataRow row, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Te storage needs to finish all operations related to loading the data before the DS item is marked as ready.
        /// For example, move the data from one database to another
        /// </summary>
        /// <param name="errorHandler">The error handler.</param>
        Boolean EndLoading(DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Merges the specified storage.
        /// </summary>
        /// <param name="storage">The storage.</param>
        void Merge(IDbDatasetStorage storage);

        /// <summary>
        /// Attaches the dataset.
        /// </summary>
        /// <param name="dataset">The dataset.</param>
        /// <param name="alias">The alias.</param>
        void AttachDataset(IDbDataset dataset, String alias);

        /// <summary>
        /// Computes statistics for the dataset based on the given column schema.
        /// </summary>
        DatasetStats GetStats(List<TableSchemaColumn> schema);

        /// <summary>
        /// Iterators the specified error handler.
        /// </summary>
        /// <param name="errorHandler">The error handler.</param>
        /// <returns></returns>
        IDatasetIterator Iterator(DataLayerErrorBlock errorHandler);
    }
}
