using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using System.Collections.Generic;

namespace Reveal.Sdk.Data
{
	/// <summary>
	/// A data source type that represents data you add to Reveal dynamically within an app at runtime
	/// </summary>
	public class RVInMemoryDataSource : RVDashboardDataSource
	{
		public RVInMemoryDataSource() { }
		public RVInMemoryDataSource(BaseDataSource modelDataSource) : base(modelDataSource) { }
		protected override string ProviderKey => "InMemory";
		protected override BaseDataSource ToModelDataSource()
		{
			var dsrc = base.ToModelDataSource();
			// All in-memory sources share one fixed id regardless of the generated Id.
			dsrc.Id = ProviderKeys.InMemoryDataSourceKey;
			return dsrc;
		}
	}

	/// <summary>
	/// A data source item that represents data you add to Reveal dynamically within an app at runtime.
	/// </summary>
	public class RVInMemoryDataSourceItem : RVDataSourceItem
	{
		/// <summary>
		/// Creates a new in-memory data source item and based off of the specified identifier.
		/// </summary>
		/// <param name="datasetId">The identifier.</param>
		public RVInMemoryDataSourceItem(string datasetId) :
			base(new RVInMemoryDataSource())
		{
			this.DatasetId = datasetId;
			// The item Id equals the dataset id, so two items on the same dataset share an Id.
			this.Id = datasetId;
		}

		/// <summary>
		/// Re-creates an in-memory data source item from a Platform data source item definition.
		/// </summary>
		/// <param name="modelDataSourceItem">The Platform data source item definition.</param>
		public RVInMemoryDataSourceItem(BaseDataSourceItem modelDataSourceItem) : base(new RVInMemoryDataSource(), modelDataSourceItem)
		{
			// Id is replaced by DatasetId after the base copied the model Id; a missing DatasetId
			// makes both null, and CreateModelDataSourceItem then assigns a fresh UUID.
			string id = (string)modelDataSourceItem.Properties.GetObjectValue("DatasetId");
			this.DatasetId = id;
			this.Id = id;
			this.Parameters = modelDataSourceItem.Parameters.GetValuesDictionary();
		}

		/// <summary>
		/// The in-memory dataset identifier
		/// </summary>
		public string DatasetId { get; set; }
		/// <summary>
		/// The parameters of the current data source item.
		/// </summary>
		public Dictionary<string, object> Parameters { get; set; }

		/// <summary>
		/// Creates a Platform data source item with all of the parameters configured in this data source item.
		/// </summary>
		/// <returns>The Platform data source item.</returns>
		public override BaseDataSourceItem CreateModelDataSourceItem()
		{
			BaseDataSourceItem modelDsItem = base.CreateModelDataSourceItem();
			// Always points at the shared in-memory source id, overriding the base value.
			modelDsItem.DataSourceId = ProviderKeys.InMemoryDataSourceKey;
			modelDsItem.HasTabularData = true;
			modelDsItem.Properties.SetObjectValue("DatasetId", this.DatasetId);
			// Null Parameters leaves the model parameters empty.
			if (this.Parameters != null)
			{
				modelDsItem.Parameters.CopyValues(Parameters);
			}
			return modelDsItem;
		}
	}

	/// <summary>
	/// A data source factory that can create instances of an in-memory data source type and the corresponding data source item from a Platform model data source (data source and data source item).
	/// </summary>
	public class RVInMemoryDataSourceFactory : IRVDataSourceFactory
	{
		/// <inheritdoc/>
		public RVDashboardDataSource DataSourceFromModel(BaseDataSource modelDataSource)
		{
			return new RVInMemoryDataSource(modelDataSource);
		}

		/// <inheritdoc/>
		public RVDataSourceItem DataSourceItemFromModel(BaseDataSourceItem modelDataSourceItem, BaseDataSource dataSource, IRVResourceItem resourceItem)
		{
			// The data source and resource item arguments are not used.
			return new RVInMemoryDataSourceItem(modelDataSourceItem);
		}
	}
}
