using Infragistics.ReportPlus.DashboardModel;

namespace Reveal.Sdk.Data.Excel
{
    /// <summary>
    /// A factory which creates <see cref="RVExcelDataSource"/> objects from a <see cref="BaseDataSource"/>.
    /// </summary>
    public class RVExcelDataSourceFactory : IRVDataSourceFactory
    {
        /// <inheritdoc/>
        public RVDashboardDataSource DataSourceFromModel(BaseDataSource modelDataSource)
        {
            // The stored source is wrapped; only base fields are read.
            return new RVExcelDataSource(modelDataSource);
        }

        /// <inheritdoc/>
        public RVDataSourceItem DataSourceItemFromModel(BaseDataSourceItem modelDataSourceItem, BaseDataSource dataSource, IRVResourceItem resourceItem)
        {
            // The stored data source is not used; the item creates its own Excel source.
            return new RVExcelDataSourceItem(resourceItem, modelDataSourceItem);
        }
    }
}
