/*
 * Declares the callback delegate types the data layer uses for asynchronous work. Most are void
 * success blocks that receive one result, such as a table, field list, stream, string or metadata;
 * DataLayerErrorBlock receives a ReportPlusError instead. A smaller group returns a TaskHandle,
 * and a few return a value the caller uses directly: an object, a bool or an int. Every
 * declaration carries the DontTranslate attribute.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using System.Runtime.CompilerServices;

namespace Infragistics.ReportPlus.DataLayer
{
	#region Blocks

	[DontTranslate]
	public delegate void DataLayerAsyncBlock();
	/// <summary>
	/// Takes an input together with separate success and error callbacks, so a single request
	/// carries handlers for both outcomes.
	/// </summary>
	[DontTranslate]
	public delegate void DataLayerAsyncRequestBlock(object parameter, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler);
	/// <summary>
	/// Unlike the void success blocks, this one returns a TaskHandle after it receives the
	/// authentication info.
	/// </summary>
	[DontTranslate]
	public delegate TaskHandle DataLayerAuthenticatedSuccessBlock(AuthenticationInfo authenticationInfo);
	[DontTranslate]
	public delegate void DataLayerAuthenticationInfoSuccessBlock(AuthenticationInfo authenticationInfo);
	[DontTranslate]
	public delegate void DataLayerBlock();
	/// <summary>
	/// resourceLastModified is nullable, so a cache key can arrive without any modification time.
	/// </summary>
	[DontTranslate]
	public delegate void DataLayerCacheKeySuccessBlock(string cacheKey, DateTime? resourceLastModified);
	[DontTranslate]
	public delegate void DataLayerCachedDataSuccessBlock(string data);
	[DontTranslate]
	public delegate void DataLayerCachedResourceSuccessBlock(NativeStreamableResource streamableResource);
	[DontTranslate]
	public delegate void DataLayerCachedTabularDataSuccessBlock(IDataTable tabularData);
	/// <summary>
	/// The dataset is typed as Object, so handlers have to cast it to the type they expect.
	/// </summary>
	[DontTranslate]
	public delegate void DataLayerCachedTransformDatasetSuccessBlock(Object dataset);
	/// <summary>
	/// Takes two untyped objects and returns an int.
	/// </summary>
	[DontTranslate]
	public delegate int DataLayerCompareBlock(object x, object y);
	[DontTranslate]
	public delegate void DataLayerDataTableSuccessBlock(IDataTable data);
	[DontTranslate]
	public delegate void DataLayerErrorBlock(ReportPlusError error);
	[DontTranslate]
	public delegate void DataLayerFieldsSuccessBlock(List<Field> columns);
	[DontTranslate]
	public delegate void DataLayerGetCachedDataSuccessBlock(string data);
	[DontTranslate]
	public delegate void DataLayerGlobalFilterSuccessBlock(GlobalFilterValuesResult result);
	[DontTranslate]
	public delegate void DataLayerInMemoryTableSuccessBlock(InMemoryDataTable data);
	[DontTranslate]
	public delegate void DataLayerItemMetadataSuccessBlock(MetadataItem metadata);
	[DontTranslate]
	public delegate void DataLayerListSuccessBlock(CPList list);
	[DontTranslate]
	public delegate void DataLayerLockBlock();
	[DontTranslate]
	public delegate void DataLayerMetadataItemListSuccessBlock(List<MetadataItem> items);
	[DontTranslate]
	public delegate void DataLayerNewWidgetSuccessBlock(Widget widget);
	[DontTranslate]
	public delegate Object DataLayerObjectBlock();
	/// <summary>
	/// Returns a bool for the value it receives, unlike the void success blocks.
	/// </summary>
	[DontTranslate]
	public delegate bool DataLayerObjectContinueBlock(object value);
	/// <summary>
	/// Builds and returns an object from one untyped parameter.
	/// </summary>
	[DontTranslate]
	public delegate object DataLayerObjectCreationBlock(object param);
	[DontTranslate]
	public delegate void DataLayerObjectSuccessBlock(object value);
	[DontTranslate]
	public delegate void DataLayerPropertyDescriptorListSuccessBlock(List<PropertyDescriptor> properties);
	[DontTranslate]
	public delegate void DataLayerQuerySuccessBlock(CustomQuery query);
	[DontTranslate]
	public delegate void DataLayerQuickFilterSuccessBlock(ValuesResult result);
	[DontTranslate]
	public delegate void DataLayerResourceInfoSuccessBlock(ResourceInfo info);
	[DontTranslate]
	public delegate void DataLayerResourceSuccessBlock(ResourceInfo resourceInfo, NativeStreamableResource streamableResource);
	[DontTranslate]
	public delegate void DataLayerSaveFileSuccessBlock(string fileId);
	/// <summary>
	/// Receives a DataLayerBlock as its completion callback instead of returning a value.
	/// </summary>
	[DontTranslate]
	public delegate void DataLayerScheduledAsyncBlock(DataLayerBlock completionBlock);
	[DontTranslate]
	public delegate void DataLayerSchemaSuccessBlock(List<TableSchemaColumn> columns);
	[DontTranslate]
	public delegate void DataLayerSelectedItemPathsSuccessBlock(CPList selectedItemPaths);
	[DontTranslate]
	public delegate void DataLayerStatsSuccessBlock(DatasetStats data);
	[DontTranslate]
	public delegate void DataLayerStreamSuccessBlock(Stream stream);
	[DontTranslate]
	public delegate void DataLayerStringSuccessBlock(string data);
	[DontTranslate]
	public delegate void DataLayerSuccessBlock();
	[DontTranslate]
	public delegate void DataLayerTabularServiceSuccessBlock(TabularDataServiceResponse response);
	/// <summary>
	/// Returns a TaskHandle; the variant that follows also takes one object argument.
	/// </summary>
	[DontTranslate]
	public delegate TaskHandle DataLayerTaskBlock();
	[DontTranslate]
	public delegate TaskHandle DataLayerTaskObjectBlock(object o);
	/// <summary>
	/// Like the cached variant, the dataset is an untyped Object.
	/// </summary>
	[DontTranslate]
	public delegate void DataLayerTransformDatasetSuccessBlock(Object dataset);
	[DontTranslate]
	public delegate void DataLayerValueDescriptorListSuccessBlock(List<ValueDescriptor> values);
	[DontTranslate]
	public delegate void DataLayerWidgetDataResultSuccessBlock(WidgetDataResult widget);
	[DontTranslate]
	public delegate void DataLayerWidgetSuccessBlock(IDataTableResult data);

	#endregion
}
