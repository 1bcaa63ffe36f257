using System.Threading;
using System.Threading.Tasks;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// Async wrapper for the IDataLayerService
    /// </summary>
    public class NativeDataLayerService
    {
        /// <summary>
        /// Every public method wraps one callback-style call on this service in a
        /// TaskCompletionSource, so the returned task completes only when the service invokes the
        /// success or error block.
        /// </summary>
        private readonly IDataLayerService service;

        public NativeDataLayerService(IDataLayerService srv)
        {
            this.service = srv;
        }


        /// <summary>
        /// Executes asynchronously PreLoadWidgetData method from IDataLayerService
        /// </summary>
        /// <returns>The task with true if succeded or otherwise ReportPlusExecption if failed</returns>
        /// <param name="context">Context.</param>
        /// <param name="request">Request.</param>
        public virtual Task<bool> PreLoadWidgetData(IDataLayerContext context, WidgetDataRequest request, CancellationToken cancellationToken = default)
        {
            // The success and error blocks each complete the source once; if the service invoked
            // both, or either one twice, the second Set call would throw
            // InvalidOperationException.
            var tcs = new TaskCompletionSource<bool>();
            // The returned handle is kept only so a cancellation token can cancel the underlying
            // request.
            var taskHandle = service.PreLoadWidgetData(context, request, new DataLayerSuccessBlock(() => { tcs.SetResult(true); }), new DataLayerErrorBlock((error) => { tcs.SetException(NativeDataLayerUtility.ExceptionFromError(error)); }));

            return TaskWithCancellationToken(taskHandle, tcs, cancellationToken);
        }

        /// <summary>
        /// Executes asynchronously GetWidgetData method from IDataLayerService
        /// </summary>
        /// <returns>The task with the IDataResult if succeded or otherwise ReportPlusExecption if failed</returns>
        /// <param name="context">Context.</param>
        /// <param name="request">Request.</param>
        public virtual Task<IDataTableResult> GetWidgetData(IDataLayerContext context, WidgetDataRequest request, CancellationToken cancellationToken = default)
        {
            var tcs = new TaskCompletionSource<IDataTableResult>();
            var taskHandle = service.GetWidgetData(context, request, new DataLayerWidgetSuccessBlock((result) => { tcs.SetResult(result); }), new DataLayerErrorBlock((error) => { tcs.SetException(NativeDataLayerUtility.ExceptionFromError(error)); }));

            return TaskWithCancellationToken(taskHandle, tcs, cancellationToken);
        }

        /// <summary>
        /// Executes asynchronously GetRoot method from IDataLayerService
        /// </summary>
        /// <returns>The task with the MetadataItem if succeded or otherwise ReportPlusExecption if failed</returns>
        /// <param name="dataLayerContext">Context.</param>
        /// <param name="request">Request.</param>
        public virtual Task<MetadataItem> GetRoot(IDataLayerContext dataLayerContext, MetadataProviderRootRequest request, CancellationToken cancellationToken = default)
        {
            // Unlike the sibling methods, errors here are wrapped directly in ReportPlusException
            // rather than going through NativeDataLayerUtility.ExceptionFromError.
            TaskCompletionSource<MetadataItem> tcs = new TaskCompletionSource<MetadataItem>();
            TaskHandle taskHandle = service.GetRoot(dataLayerContext, request, new DataLayerItemMetadataSuccessBlock((result) => {
                tcs.SetResult(result);
                }), new DataLayerErrorBlock((error)=>{
                        tcs.SetException(new ReportPlusException(error));
                }));
             
            return TaskWithCancellationToken(taskHandle, tcs, cancellationToken);
        }

        /// <summary>
        /// Executes asynchronously GetQuickFilterData method from IDataLayerService
        /// </summary>
        /// <returns>The task with the ValuesResult if succeded or otherwise ReportPlusExecption if failed</returns>
        /// <param name="context">Context.</param>
        /// <param name="request">Request.</param>
        public Task<ValuesResult> GetQuickFilterData(IDataLayerContext context, QuickFilterDataRequest request, CancellationToken cancellationToken = default)
        {
            var tcs = new TaskCompletionSource<ValuesResult>();
            var taskHandle = service.GetQuickFilterData(context, request, new DataLayerQuickFilterSuccessBlock((data) => { tcs.SetResult(data); }), new DataLayerErrorBlock((error) => { tcs.SetException(NativeDataLayerUtility.ExceptionFromError(error)); }));

            return TaskWithCancellationToken(taskHandle, tcs, cancellationToken);
        }

        /// <summary>
        /// Executes asynchronously GetGlobalFilterData method from IDataLayerService
        /// </summary>
        /// <returns>The task with the GlobalFilterValuesResult if succeded or otherwise ReportPlusExecption if failed</returns>
        /// <param name="context">Context.</param>
        /// <param name="request">Request.</param>
        public Task<GlobalFilterValuesResult> GetGlobalFilterData(IDataLayerContext context, GlobalFilterDataRequest request, CancellationToken cancellationToken = default)
        {
            var tcs = new TaskCompletionSource<GlobalFilterValuesResult>();
            var taskHandle = service.GetGlobalFilterData(context, request, new DataLayerGlobalFilterSuccessBlock((data) => { tcs.SetResult(data); }), new DataLayerErrorBlock((error) => { tcs.SetException(NativeDataLayerUtility.ExceptionFromError(error)); }));

            return TaskWithCancellationToken(taskHandle, tcs, cancellationToken);
        }

        /// <summary>
        /// Executes asynchronously GetDataStats method from IDataLayerService
        /// </summary>
        /// <returns>The task with DatasetStats if succeded or otherwise ReportPlusExecption if failed</returns>
        /// <param name="context">Context.</param>
        /// <param name="request">Request.</param>
        public Task<DatasetStats> GetDataStats(IDataLayerContext context, DataStatsRequest request, CancellationToken cancellationToken = default)
        {
            var tcs = new TaskCompletionSource<DatasetStats>();
            var taskHandle = service.GetDataStats(context, request, new DataLayerStatsSuccessBlock((stats) => { tcs.SetResult(stats); }), new DataLayerErrorBlock((error) => { tcs.SetException(NativeDataLayerUtility.ExceptionFromError(error)); }));

            return TaskWithCancellationToken(taskHandle, tcs, cancellationToken);
        }


        /// <summary>
        /// Executes asynchronously LoadResource method from IDataLayerService
        /// </summary>
        /// <returns>The task with LoadResourceResult if succeded or otherwise ReportPlusExecption if failed</returns>
        /// <param name="context">Context.</param>
        /// <param name="request">Request.</param>
        public Task<LoadResourceResult> LoadResource(IDataLayerContext context, WidgetResourceRequest request, CancellationToken cancellationToken = default)
        {
            var tcs = new TaskCompletionSource<LoadResourceResult>();

            var taskHandle = service.LoadResource(context, request, new DataLayerResourceSuccessBlock((resourceInfo, streamableResource) => {
                tcs.SetResult(new LoadResourceResult(resourceInfo, streamableResource));
            }), new DataLayerErrorBlock((error) => { tcs.SetException(NativeDataLayerUtility.ExceptionFromError(error)); }));

            return TaskWithCancellationToken(taskHandle, tcs, cancellationToken);
        }

        /// <summary>
        /// Executes asynchronously GetCachedResourceDate method from IDataLayerService
        /// </summary>
        /// <returns>The task with object if succeded or otherwise ReportPlusExecption if failed</returns>
        /// <param name="context">Context.</param>
        /// <param name="request">Request.</param>
        public Task<object> GetCachedResourceDate(IDataLayerContext context, CachedResourceDateRequest request, CancellationToken cancellationToken = default)
        {
            // The token is accepted but never wired to anything here, so cancelling it has no
            // effect on this request.
            var tcs = new TaskCompletionSource<object>();

            service.GetCachedResourceDate(context, request, new DataLayerObjectSuccessBlock((date) => { tcs.SetResult(date); }), new DataLayerErrorBlock((error) => { tcs.SetException(NativeDataLayerUtility.ExceptionFromError(error)); }));

            return tcs.Task;
        }

        /// <summary>
        /// Executes asynchronously ClearCache method from IDataLayerService
        /// </summary>
        /// <param name="context">Context.</param>
        public Task ClearCache(IDataLayerContext context, CancellationToken cancellationToken = default)
        {
            // The result type is only a placeholder; the task completes with null and callers see
            // it as a plain Task.
            var tcs = new TaskCompletionSource<LoadResourceResult>();

            service.ClearCache(context, new DataLayerSuccessBlock(() => { tcs.SetResult(null); }), new DataLayerErrorBlock((error) => { tcs.SetException(NativeDataLayerUtility.ExceptionFromError(error)); }));

            // ClearCache returns no handle, so a fresh TaskHandle is passed and cancelling the
            // token does not reach the clear operation.
            return TaskWithCancellationToken(new TaskHandle(), tcs, cancellationToken);
        }

        /// <summary>
        /// Cancellation only forwards to the handle; the task itself is not moved to the Canceled
        /// state, so it completes only if the service then calls one of its blocks.
        /// </summary>
        private Task<T> TaskWithCancellationToken<T>(TaskHandle taskHandle, TaskCompletionSource<T> tcs, CancellationToken cancellationToken)
        {
            // Tokens that can never be cancelled (such as default) skip registration entirely.
            if (cancellationToken.CanBeCanceled)
            {
                // The registration is never disposed, so the callback stays attached to the token
                // until the token itself is disposed or cancelled.
                cancellationToken.Register(() => taskHandle.Cancel());
            }

            return tcs.Task;
        }
    }


    /// <summary>
    /// This is an structure for saving the results of loadResource call on the NativeDataLayerService
    /// </summary>
    public class LoadResourceResult
    {
        /// <summary>
        /// Gets the resource info.
        /// </summary>
        /// <value>The resource info.</value>
        public ResourceInfo ResourceInfo { get; private set; }
        /// <summary>
        /// Gets the streamable resource.
        /// </summary>
        /// <value>The streamable resource.</value>
        public NativeStreamableResource StreamableResource { get; private set; }

        public LoadResourceResult(ResourceInfo info, NativeStreamableResource streamableResource)
        {
            this.ResourceInfo = info;
            this.StreamableResource = streamableResource;
        }
    }
}
