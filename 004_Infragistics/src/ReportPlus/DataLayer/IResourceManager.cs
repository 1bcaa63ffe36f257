/*
 * Loads the resource for a data source and item, reporting through a resource success block or an
 * error block.
 */
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer {
    public interface IResourceManager {
        void LoadResource(IDataLayerContext context, BaseDataSource ds, BaseDataSourceItem dsItem, DataLayerResourceSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
