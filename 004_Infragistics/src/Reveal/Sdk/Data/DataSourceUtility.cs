using Infragistics;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using System;
using System.Collections.Generic;

namespace Reveal.Sdk.Data
{
	/// <summary>
	/// Utility class to convert from Platform Data sources to SDK data sources.
	/// </summary>
	public static class DataSourceUtility
	{
		/// <summary>
		/// Creates a Reveal SDK data source from the Platform data source
		/// </summary>
		/// <param name="modelDataSource">Data source from the native Data Layer.</param>
		public static RVDashboardDataSource CreateSdkDataSource(BaseDataSource modelDataSource)
		{
			return RVDataSourceFactory.CreateSdkDataSource(modelDataSource);
		}

		/// <summary>
		/// Convert a Reveal SDK data source item to a Platform data source item
		/// </summary>
		/// <param name="sdkDataSourceItem">The Reveal SDK data source item.</param>
		/// <returns>The Platform data source item.</returns>
		public static BaseDataSourceItem ConvertToModelDataSourceItem(RVDataSourceItem sdkDataSourceItem)
		{
			return sdkDataSourceItem.CreateModelDataSourceItem();
		}

		/// <summary>
		/// Create a Reveal SDK data source item from a Platform data source and data source item.
		/// </summary>
		/// <param name="modelDataSourceItem">The Platform data source item.</param>
		/// <param name="modelDataSource">The Platform data source.</param>
		/// <param name="modelResourceSource">The Platform resouce data source (if applicable).</param>
		public static RVDataSourceItem CreateSdkDataSourceItem(BaseDataSourceItem modelDataSourceItem, BaseDataSource modelDataSource, BaseDataSource modelResourceSource)
		{
			return RVDataSourceFactory.CreateSdkDataSourceItem(modelDataSourceItem, modelDataSource, modelResourceSource);
		}

		/// <summary>
		/// Create a Platform data source from a Reveal SDK data source.
		/// </summary>
		/// <param name="dataSource">The Reveal SDK data source.</param>
		public static BaseDataSource ConvertToModelDataSource(RVDashboardDataSource dataSource)
		{
			return dataSource.CreateModelDataSource();
		}

		/// <summary>
		/// Traditional way of generating a unique key for a Platform data source. Used to compare data source instances.
		/// </summary>
		/// <param name="ds">The data source to generate the unique key based off of.</param>
		private static string PropsBasedUniqueKey(BaseDataSource ds)
		{
			return DashboardModelUtils.GetNonCanonicalUniqueDataSourceIdentifier(ds);
		}

		/// <summary>
		/// Merges the SDK item into the dashboard's data sources: its data source is matched
		/// against existing ones by property-based key and reused if equal, otherwise appended to
		/// dataSources and registered in the dictionary. Both collections are mutated.
		/// </summary>
		public static BaseDataSourceItem ResolveDataSourceItem(List<BaseDataSource> dataSources, RVDataSourceItem sdkDataSourceItem, BaseDataSourceItem dataSourceItem, CPDictionary dataSourceIdentifiersDict)
		{
			// Resolving the id first ensures the item's DataSourceId points at the deduplicated
			// source, not at a fresh copy created during conversion.
			var id = ResolveDataSourceId(dataSources, dataSourceIdentifiersDict, sdkDataSourceItem.DataSource);
			var modelDataSourceItem = ConvertToModelDataSourceItem(sdkDataSourceItem);

			// A null Id from the conversion falls back to the existing item's Id, so the dashboard
			// keeps referring to the same item.
			modelDataSourceItem.Id = modelDataSourceItem.Id == null ? dataSourceItem.Id : modelDataSourceItem.Id;
			modelDataSourceItem.DataSourceId = id;
			// Asset and tabular flags come from the existing item, overriding whatever the
			// converted item set.
			modelDataSourceItem.HasAsset = dataSourceItem.HasAsset;
			modelDataSourceItem.HasTabularData = dataSourceItem.HasTabularData;

			if (modelDataSourceItem.ResourceItem != null)
			{
				// The cast assumes any SDK item whose model has a resource item is an
				// RVResourceBasedDataSourceItem whose ResourceItem is an RVDataSourceItem;
				// otherwise this throws InvalidCastException.
				var resourceDsId = ResolveDataSourceId(dataSources, dataSourceIdentifiersDict, ((RVDataSourceItem)((RVResourceBasedDataSourceItem)sdkDataSourceItem).ResourceItem).DataSource);
				// A resource item is treated as a file asset without tabular data of its own.
				modelDataSourceItem.ResourceItem.HasAsset = true;
				modelDataSourceItem.ResourceItem.HasTabularData = false;
				modelDataSourceItem.ResourceItem.DataSourceId = resourceDsId;
				modelDataSourceItem.ResourceItem.Id = modelDataSourceItem.ResourceItem.Id == null ? NativeDataLayerUtility.NewUuid() : modelDataSourceItem.ResourceItem.Id;
			}

			return modelDataSourceItem;
		}

		/// <summary>
		/// Returns the id of an equivalent registered data source, or registers the new one. Two
		/// SDK sources with the same property-based key share one id even if their own Ids differ.
		/// </summary>
		private static string ResolveDataSourceId(List<BaseDataSource> dataSources, CPDictionary dataSourceUniqueKeysDict,
				RVDashboardDataSource newSdkDs)
		{
			BaseDataSource dSource = newSdkDs.CreateModelDataSource();

			string id;

			string key = PropsBasedUniqueKey(dSource);

			if (dataSourceUniqueKeysDict.ContainsKey(key))
			{
				// The dictionary stores BaseDataSource values; the id of the first registered
				// instance wins.
				id = (dataSourceUniqueKeysDict[key] as BaseDataSource).Id;
			}
			else
			{
				// Keeps the source's own Id when present so existing references stay valid; a new
				// UUID is only generated when it is null.
				id = dSource.Id == null ? NativeDataLayerUtility.NewUuid() : dSource.Id;
				dSource.Id = id;
				dataSources.Add(dSource);

				dataSourceUniqueKeysDict[key] = dSource;
			}

			return id;
		}

		/// <summary>
		/// Builds the key-to-source lookup used by ResolveDataSourceItem. When two sources share a
		/// key, the later one in the list overwrites the earlier one.
		/// </summary>
		public static CPDictionary CreateDataSourceIdentifiersDictionary(List<BaseDataSource> dataSources)
		{
			var dict = new CPDictionary();
			for (int i = 0; i < dataSources.Count; i++)
			{
				var ds = dataSources[i];

				var key = PropsBasedUniqueKey(ds);
				dict[key] = ds;
			}

			return dict;
		}
	}
}
