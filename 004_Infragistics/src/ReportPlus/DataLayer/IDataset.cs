/*
 * Dataset contract with three read paths: a tabular table capped by maxRows, the distinct values
 * of one field, or copying the rows into an IDataLoader. Iterator gives row-by-row access, and
 * CacheKey can be read and written.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer {
    public interface IDataset {
        string CacheKey { get; set; }
        bool IsMemoryDataset();
        DatasetMetadata GetMetadata();
        void GetTabularData(IDataLayerContext context, IDataLayerRequestContext requestContext, int maxRows, DataLayerInMemoryTableSuccessBlock handler, DataLayerErrorBlock errorHandler);
        /// <summary>
        /// maxRows here is int?, while GetTabularData takes a plain int.
        /// </summary>
        void GetFieldDistinctValues(IDataLayerContext context, IDataLayerRequestContext requestContext, string fieldName, DashboardDataType fieldType, List<string> additionalSelectedFields,
            bool keepOriginalOrdering, int? maxRows, DataLayerInMemoryTableSuccessBlock handler, DataLayerErrorBlock errorHandler);
        /// <summary>
        /// The caller supplies the loader, and completion arrives through the success block rather
        /// than a return value.
        /// </summary>
        void CopyToLoader(IDataLayerContext context, IDataLayerRequestContext requestContext, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);
        IDatasetIterator Iterator(DataLayerErrorBlock errorHandler);
    }
}
