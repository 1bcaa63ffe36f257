using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// The security layer a data layer context starts with: authentication information kept in
    /// memory by data source id (none until set), and the user id of the request's user context.
    /// The backend replaces it with one that reads the credentials manager.
    /// </summary>
    public class InMemorySecurityLayerService : ISecurityLayerService
    {
        private readonly Dictionary<string, AuthenticationInfo> authenticationInfos = new Dictionary<string, AuthenticationInfo>();

        public void SetAuthenticationInfo(string dataSourceId, AuthenticationInfo info)
        {
            lock (authenticationInfos)
            {
                authenticationInfos[dataSourceId] = info;
            }
        }

        public void GetAuthenticationInfo(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource dataSource, DataLayerAuthenticationInfoSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            AuthenticationInfo info = null;
            lock (authenticationInfos)
            {
                if (dataSource != null && dataSource.Id != null)
                    authenticationInfos.TryGetValue(dataSource.Id, out info);
            }
            handler(info);
        }

        public string GetUserId(IDataLayerContext context, IDataLayerRequestContext requestContext)
        {
            return requestContext == null || requestContext.UserContext == null ? null : requestContext.UserContext.UserId;
        }
    }
}
