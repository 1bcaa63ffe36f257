namespace Infragistics.ReportPlus.DataLayer.Engine
{
    using Infragistics;
    using Infragistics.ReportPlus.DataLayer;
    using Infragistics.ReportPlus.DataLayer.Api;
    using Infragistics.ReportPlus.DataLayer.Engine.Db;
    using System;

    /// <summary>
    /// Data storage that accepts Query POCOs to run instead of SQL strings
    /// </summary>
    /// <seealso cref="Infragistics.ReportPlus.DataLayer.Engine.IDbDatasetStorage" />
    public interface IDbDatasetQueryStorage : IDbDatasetStorage
    {
        /// <summary>
        /// Runs the columns query.
        /// </summary>
        /// <param name="requestContext">Request context</param>
        /// <param name="query">The query.</param>
        /// <param name="maxRowsToRead">The maximum rows to read.</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        void RunColumnsQuery(IDataLayerRequestContext requestContext, IQuery query, Int32 maxRowsToRead,
            DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
