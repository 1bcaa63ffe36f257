/*
 * Sets defaults for providers that read files: no authentication cache key, no column selection,
 * filtering or distinct pushdown, and a connection check that always succeeds. Each callback runs
 * synchronously before the method returns, so the returned TaskHandle has nothing to cancel.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using System.ComponentModel.Design;

namespace Infragistics.ReportPlus.DataLayer.Providers
{
    public abstract class BaseFileDataProvider : BaseDataProvider, IFileDataProvider
    {
        public abstract List<String> GetSupportedContentTypes();

        public BaseFileDataProvider()
        {

        }

        /// <summary>
        /// Passes a null key to the handler rather than one built by ProvidersHelper as in the base
        /// class.
        /// </summary>
        public override void GetCacheKeyForDataSourceAuthentication(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource ds, BaseDataSourceItem dsItem, DataLayerStringSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            handler(null);
        }

        public override Boolean IsColumnSelectionSupported(BaseDataSource ds, BaseDataSourceItem dsItem)
        {
            return false;
        }

        public override Boolean IsFilterSupported(BaseDataSource ds, BaseDataSourceItem dsItem, Field field, Filter filter)
        {
            return false;
        }

        public override Boolean IsDistinctSupported(BaseDataSource ds, BaseDataSourceItem dsItem, Field field)
        {
            return false;
        }

        public override Boolean IsDistinctWithAdditionalFieldsSupported(BaseDataSource ds, BaseDataSourceItem dsItem)
        {
            return false;
        }

        /// <summary>
        /// Distinct values cannot be loaded here. The error is reported at once, and the loader is
        /// left untouched.
        /// </summary>
        public override TaskHandle LoadDistinctValues(IDataLayerContext context, ProviderFieldDataRequest request, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {

            errorHandler(new ReportPlusError("LoadDistinctValues not supported"));
            return new TaskHandle();
        }

        override public TaskHandle VerifyConnection(IDataLayerContext context, ProviderVerifyConnectionRequest request, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            handler();
            return new TaskHandle();
        }
    }
}
