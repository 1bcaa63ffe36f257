using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;

namespace Reveal.Sdk.Data
{
	/// <summary>
	/// A Reveal SDK ds item that is resource-based (e.g., LOCALFILE)
	/// It's a base ds item which has a parent ds item - resource-based ds item
	/// </summary>
	public abstract class RVResourceBasedDataSourceItem : RVDataSourceItem
	{
		/// <summary>
		/// A constructor that creates a new, empty data source item as a child of another data source item instance and injects the resource item (parent ds).
		/// </summary>
		/// <param name="dataSource">The new data source item's data source.</param>
		/// <param name="resourceItem">The parent data source item.</param>
		public RVResourceBasedDataSourceItem(RVDashboardDataSource dataSource, IRVResourceItem resourceItem) : base(dataSource)
		{
			this.ResourceItem = resourceItem;
		}
		/// <summary>
		/// A constructor that creates a new data source item instance as a child of another data Sorurce item instance and injects the resource item (parent ds) from a Platform data source item.
		/// </summary>
		/// <param name="dataSource">The new data source item's data source.</param>
		/// <param name="resourceItem">The parent data source item.</param>
		/// <param name="modelDataSourceItem">The Platform data source item.</param>
		public RVResourceBasedDataSourceItem(RVDashboardDataSource dataSource, IRVResourceItem resourceItem, BaseDataSourceItem modelDataSourceItem) : base(dataSource, modelDataSourceItem)
		{
			this.ResourceItem = resourceItem;
		}

		/// <summary>
		/// The resource item for resource-based item like LOCALFILE
		/// </summary>
		public IRVResourceItem ResourceItem { get; set; }

		/// <summary>
		/// An override that creates the data source item instance with all options configured by the user.
		/// </summary>
		/// <returns>The new instance of the data source item.</returns>
		public override BaseDataSourceItem CreateModelDataSourceItem()
		{
			BaseDataSourceItem modelDsItem = base.CreateModelDataSourceItem();
			// The resource item must be an RVDataSourceItem; other IRVResourceItem implementations
			// throw InvalidCastException. A null ResourceItem throws too.
			modelDsItem.ResourceItem = ((RVDataSourceItem)this.ResourceItem).CreateModelDataSourceItem();
			return modelDsItem;
		}
	}
}
