using Infragistics.ReportPlus.DashboardModel;

namespace Reveal.Sdk.Data.Csv
{
    /// <summary>
    /// A factory which creates <see cref="RVCsvDataSource"/> objects from a <see cref="BaseDataSource"/>.
    /// </summary>
    public class RVCsvDataSourceFactory : IRVDataSourceFactory
    {
        /// <inheritdoc/>
        public RVDashboardDataSource DataSourceFromModel(BaseDataSource modelDataSource)
        {
            // Only base fields are read from the stored source.
            return new RVCsvDataSource(modelDataSource);
        }

        /// <inheritdoc/>
        public RVDataSourceItem DataSourceItemFromModel(BaseDataSourceItem modelDataSourceItem, BaseDataSource dataSource, IRVResourceItem resourceItem)
        {
            // The stored data source is ignored; the item creates its own CSV source.
            return new RVCsvDataSourceItem(resourceItem, modelDataSourceItem);
        }
    }
}
