using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Providers;

namespace Infragistics.ReportPlus.DataLayer {
    /// <summary>
    /// Service on-prem. Abstraction for managing security on connection on-prem
    /// </summary>
    public interface IOnPremService {
        /// <summary>
        /// Sends an authenticated request to the On-Premise agent to execute a query
        /// requested on the Dashboard Server
        /// </summary>
        Api.TaskHandle SendRequest(IDataLayerContext context, string method, IDataLayerDataSourceRequest request, ObjectBlock successHandler, DataLayerErrorBlock errorHandler);
        /// <summary>
        /// Checks that the user may use the data source's agent before requests are sent to it.
        /// </summary>
        Api.TaskHandle VerifyUserAccessToAgent(BaseDataSource ds,
            IDataLayerUserContext userContext,     
            ExecutionBlock successHandler,
            DataLayerErrorBlock errorHandler);
    }
}
