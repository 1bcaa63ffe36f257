using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Providers;
using System;
using System.Linq;

namespace Reveal.Sdk.Data
{
	/// <summary>
	/// A data source item that represents data you upload to Reveal from a local source such as CSV, XLSX, etc.
	/// </summary>
	public class RVLocalFileDataSourceItem : RVDataSourceItem, IRVResourceItem
	{
		/// <summary>
		/// Creates a new local file data source item initialized with default settings.
		/// </summary>
		public RVLocalFileDataSourceItem() :
			base(new RVLocalFileDataSource())
		{
		}

		/// <summary>
		/// Creates a new instance of local file data source item from previous option settings stored in a Platform data source item.
		/// </summary>
		/// <param name="modelDataSourceItem">The Platform data source item.</param>
		public RVLocalFileDataSourceItem(BaseDataSourceItem modelDataSourceItem) : base(new RVLocalFileDataSource(), modelDataSourceItem)
		{
			// Data source properties of the model are not read here; the item always gets a fresh
			// RVLocalFileDataSource.
			this.Uri = (string)modelDataSourceItem.Properties.GetObjectValue("URI");
		}

		/// <summary>
		/// The URI to the uploaded file.
		/// </summary>
		public string Uri { get; set; }

		/// <summary>
		/// Creates a new Platform data source item from the current object instance and all of the configured options.
		/// </summary>
		/// <returns>The new Platform data source item instance.</returns>
		public override BaseDataSourceItem CreateModelDataSourceItem()
		{
			BaseDataSourceItem modelDsItem = base.CreateModelDataSourceItem();
			// Overrides the DataSourceId set by the base, so every local file item points at the
			// single shared local data source.
			modelDsItem.DataSourceId = ProviderKeys.LocalDataKey;
			modelDsItem.HasAsset = true;
			modelDsItem.Properties.SetObjectValue("URI", Uri);
			return modelDsItem;
		}
	}

	/// <summary>
	/// A data source type that represents data you upload to Reveal from a local source such as CSV, XLSX, etc.
	/// </summary>
	public class RVLocalFileDataSource : RVDashboardDataSource
	{
		/// <summary>
		/// Creates a new empty instance of the local file data source type.
		/// </summary>
		public RVLocalFileDataSource() { }
		/// <summary>
		/// Creates a new instance of the local file data source type from a Platform data source containing configuration information.
		/// </summary>
		/// <param name="modelDataSource">The Platform data source instance.</param>
		public RVLocalFileDataSource(BaseDataSource modelDataSource) : base(modelDataSource) { }

		/// <inheritdoc/>
		protected override string ProviderKey => "LOCALFILE";

		/// <inheritdoc/>
		protected override BaseDataSource ToModelDataSource()
		{
			BaseDataSource dsrc = base.ToModelDataSource();
			// All local file sources share one fixed id, so any stored or generated Id is
			// replaced.
			dsrc.Id = ProviderKeys.LocalDataKey;
			return dsrc;
		}
	}

	/// <summary>
	/// A Reveal SDK local file data source factory.
	/// </summary>
	public class RVLocalFileDataSourceFactory : IRVDataSourceFactory
	{
		/// <inheritdoc/>
		public RVDashboardDataSource DataSourceFromModel(BaseDataSource modelDataSource)
		{
			return new RVLocalFileDataSource(modelDataSource);
		}

		/// <inheritdoc/>
		public RVDataSourceItem DataSourceItemFromModel(BaseDataSourceItem modelDataSourceItem, BaseDataSource dataSource, IRVResourceItem resourceItem)
		{
			// The resource item and data source arguments are ignored; local files carry
			// everything in the item.
			return new RVLocalFileDataSourceItem(modelDataSourceItem);
		}
	}
}
