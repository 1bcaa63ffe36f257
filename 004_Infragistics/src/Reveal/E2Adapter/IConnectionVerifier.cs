/*
 * Verifies the connection to a data source with the given authentication info. It returns a
 * TaskHandle and reports through success and error callbacks.
 */
using Infragistics.Reveal.Core;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.Reveal.E2Adapter
{
  public interface IConnectionVerifier
  {
    TaskHandle VerifyConnection(
      IServiceLocator serviceLocator,
      BaseDataSource ds,
      AuthenticationInfo authenticationInfo,
      DataLayerSuccessBlock handler,
      DataLayerErrorBlock errorHandler);
  }
}
