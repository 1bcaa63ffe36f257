/*
 * Computes a REST URL string from a data source, its item and the user context.
 */
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer {
    public interface IRestUrlResolver {
        string ResolveRestUrl(IDataLayerContext context, IDataLayerUserContext userContext, BaseDataSource ds, BaseDataSourceItem dsItem);
    }
}
