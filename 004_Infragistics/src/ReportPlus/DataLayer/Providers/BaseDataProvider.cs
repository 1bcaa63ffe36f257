using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer.Providers
{
    /// <summary>
    /// Base for tabular data providers; by default it runs no query-side filtering, sorting,
    /// distinct or aggregation, and it reports totals as supported.
    /// </summary>
    public
    abstract class BaseDataProvider : ITableDataProvider
    {
        private readonly String providerKey;

        /// <summary>
        /// The request manager is shared by ExecuteReq and CancelReq, so a key returned by
        /// ExecuteReq is what identifies that request for cancellation.
        /// </summary>
        SimpleRequestManager _reqManager;

        public abstract IMetadataProvider GetMetadataProvider();

        public abstract TaskHandle LoadData(IDataLayerContext context, ProviderDataRequest request, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// ProviderKey stays null when this constructor is used, unless a subclass overrides it.
        /// </summary>
        public BaseDataProvider()
        {
            _reqManager = new SimpleRequestManager();
        }

        public BaseDataProvider(String providerKey)
        {
            _reqManager = new SimpleRequestManager();
            this.providerKey = providerKey;
        }

        protected String ExecuteReq(Request req)
        {
            return _reqManager.ExecuteAndManage(req);
        }

        protected void CancelReq(String key)
        {
            _reqManager.CancelRequest(key);
        }

        public virtual String ProviderKey
        {
            get { return this.providerKey; }
        }

        public virtual String GetProviderId()
        {
            return this.ProviderKey;
        }

        public virtual void GetCacheKeyForDataSourceAuthentication(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource ds, BaseDataSourceItem dsItem, DataLayerStringSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Anonymous access is passed as a "requires authentication" flag, so the inverse of
            // SupportAnonymousAuthentication is sent.
            ProvidersHelper.GetCacheKeyForDataSourceAuthentication(context, requestContext, ds, SupportAnonymousAuthentication(context, ds) == false, handler, errorHandler);
        }

        /// <summary>
        /// Overrides the spec to provide specific settings for the provided datasource.</summary>
        /// <param name="context">The data layer context used to exec asynch blocks.</param>
        /// <param name="requestContext">The current request context.</param>
        /// <param name="spec">The original tabular data spec.</param>
        /// <param name="handler">A success block that will be invoked once the function is completed with a spec that overrides the default settings. If the spec does not override any settings it will be the same spec parameter copy.</param>
        /// <param name="errorHandler">An error block that will be called if something went wrong. The input parameter is an object of type ReportPlusError</param>
        /// <returns>A task handle that can be used to cancel this asynchronous operation.</returns>
        public virtual TaskHandle LoadDefaultsInDataSpec(IDataLayerContext context, RequestContext requestContext, TabularDataSpec spec, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // The success handler runs synchronously, before this method returns its handle.
            handler(spec);
            // The returned handle has no cancel callback, so cancelling it has no effect on the
            // work.
            return new TaskHandle();
        }

        protected virtual bool SupportAnonymousAuthentication(IDataLayerContext context, BaseDataSource ds)
        {
            return false;
        }

        /// <summary>
        /// Clears the cache for all datasources. This method is executed when the data layer cache is cleared (see DataLayer.ClearCache).
        /// </summary>
        public virtual void ClearCache()
        {

        }

        public virtual void ClearDataSourceCache(BaseDataSource ds)
        {
        }

        public virtual Boolean IsColumnSelectionSupported(BaseDataSource ds, BaseDataSourceItem dsItem)
        {
            return false;
        }

        public virtual Boolean IsFilterSupported(BaseDataSource ds, BaseDataSourceItem dsItem, Field field, Filter filter)
        {
            return false;
        }

        public virtual Boolean IsSortingSupported(BaseDataSource ds, BaseDataSourceItem dsItem)
        {
            return false;
        }

        public virtual Boolean IsDistinctSupported(BaseDataSource ds, BaseDataSourceItem dsItem, Field field)
        {
            return false;
        }

        public virtual Boolean IsDistinctWithAdditionalFieldsSupported(BaseDataSource ds, BaseDataSourceItem dsItem)
        {
            return false;
        }

        public virtual Boolean IsAggregationSupported(BaseDataSource ds, BaseDataSourceItem dsItem, SummarizationSpec summarization)
        {
            return false;
        }

        public virtual Boolean AreTotalsSupported(BaseDataSource ds, TabularDataSpec dataSpec, List<Field> selectedFields, DataLayerErrorBlock errorHandler)
        {
            return true;
        }

        public virtual TaskHandle PreLoadData(IDataLayerContext context, ProviderDataRequest request, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Preloading does nothing by default and reports success at once.
            handler();
            return new TaskHandle();
        }

        /// <summary>
        /// Asynchronously loads distinct values of the source from a particular column
        /// </summary>
        /// <param name="context">The data layer context.</param>
        /// <param name="request">The data provider request.</param>
        /// <param name="handler">A success block to be executed when the operation is successful.</param>
        /// <param name="errorHandler">An error block to be executed when the operation failed.</param>
        /// <returns>A task handle object</returns>
        public virtual TaskHandle LoadDistinctValues(IDataLayerContext context, ProviderFieldDataRequest request, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Providers that report distinct values as supported must override this; the base
            // reports an error synchronously.
            errorHandler(new ReportPlusError("Internal error: unexpected call to load distinct values"));
            return new TaskHandle();
        }

        /// <summary>
        /// Verifies if the connection can be established.
        /// </summary>
        /// <param name="context">The data layer context.</param>
        /// <param name="request">The data provider request.</param>
        /// <param name="handler">A success block to be executed when the operation is successful.</param>
        /// <param name="errorHandler">An error block to be executed when the operation failed.</param>
        /// <returns>A task handle object</returns>
        public virtual TaskHandle VerifyConnection(IDataLayerContext context, ProviderVerifyConnectionRequest request, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            errorHandler(new ReportPlusError("Internal error: unexpected call to verify connection"));
            return new TaskHandle();
        }

        /// <summary>
        /// Verifies if a datasource can be used to load the specified datasource item.
        /// </summary>
        /// <param name="context">The data layer context.</param>
        /// <param name="request">The data provider request.</param>
        /// <param name="handler">A success block to be executed when the operation is successful.</param>
        /// <param name="errorHandler">An error block to be executed when the operation failed.</param>
        /// <returns>A task handle object</returns>
        public virtual TaskHandle VerifyDataSource(IDataLayerContext context, ProviderVerifyDataSourceRequest request, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            errorHandler(new ReportPlusError("Internal error: unexpected call to verify datasource"));
            return new TaskHandle();
        }

        /// <summary>
        /// Asynchronously retrieves the schema for the underline data
        /// </summary>
        /// <param name="context">The data layer context.</param>
        /// <param name="request">The data provider request.</param>
        /// <param name="handler">The schema success block to be executed if the schema is apropriatly loaded</param>
        /// <param name="errorHandler">An error block to be executed when the operation failed.</param>
        /// <returns>A task handle object.</returns>
        public virtual TaskHandle GetSchema(IDataLayerContext context, ProviderSchemaRequest request, DataLayerSchemaSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {

            // The schema request runs through the provider's own LoadData, using a request context
            // built from the schema request's data sources and execution info.
            var reqCtx = new RequestContext();
            reqCtx.DataSources = request.DataSources;
            reqCtx.CopyFromContext(request.RequestContext);
            reqCtx.ExecutionInfo = request.RequestContext.ExecutionInfo;

            var ds = DashboardModelUtils.GetDataSource(request.DataSourceItem, reqCtx);

            // The null arguments mean the request carries no data spec or selection, so only the
            // raw source is read.
            var dataRequest = new ProviderDataRequest(reqCtx, null, ds, request.DataSourceItem, request.CacheSettings, null, null);
            // Keeping the row limit small makes schema detection cheap; subclasses return 0 to
            // read every row.
            dataRequest.MaxRows = GetRequiredRowsForSchema();

            var dataLoader = new SchemaDataLoader();
            // The schema is read from the loader only after LoadData reports success, once the
            // loader has been filled.
            return this.LoadData(context, dataRequest, dataLoader, delegate ()
            {
                handler(dataLoader.Schema);
            }, errorHandler);
        }

        /// <summary>
        /// Gets the required numbers of rows to be loaded when extracting the schema. If 0 is returned there is no limit.  
        /// </summary>
        /// <returns>The numbers of rows to load when extracting the schema. 0 means no limit.</returns>
        protected virtual int GetRequiredRowsForSchema()
        {
            // One row is enough to infer column types by default.
            return 1;
        }
    }
}
