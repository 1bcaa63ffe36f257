/*
 * Turns stored web resource models back into SDK objects; each data source's constructor reads the
 * URL and the anonymous-authentication flag from the model's properties.
 */
using Infragistics.ReportPlus.DashboardModel;

namespace Reveal.Sdk.Data.Rest
{
    /// <summary>
    /// A factory which creates <see cref="RVWebResourceDataSource"/> objects from a <see cref="BaseDataSource"/>.
    /// </summary>
    public class RVWebResourceDataSourceFactory : IRVDataSourceFactory
    {
        /// <inheritdoc/>
        public RVDashboardDataSource DataSourceFromModel(BaseDataSource modelDataSource) 
        {
            return new RVWebResourceDataSource(modelDataSource);
        }

        /// <inheritdoc/>
        public RVDataSourceItem DataSourceItemFromModel(BaseDataSourceItem modelDataSourceItem, BaseDataSource dataSource, IRVResourceItem resourceItem) 
        {
            // This variable holds an RVWebResourceDataSource built from the model, not a model.
            // Unlike the REST item, this item keeps its own Url, which is read only from the
            // item's properties and does not touch this data source's Url.
            var modelDataSource = new RVWebResourceDataSource(dataSource);
            return new RVWebResourceDataSourceItem(modelDataSource, modelDataSourceItem);
        }
    }
}
