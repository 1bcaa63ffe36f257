using Infragistics.ReportPlus.DashboardModel;

namespace Reveal.Sdk.Data.Excel
{
    /// <summary>
    /// A factory which creates <see cref="RVGoogleSheetDataSource"/> objects from a <see cref="BaseDataSource"/>.
    /// </summary>
    public class RVGoogleSheetDataSourceFactory : IRVDataSourceFactory
    {
        /// <inheritdoc/>
        public RVDashboardDataSource DataSourceFromModel(BaseDataSource modelDataSource)
        {
            return new RVGoogleSheetDataSource(modelDataSource);
        }

        /// <inheritdoc/>
        public RVDataSourceItem DataSourceItemFromModel(BaseDataSourceItem modelDataSourceItem, BaseDataSource dataSource, IRVResourceItem resourceItem)
        {
            // The stored data source is ignored, and this constructor keeps the base's Excel
            // source instance.
            return new RVGoogleSheetDataSourceItem(resourceItem, modelDataSourceItem);
        }
    }
}
