/*
 * Resolves authentication info for a data source asynchronously, passing it to the success
 * callback or reporting an error.
 */
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.Reveal.Core
{
  public interface ICredentialsResolver
  {
    TaskHandle ResolveCredentials(BaseDataSource dataSource, DataLayerAuthenticationInfoSuccessBlock handler, DataLayerErrorBlock errorHandler);
  }
}
