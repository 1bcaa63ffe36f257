using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DataLayer.Providers
{
    /// <summary>
    /// Implementations return the converted TabularDataServiceRequest through the success callback,
    /// not as a return value, because conversion may need further lookups first. The returned
    /// TaskHandle identifies that pending work, and the error callback is used when the request
    /// cannot be converted.
    /// </summary>
    public interface IXmlaToTabularDataSpecConverter
    { 
        /// <summary>
        /// Asks the provider to convert the data in the request into a tabular dataset request,
        /// but returns through the callback if the conversion can be successful or not,
        /// because in cases like CDP DSP it might need to download definitions and do other lookups.
        /// </summary>
        /// <param name="context">the data layer context containing the service manager, service routing and a cache for request/results caching</param>
        /// <param name="request">the raw request received. If the provider is responsible for it (in the case of DataLayer -> spark case this will always be true) it can be converted to a tabular request</param>
        /// <param name="dateFieldName">the field name for the request date SLC</param>
        /// <param name="handler">callback with a TabularDataServiceRequest</param>
        /// <param name="errorHandler">a callback in case the implementation can't carry on the request</param>
        Api.TaskHandle GetTabularDataSpecForRequest(IDataLayerContext context, WidgetDataRequest request, string dateFieldName, Infragistics.ReportPlus.DataLayer.DataLayerObjectSuccessBlock handler, Infragistics.ReportPlus.DataLayer.DataLayerErrorBlock errorHandler);
                
        
    }
}
