using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DashboardModel;

namespace Reveal.Sdk.Data.Rest
{
    /// <summary>
    /// Represents a <see cref="RVDataSourceItem"/> for references to web based external files (anything from Apache HTTP folders to public AWS S3 buckets) in Document Display widgets or image widgets.
    /// </summary>
    public class RVWebResourceDataSourceItem : RVDataSourceItem, IRVResourceItem
    {
        /// <summary>
        /// Initializes instance of RVWebResourceDataSourceItem.
        /// </summary>
        /// <param name="dataSource">Associated <see cref="RVWebResourceDataSource"/> object.</param>
        public RVWebResourceDataSourceItem(RVWebResourceDataSource dataSource) : base(dataSource)
        {
            // Copies the source URL once; later changes to the source do not reach the item,
            // unlike the REST item.
            this.Url = dataSource.Url;
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        public RVWebResourceDataSourceItem(RVDashboardDataSource dataSource, BaseDataSourceItem modelDataSourceItem) : base(dataSource, modelDataSourceItem)
        {
            // The item URL comes from the item's own properties, not from the data source.
            this.Url = (string)modelDataSourceItem.Properties.GetObjectValue(EngineConstants.UrlPropertyName);
        }

        /// <inheritdoc/>
        public string Url { get; set; }

        /// <inheritdoc/>
        public override BaseDataSourceItem CreateModelDataSourceItem()
        {
            BaseDataSourceItem result = base.CreateModelDataSourceItem();
            // Marks the item as referring to an external file.
            result.HasAsset = true;
            result.Properties.SetObjectValue(EngineConstants.UrlPropertyName, this.Url);
            return result;
        }
    }
}
