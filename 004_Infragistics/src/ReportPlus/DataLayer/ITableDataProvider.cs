/*
 * Provider contract for tabular sources. It covers reading the schema, preloading and loading rows
 * into a caller-supplied IDataLoader, loading distinct values, and filling defaults into a data
 * spec. It also has capability checks for filters, sorting, column selection, distinct values and
 * totals. The loading calls return a TaskHandle and report through blocks, while the checks return
 * a bool directly.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Interface that provides access to the additional services provided by this data layer.
    /// </summary>
    public interface ITableDataProvider : IDataProvider
    {
        Api.TaskHandle GetSchema(IDataLayerContext context, ProviderSchemaRequest request, DataLayerSchemaSuccessBlock handler, DataLayerErrorBlock errorHandler);
        /// <summary>
        /// PreLoadData has the same signature as LoadData, including the loader argument.
        /// </summary>
        Api.TaskHandle PreLoadData(IDataLayerContext context, ProviderDataRequest request,  IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);        
        Api.TaskHandle LoadData(IDataLayerContext context, ProviderDataRequest request, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);
        /// <summary>
        /// The capability checks take the data source and item, so one provider can answer
        /// differently for each source.
        /// </summary>
        bool IsFilterSupported(BaseDataSource ds, BaseDataSourceItem dsItem, Field field, Filter filter);
        bool IsSortingSupported(BaseDataSource ds, BaseDataSourceItem dsItem);
        bool IsColumnSelectionSupported(BaseDataSource ds, BaseDataSourceItem dsItem);
        bool IsDistinctSupported(BaseDataSource ds, BaseDataSourceItem dsItem, Field field);
        bool IsDistinctWithAdditionalFieldsSupported(BaseDataSource ds, BaseDataSourceItem dsItem);
        /// <summary>
        /// Unlike the other checks, this one takes the data spec and selected fields plus an error
        /// block, even though it returns a bool.
        /// </summary>
        bool AreTotalsSupported(BaseDataSource ds, TabularDataSpec dataSpec, List<Field> selectedFields, DataLayerErrorBlock errorHandler);
        Api.TaskHandle LoadDistinctValues(IDataLayerContext context, ProviderFieldDataRequest request,  IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);        
        /// <summary>
        /// Takes a RequestContext instead of a provider request, and its handler receives a plain
        /// object.
        /// </summary>
        Api.TaskHandle LoadDefaultsInDataSpec(IDataLayerContext context, RequestContext requestContext, TabularDataSpec spec, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
