using System;
using System.Linq;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Providers.Composite;

namespace Infragistics.ReportPlus.DataLayer.Engine.Transformations
{
    /// <summary>
    /// Defines an object-based transformation that evaluates an IDataset instance over specific criteria
    /// defined at construction time, and returns a list of suggested fields to be joined into the target
    /// dataset, or null in case the transformation decides it is not needed.
    /// 
    /// Long running transformations that happen when the DataLayer is asked for target fields it is not
    /// responsible of, and need to be combined with other fetched datasets, should always be modeled around
    /// a transformation. Implementing this interface
    /// </summary>
    public interface IDatasetTransformation
    {
        /// <summary>
        /// Returns the transformation name. Only used for diagnostics.
        /// </summary>
        String TransformationName { get; }

        /// <summary>
        /// Given a dataset, processes it in a way that returns a modified version of the dataset, resulting in
        /// rows added, removed, or changed in some way in order to fullfill the need this transformation is in charge of addressing.
        /// Implementators of this class might want to consider the result handler can be called synchronously or asynchronously,
        /// and multiple times or just once. The implementation should be prepared to respond to all those scenarios.
        /// Cancellation may also happen, specially with asynchronous cases. Implementations should be carefully using the context
        /// requested resources and always respecting the data layer’s indications regarding when the task service should stop because
        /// a cancel request came in from the data layer.
        /// </summary>
        /// <param name="context">the transformation execution context with access to the task service and the data layer backend.</param>
        /// <param name="request">the request that the data layer, or whoever decided a transformation was needed, got and decided a transformation was needed to handle.</param>
        /// <param name="dataset">the dataset to be transformed.</param>
        /// <param name="handler">the success callback, that will receive the complete result TransformDataset object containing the original fields and rows, plus any newly added fields and their values.</param>
        /// <param name="errorHandler">the error callback.</param>
        /// <returns>An opaque handle that identifies this task in case responses are asynchronous and cancelation is desired.</returns>
        TaskHandle Transform(IDataLayerContext context, TabularDataServiceRequest request, TransformDataset dataset, DataLayerTransformDatasetSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
