using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using System.Linq;
using System.Resources;

namespace Reveal.Sdk.Data
{
	/// <summary>
	/// A Reveal SDK data source item that contains the data source and data source options for configuring the data source item.
	/// This class is considered 'abtract' and will not be used on its own. A specfic data source item class that inherits from RVDataSourceItem
	/// should be created instead.
	/// </summary>
	public abstract class RVDataSourceItem : IDataSourceItem
	{
		/// <summary>
		/// An overrideable constructor.
		/// </summary>
		/// <param name="dataSource">The data source type for this item.</param>
		public RVDataSourceItem(RVDashboardDataSource dataSource)
		{
			this.DataSource = dataSource;
			// Items whose source cannot process on the server default to true; otherwise they
			// inherit the source's default.
			if (this is IProcessDataOnServerDataSourceItem)
			{
				((IProcessDataOnServerDataSourceItem)this).ProcessDataOnServer =
					!(dataSource is IProcessDataOnServerDataSource) || ((IProcessDataOnServerDataSource)dataSource).ProcessDataOnServerDefaultValue;
			}
		}

		/// <summary>
		/// An override that creates a named data source item from a data source type and a Platform data source item.
		/// </summary>
		/// <param name="dataSource">The data source.</param>
		/// <param name="modelDataSourceItem">The Platform data source item.</param>
		public RVDataSourceItem(RVDashboardDataSource dataSource, BaseDataSourceItem modelDataSourceItem) : this(dataSource)
		{
			this.Title = modelDataSourceItem.Title;
			this.Subtitle = modelDataSourceItem.Subtitle;
			this.Description = modelDataSourceItem.Description;
			this.Id = modelDataSourceItem.Id;
			this.DefaultRefreshRate = modelDataSourceItem.DefaultExpiration;
			// Overrides the constructor default: a model item without the aggregation key reads as
			// false, not as the source default.
			if (this is IProcessDataOnServerDataSourceItem)
			{
				((IProcessDataOnServerDataSourceItem)this).ProcessDataOnServer =
					modelDataSourceItem.Properties.ContainsKey(ProviderKeys.ServerAggregationMode) &&
					modelDataSourceItem.Properties.GetBoolValue(ProviderKeys.ServerAggregationMode);
			}
		}

		/// <summary>
		/// A data source item 'title' (title is displayed to the user when selecting a data source in the dashboard and designer).
		/// Use a user-friendly title for each of your collections, such as "User Info".
		/// </summary>
		public string Title { get; set; }
		/// <summary>
		/// The data source item subtitle
		/// </summary>
		public string Subtitle { get; set; }
		/// <summary>
		/// The data source item unique identifier
		/// </summary>
		public string Id { get; set; }
		/// <summary>
		/// The data source item description
		/// </summary>
		public string Description { get; set; }
		/// <summary>
		/// The derived data source to which this data source item belongs
		/// </summary>
		public RVDashboardDataSource DataSource { get; protected set; }
		/// <summary>
		/// The data refresh rate, in number of seconds, used in the dashboard designer. Set to null if you do not want to set a value.
		/// The interval at which Reveal attempts to update visualizations. This value is used by PagedDataSource and LivePanels.
		/// Use this property on visualization items to set the data refresh rate at the visualization level. 
		/// Use the Reveal.sdk.RevealView.DefaultRefreshRate property to set the data refresh rate for the entire dashboard layer.
		/// </summary>
		public int? DefaultRefreshRate { get; set; }

		/// <summary>
		/// Creates a Platform data source item that reflects the options a user has set in this Reveal data source item instance.
		/// </summary>
		public virtual BaseDataSourceItem CreateModelDataSourceItem()
		{
			var dsi = new DataSourceItem();
			// A null Id gets a new UUID on every call, so repeated conversions of the same item
			// yield different ids.
			dsi.Id = this.Id == null ? NativeDataLayerUtility.NewUuid() : this.Id;
			dsi.Title = this.Title;
			dsi.Subtitle = this.Subtitle;
			dsi.Description = this.Description;
			dsi.DataSourceId = this.DataSource != null ? this.DataSource.Id : null;
			// A source with a null Id falls back to the id CreateModelDataSource derives from its
			// properties.
			if (dsi.DataSourceId == null && this.DataSource != null)
			{
				BaseDataSource bDs = this.DataSource.CreateModelDataSource();
				dsi.DataSourceId = bDs.Id;
			}
			dsi.DefaultExpiration = this.DefaultRefreshRate;
			if (this is IProcessDataOnServerDataSourceItem)
			{
				var itemAgg = (IProcessDataOnServerDataSourceItem)this;
				dsi.Properties.SetBoolValue(ProviderKeys.ServerAggregationMode, itemAgg.ProcessDataOnServer);
			}
			return dsi;
		}

        public IDataSource IDataSource
        {
            get { return this.DataSource; }
        }
    }
}
