/*
 * Credentials resolver that passes a data source to the data-layer helper to obtain authentication
 * info, using the two context objects captured at construction.
 */
using Infragistics.Reveal.Core;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Providers;

namespace Infragistics.Reveal.E2Adapter {
    public class DefaultCredentialsResolver : ICredentialsResolver {
        private readonly IDataLayerContext dataLayerContext;
        private readonly IDataLayerRequestContext dataLayerRequestContext;

        public DefaultCredentialsResolver(IDataLayerContext dataLayerContext, IDataLayerRequestContext dataLayerRequestContext) {
            this.dataLayerContext = dataLayerContext;
            this.dataLayerRequestContext = dataLayerRequestContext;
        }

        /// <summary>
        /// Passes false as the fourth argument. It wraps handler so that handler receives the
        /// resolved info, and the wrapper then returns a new empty TaskHandle to the helper.
        /// errorHandler is passed through unchanged, and the returned handle is whatever the helper
        /// gives back.
        /// </summary>
        public TaskHandle ResolveCredentials(BaseDataSource dataSource, DataLayerAuthenticationInfoSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            return ProvidersHelper.RunWithAuthenticationInfo(dataLayerContext,
                                                             dataLayerRequestContext,
                                                             dataSource,
                                                             false,
                                                             (info) => {
                                                                 handler(info);
                                                                 return new TaskHandle();
                                                             }, errorHandler);
        }
    }
}
