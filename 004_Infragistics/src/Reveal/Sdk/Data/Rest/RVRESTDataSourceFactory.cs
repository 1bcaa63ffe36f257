/*
 * Turns stored REST model data sources and items back into SDK objects; each data source's
 * constructor reads the URL, method, content type, body, headers and authentication flags from the
 * model's properties.
 */
using Infragistics.ReportPlus.DashboardModel;

namespace Reveal.Sdk.Data.Rest
{
    /// <summary>
    /// A factory which creates <see cref="RVRESTDataSource"/> objects from a <see cref="BaseDataSource"/>.
    /// </summary>
    public class RVRESTDataSourceFactory : IRVDataSourceFactory
    {
        /// <inheritdoc/>
        public RVDashboardDataSource DataSourceFromModel(BaseDataSource modelDataSource) 
        {
            return new RVRESTDataSource(modelDataSource);
        }

        /// <inheritdoc/>
        public RVDataSourceItem DataSourceItemFromModel(BaseDataSourceItem modelDataSourceItem, BaseDataSource modelDataSource, IRVResourceItem resourceItem) 
        {
            // Each item gets its own new data source built from the model; the item's Url property
            // reads and writes this object's Url, so a string URL in the item's properties
            // replaces the one from the model.
            var dataSource = new RVRESTDataSource(modelDataSource);
            return new RVRESTDataSourceItem(dataSource, modelDataSourceItem);
        }
    }
}
