/*
 * Entry points of the data layer. Each takes the IDataLayerContext, usually with a typed request,
 * and answers through a success block or an error block. Eight of the eleven return a TaskHandle
 * for the running operation. GetCachedResourceDate and ClearCache return nothing, and
 * GetProviderMetadata returns its result directly with no callbacks.
 */
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer {
    public interface IDataLayerService {
        /// <summary>
        /// Takes the same WidgetDataRequest as GetWidgetData, but its success block carries no
        /// data, only completion.
        /// </summary>
        TaskHandle PreLoadWidgetData(IDataLayerContext context, WidgetDataRequest request, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);
        TaskHandle GetWidgetData(IDataLayerContext context, WidgetDataRequest request, DataLayerWidgetSuccessBlock handler, DataLayerErrorBlock errorHandler);
        /// <summary>
        /// Also takes a WidgetDataRequest, but its handler receives a transform dataset instead of
        /// the widget result.
        /// </summary>
        TaskHandle GetWidgetDataset(IDataLayerContext context, WidgetDataRequest request, DataLayerTransformDatasetSuccessBlock handler, DataLayerErrorBlock errorHandler);
        TaskHandle GetQuickFilterData(IDataLayerContext context, QuickFilterDataRequest request, DataLayerQuickFilterSuccessBlock handler, DataLayerErrorBlock errorHandler);
        TaskHandle GetGlobalFilterData(IDataLayerContext context, GlobalFilterDataRequest request, DataLayerGlobalFilterSuccessBlock handler, DataLayerErrorBlock errorHandler);
        TaskHandle GetDataStats(IDataLayerContext context, DataStatsRequest request, DataLayerStatsSuccessBlock handler, DataLayerErrorBlock errorHandler);
        /// <summary>
        /// Returns void, so this call cannot be tracked or cancelled through a TaskHandle.
        /// </summary>
        void GetCachedResourceDate(IDataLayerContext context, CachedResourceDateRequest request, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler);
        TaskHandle LoadResource(IDataLayerContext context, WidgetResourceRequest request, DataLayerResourceSuccessBlock handler, DataLayerErrorBlock errorHandler);
        ProviderMetadata GetProviderMetadata(IDataLayerContext context, string providerId);
        /// <summary>
        /// Takes no request object, so nothing here narrows the clear to one request or source.
        /// </summary>
        void ClearCache(IDataLayerContext context, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);
        TaskHandle GetRoot(IDataLayerContext context, MetadataProviderRootRequest request, DataLayerItemMetadataSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
