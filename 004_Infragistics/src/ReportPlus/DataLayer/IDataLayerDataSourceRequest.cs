/*
 * A JSON-serializable data source request that exposes its base request context and its target
 * data source.
 */
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer {
    public interface IDataLayerDataSourceRequest: IJSONSerializable{
        BaseRequestContext GetBaseRequestContext();
        BaseDataSource GetResourceOrMainDataSource();
    }
}
