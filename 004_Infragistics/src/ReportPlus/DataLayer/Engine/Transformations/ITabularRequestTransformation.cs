using System;
using System.Linq;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Providers.Composite;

namespace Infragistics.ReportPlus.DataLayer.Engine.Transformations
{
    /// <summary>
    /// Defines an object-based transformation that evaluates a TabularDataServiceRequest instance over specific criteria
    /// defined at construction time, and returns a list of suggested fields to be joined into the target
    /// request, or null in case the transformation decides it is not needed.
    /// 
    /// Examples of implementing transformations would be:
    /// 
    /// ProvisionalTabularDataServiceRequester. This implementation decides wether to acquire a provider’s ITabularDataServiceRequester based on the
    /// information in the request, or the asking module’s request for a provider was the result of a service routing decision
    /// that can’t be undone. When a transaction is cancelled it sends a transformation to cancel tasks it might have spawned.
    /// It can use the ProviderManager and provider IDs to decide frequently whether a transformation ends up producing fields for the end result
    /// or not.
    /// 
    /// JoiningTabularDataServiceRequester. This implementation works on behalf of an entity that can initiate a TabularDataServiceRequest but detects
    /// that fields that are known to be present in the backend system are missing. It produces the right request to join the missing fields to the request.
    /// When the module receiving the request is processing many dataset fields at a time, spreading all those fields across more than one provider-connected
    /// modules is possible. A JoiningTabularDataServiceRequester wrapper, if correctly placed, could detect the need to join the fields and produce the request
    /// for the foreign module in order for its result to be passed on back to the requester of the original request. Since there would be abuse involved by
    /// setting up these wrappers any time, it makes sense for the request.
    /// 
    /// </summary>
    public interface ITabularRequestTransformation
    {
        /// <summary>
        /// Returns the transformation name. Only used for diagnostics.
        /// </summary>
        String TransformationName { get; } 

        /// <summary>
        /// Given a request, processes it in a way that returns a modified request, or null if no modification is appropriate.
        /// Implementators of this class might want to consider the result handler can be called synchronously or asynchronously,
        /// and multiple times or just once. The implementation should be prepared to respond to all those scenarios.
        /// Cancellation may also happen, specially with asynchronous cases. Implementations should be carefully using the context
        /// requested resources and always respecting the data layer’s indications regarding when the task service should stop because
        /// a cancel request came in from the data layer.
        /// </summary>
        /// <param name="context">the transformation execution context with access to the task service and the data layer backend.</param>
        /// <param name="request">the request to be transformed.</param>
        /// <param name="handler"></param>
        /// <param name="errorHandler"></param>
        /// <returns>null if no modification is needed, or a new instance of the request argument that reflects the difference, or null in case the request can't even begin to be processed at this time.</returns>
        TaskHandle Transform(IDataLayerContext context, TabularDataServiceRequest request, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
