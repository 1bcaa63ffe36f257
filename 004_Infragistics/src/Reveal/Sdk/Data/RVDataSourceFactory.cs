using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;

namespace Reveal.Sdk.Data
{
	/// <summary>
	/// A helper class to create categorical data source types from Platform data source type models.
	/// </summary>
	public class RVDataSourceFactory
	{
		/// <summary>
		/// Obtains the registered data source factory for the provided Platform data source.
		/// </summary>
		/// <param name="ds">The Platform data source to search.</param>
		/// <returns>The factory, if found.</returns>
		private static IRVDataSourceFactory Creator(BaseDataSource ds)
		{
			string providerKey = ds.Provider;
			// An unregistered provider key yields null instead of throwing. A null Provider throws
			// ArgumentNullException from the dictionary.
			if (!creators.ContainsKey(providerKey))
			{
				return null;
			}
			return creators[providerKey];
		}

		/// <summary>
		/// Registry of SDK factories for data sources, keyed by provider.
		/// </summary>
		public static readonly Dictionary<string, IRVDataSourceFactory> creators = new Dictionary<string, IRVDataSourceFactory>();

		/// <summary>
		/// Retrieves the corresponding data source type from the provided Platform data source.
		/// </summary>
		/// <param name="ds">The Platform data source model.</param>
		/// <returns>The Data source type with all configuration options set in the Platform data source instance.</returns>
		public static RVDashboardDataSource CreateSdkDataSource(BaseDataSource ds)
		{
			// Returns null for providers with no registered factory, so callers must handle null.
			IRVDataSourceFactory dMaker = Creator(ds);
			if (dMaker == null)
			{
				return null;
			}
			return dMaker.DataSourceFromModel(ds);
		}

		/// <summary>
		/// Retrieves the corresponding data source item type from the provided Platform data source, data source item, and, if applicable,
		/// a Platform resource data source.
		/// </summary>
		/// <param name="modelDsItem">The Platform data source item of the target data source item.</param>
		/// <param name="modelDataSource">The Platform data source of the target data source item.</param>
		/// <param name="modelResourceSource">The Platform data source of the parent (resource) data source item. If no parent exists, specify null.</param>
		/// <returns>The corresponding data source item type instance.</returns>
		public static RVDataSourceItem CreateSdkDataSourceItem(BaseDataSourceItem modelDsItem, BaseDataSource modelDataSource,
			BaseDataSource modelResourceSource)
		{
			IRVResourceItem resourceItem = null;
			if (modelDsItem.ResourceItem != null)
			{
				// The resource item is built first and only passed on if it implements
				// IRVResourceItem; otherwise it becomes null. Recursion stops because null is
				// passed as the resource source.
				resourceItem = CreateSdkDataSourceItem(modelDsItem.ResourceItem, modelResourceSource, null) as IRVResourceItem;
			}
			// The resource item is still built even when this lookup then returns null.
			IRVDataSourceFactory dMaker = Creator(modelDataSource);
			if (dMaker == null)
			{
				return null;
			}
			return dMaker.DataSourceItemFromModel(modelDsItem, modelDataSource, resourceItem);
		}
	}

	/// <summary>
	/// A data source factory that delegates the creation of data sources and data source items to the provided callbacks.
	/// </summary>
	public class DelegateRVDataSourceFactory : IRVDataSourceFactory
	{
		private readonly DataSourceFromModel delDS;
		private readonly DataSourceItemFromModel delDSI;

		/// <summary>
		/// Creates a factory from the callbacks that create the data source and the data source item.
		/// </summary>
		/// <param name="delDS">The callback that creates the data source.</param>
		/// <param name="delDSI">The callback that creates the data source item.</param>
		public DelegateRVDataSourceFactory(DataSourceFromModel delDS, DataSourceItemFromModel delDSI)
		{
			this.delDS = delDS;
			this.delDSI = delDSI;
		}

		/// <inheritdoc/>
		public RVDashboardDataSource DataSourceFromModel(BaseDataSource modelDataSource)
		{
			// The callbacks are not null-checked; a null delegate throws when invoked.
			return delDS(modelDataSource);
		}

		/// <inheritdoc/>
		public RVDataSourceItem DataSourceItemFromModel(BaseDataSourceItem modelDataSourceItem, BaseDataSource modelDataSource, IRVResourceItem resourceItem)
		{
			return delDSI(modelDataSourceItem, modelDataSource, resourceItem);
		}
	}
}
