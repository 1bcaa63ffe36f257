using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Newtonsoft.Json;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// This is the interface that the provider should implement if it supports data aggregation.
    /// </summary>
    public interface ITableAggregationDataProvider : ITableDataProvider
    {
        /// <summary>
        /// This function must return true or false depending on if the given data source and the aggregation is supported. 
        /// </summary>
        /// <returns>true or false depending on if the aggregation is supported</returns>
        bool IsAggregationSupported(BaseDataSource ds, BaseDataSourceItem dsItem, SummarizationSpec summarization);

        /// <summary>
        /// This function must return an aggregation dataset.
        /// </summary>
        /// <param name="context">Data Layer context instance.</param>
        /// <param name="request">Request message containing information on the request.</param>
        /// <param name="sortedCalculatedFields">The fields from calculations in a sorted way</param>
        /// <param name="errorHandler">Error handler.</param>
        /// <returns></returns>
        Api.TaskHandle GetAggregationDataset(IDataLayerContext context, ProviderDataRequest request, List<Field> sortedCalculatedFields, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
