using Infragistics.ReportPlus.DashboardModel;
using System.Linq;

namespace Reveal.Sdk.Data.Json
{
    /// <summary>
    /// A factory which creates <see cref="RVJsonDataSource"/> objects from a <see cref="BaseDataSource"/>.
    /// </summary>
    public class RVJsonDataSourceFactory : IRVDataSourceFactory
    {
        /// <inheritdoc/>
        public RVDashboardDataSource DataSourceFromModel(BaseDataSource modelDataSource)
        {
            return new RVJsonDataSource(modelDataSource);
        }

        /// <inheritdoc/>
        public RVDataSourceItem DataSourceItemFromModel(BaseDataSourceItem modelDataSourceItem, BaseDataSource dataSource, IRVResourceItem resourceItem)
        {
            // Only the resource item and model item are used; the stored data source is ignored
            // and a new JSON source is created.
            return new RVJsonDataSourceItem(resourceItem, modelDataSourceItem);
        }
    }
}
