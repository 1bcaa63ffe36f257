/*
 * Delivers authentication info for a data source through callbacks, and returns the user id for a
 * request directly.
 */
using System;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer {
    public interface ISecurityLayerService {
        void GetAuthenticationInfo(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource dataSource, DataLayerAuthenticationInfoSuccessBlock handler, DataLayerErrorBlock errorHandler);
        String GetUserId(IDataLayerContext context, IDataLayerRequestContext requestContext);
    }
}
