using Infragistics.ReportPlus.DataLayer.Engine.Util;
using System;
using Infragistics.ReportPlus.DashboardModel;
using System.Collections.Generic;

namespace Reveal.Sdk.Data.Rest
{
    /// <summary>
    /// Represents a <see cref="RVDataSourceItem"/> for named queries using <see cref="RVRESTDataSource"/>.
    /// </summary>
    public class RVRESTDataSourceItem : RVDataSourceItem, IRVResourceItem
    {
        /// <summary>
        /// Initializes instance of RVRESTDataSourceItem.
        /// </summary>
        /// <param name="dataSource">Associated <see cref="RVRESTDataSource"/> object.</param>
        public RVRESTDataSourceItem(RVRESTDataSource dataSource) : base(dataSource)
        {
            this.Url = dataSource.Url;
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        public RVRESTDataSourceItem(RVDashboardDataSource dataSource, BaseDataSourceItem modelDataSourceItem) : base(dataSource, modelDataSourceItem)
        {
            // Parameters are copied out as a dictionary so edits here do not write straight into
            // the model item.
            this.Parameters = modelDataSourceItem.Parameters.GetValuesDictionary();

            var urlObj = modelDataSourceItem.Properties.GetObjectValue(EngineConstants.UrlPropertyName);
            // Only a string value overwrites the URL; a missing or non-string value leaves the one
            // already on the data source.
            if (urlObj != null && urlObj is string)
            {
                this.Url = (string)urlObj;
            }
        }

        /// <summary>
        /// Represents the request parameters list.
        /// </summary>
        public Dictionary<string, object> Parameters { get; set; }

        /// <summary>
        /// Represents url of REST service.
        /// <para>
        /// Note: This property is deprecated and will be removed. Please use the Url on the DataSource instead.
        /// </para>
        /// </summary>
        [Obsolete("This property is deprecated an will soon be removed. Please set the Url directly on the data source instead.")]
        public string Url
        {
            get 
            {
                // The item keeps no URL of its own: reading and writing go through the data
                // source, so this cast needs an RVRESTDataSource and items sharing a source share
                // one URL.
                return ((RVRESTDataSource)this.DataSource).Url;
            }
            set 
            { 
                ((RVRESTDataSource)this.DataSource).Url = value; 
            }
        }

        /// <inheritdoc/>
        public override BaseDataSourceItem CreateModelDataSourceItem()
        {
            var result = base.CreateModelDataSourceItem();
            if (this.Parameters != null)
            {
                // A null Parameters leaves the model's parameters as the base created them.
                result.Parameters.CopyValues(this.Parameters);
            }
            result.Properties.SetObjectValue(EngineConstants.UrlPropertyName, this.Url);
            // Marks the item as pointing at an external asset.
            result.HasAsset = true;

            return result;
        }
    }
}
