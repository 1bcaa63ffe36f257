using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer {
    /// <summary>
    /// Interface for handling data sources with custom query specification in Data Layer.
    /// The main purpose of this interface is to provide a simple technique to handle mapping between Dashboard Data Source
    /// and query statements.
    /// </summary>
    public interface ICustomQueryProvider {
        /// <summary>
        /// This function is called when a query for an Item inside of a Data Source wants to be generated.
        /// It returns task with a handle to operation status.
        /// </summary>
        /// <param name="context">Data Layer context instance.</param>
        /// <param name="ds">Data Source for which the query is being generated.</param>
        /// <param name="dsItem">Item inside of the data source for which the query is being generated.</param>
        /// <param name="dataSpec">Data specification.</param>
        /// <param name="handler">Success handler.</param>
        /// <param name="errorHandler">Error handler.</param>
        /// <returns></returns>
        Api.TaskHandle GetQuery(IDataLayerContext context, BaseDataSource ds, BaseDataSourceItem dsItem, DataSpec dataSpec, DataLayerQuerySuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
