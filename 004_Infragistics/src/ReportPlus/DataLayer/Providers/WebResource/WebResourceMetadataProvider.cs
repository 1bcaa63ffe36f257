/*
 * Metadata provider for single web resources, registered under the id "WEBSERVICE". GetChildren
 * asks WebResourceClient.GetResourceInfo about the data source's Url and turns the answer into one
 * file metadata item. GetRPErrorFromCloudError maps HTTP failures to ReportPlusError kinds for the
 * client. PrepareForSdkModel and UnprepareForSdkModel convert between a metadata item's stored
 * parameter dictionary and a DataSourceItem, for both web resource and REST item types.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Providers.WebResource;

public class WebResourceMetadataProvider : BaseResourceMetadataProvider, ISdkModelAware
{
	public const string WebResourceProviderId = "WEBSERVICE";

	public static readonly string DataSourcePropertyUrl = "Url";

	public static readonly string DataSourcePropertyResultType = "Result-Type";

	public static readonly string WebResourceItemType = "METADATA-ITEM-TYPE-DATASOURCE";

	public static readonly string RestApiItemType = "TYPE-REST";

	protected WebResourceClient _client;

	/// <summary>
	/// Built on first use by GetAuthenticationErrorCodes and holds 401 and 403.
	/// </summary>
	private static CPList _authenticationErrorCodes;

	private static CPList GetAuthenticationErrorCodes()
	{
		if (_authenticationErrorCodes == null)
		{
			_authenticationErrorCodes = new CPList();
			((List<object>)_authenticationErrorCodes).Add((object)401);
			((List<object>)_authenticationErrorCodes).Add((object)403);
		}
		return _authenticationErrorCodes;
	}

	/// <summary>
	/// Examples: 401 or 403 gives AuthenticationFailed tagged with the data source id; 404 gives
	/// FileNotFound tagged with the id and the url; the max-download-size code gives the size-limit
	/// error. Any other code, such as 500 with message "x", gives Other with "Status 500. Message:
	/// x". The native error's message is used when the cloud message is empty.
	/// </summary>
	public static ReportPlusError GetRPErrorFromCloudError(CloudError e, string url, string dsId)
	{
		int code = e.ErrorCode;
		if (((List<object>)GetAuthenticationErrorCodes()).Contains((object)code))
		{
			ReportPlusError error = new ReportPlusError(ReportPlusErrorCode.AuthenticationFailed, e.ErrorMessage, e.NativeError);
			error.AddAdditionalInfo(ReportPlusError.ADDITIONAL_INFO_DS_ID, dsId);
			return error;
		}
		if (code == 404)
		{
			ReportPlusError notFoundError = new ReportPlusError(ReportPlusErrorCode.FileNotFound, e.ErrorMessage, null);
			notFoundError.AddAdditionalInfo(ReportPlusError.ADDITIONAL_INFO_DS_ID, dsId);
			notFoundError.AddAdditionalInfo(ReportPlusError.ADDITIONAL_INFO_NOT_FOUND, url);
			return notFoundError;
		}
		if (code == CloudError.ErrorMaxDownloadSize)
		{
			return ReportPlusError.CreateDownloadSizeLimitReachedError();
		}
		string message = e.ErrorMessage;
		if (string.IsNullOrEmpty(message) && e.NativeError != null)
		{
			message = e.NativeError.Message;
		}
		message = "Status " + code + ". Message: " + message;
		return new ReportPlusError(ReportPlusErrorCode.Other, message, e.NativeError);
	}

	public WebResourceMetadataProvider()
	{
		_client = new WebResourceClient();
	}

	/// <summary>
	/// Anonymous, generic and OAuth accounts all map onto the null, credentials and token cases
	/// that WebResourceClient accepts.
	/// </summary>
	public override ProviderMetadata GetProviderMetadata(IDataLayerContext context)
	{
		ProviderMetadata provider = base.GetProviderMetadata(context);
		provider.IsAnonymousAuthenticationSupported = true;
		provider.AllowsGenericAccountType = true;
		provider.AllowsOAuthAccountType = true;
		return provider;
	}

	public override MetadataItem GetRoot(IDataLayerContext context, MetadataProviderRootRequest request)
	{
		return new DataSourceItemMetadataRoot(base.GetRoot(context, request))
		{
			IsSingleItemProvider = true
		};
	}

	/// <summary>
	/// Only a data source item has a child: the single file at its Url, found through a header
	/// request. A missing Url is reported. The returned handle is not tied to that request, and the
	/// result arrives through handler. Content type comes from the Result-Type property if set,
	/// else from the response header, else from the file name's extension.
	/// </summary>
	public override TaskHandle GetChildren(IDataLayerContext context, MetadataProviderChildrenRequest request, DataLayerMetadataItemListSuccessBlock handler, DataLayerErrorBlock errorHandler)
	{
		MetadataItem item = request.ParentItem;
		BaseDataSource dataSource = request.DataSource;
		if (item.ItemType.Equals("METADATA-ITEM-TYPE-DATASOURCE"))
		{
			string url = (string)dataSource.Properties.GetObjectValue(DataSourcePropertyUrl);
			if (string.IsNullOrEmpty(url))
			{
				errorHandler(new ReportPlusError("No Url specified for web resource"));
				return new TaskHandle();
			}
			_client.GetResourceInfo(context, request.Context, dataSource, url, null, delegate(ResourceInfo resourceInfo)
			{
				DataSourceItem dsItem = new DataSourceItem();
				dsItem.Properties.SetObjectValue(DataSourcePropertyUrl, url);
				dsItem.DataSourceId = dataSource.Id;
				dsItem.HasAsset = true;
				dsItem.HasTabularData = false;
				dsItem.Id = url;
				dsItem.Title = resourceInfo.FileName;
				ResourceItemMetadata metadata = new ResourceItemMetadata();
				metadata.DataSource = dataSource;
				if (dataSource.Properties.ContainsKey(DataSourcePropertyResultType))
				{
					string rst = (string)dataSource.Properties.GetObjectValue(DataSourcePropertyResultType);
					metadata.ContentType = GetContentType(rst);
				}
				else
				{
					metadata.ContentType = ((!string.IsNullOrEmpty(resourceInfo.ContentType)) ? resourceInfo.ContentType : GetContentType(resourceInfo.FileName.GetFileExtension()));
				}
				metadata.DisplayName = resourceInfo.FileName;
				metadata.GroupId = "Files";
				metadata.Id = url;
				metadata.IsContainer = false;
				metadata.ItemType = "WebResourceFile";
				metadata.DataSourceItem = dsItem;
				List<MetadataItem> items = new List<MetadataItem>();
				MetadataItem fileItem = BaseResourceMetadataProvider.ProcessFileItem(context, request.Context, metadata, request.CacheSettings);
				items.Add(fileItem);
				handler(items);
			}, errorHandler);
		}
		else
		{
			// Any other parent has no children.
			handler(new List<MetadataItem>());
		}
		return new TaskHandle();
	}

	protected override string GetMainProviderIcon()
	{
		return null;
	}

	protected override string GetProviderId()
	{
		return "WEBSERVICE";
	}

	/// <summary>
	/// Builds the same kind of item as GetChildren, and also copies parameters when they are given.
	/// </summary>
	protected static DataSourceItem DataSourceItem(BaseDataSource dataSource, string title, CPDictionary parameters)
	{
		string url = (string)dataSource.Properties.GetObjectValue(DataSourcePropertyUrl);
		DataSourceItem dsItem = new DataSourceItem();
		dsItem.Properties.SetObjectValue(DataSourcePropertyUrl, url);
		if (parameters != null)
		{
			WebResourceUtils.CopyParameters(dsItem.Parameters, parameters);
		}
		dsItem.DataSourceId = dataSource.Id;
		dsItem.HasAsset = true;
		dsItem.HasTabularData = false;
		dsItem.Id = url;
		dsItem.Title = title;
		return dsItem;
	}

	/// <summary>
	/// A plain Dictionary is copied key by key into a new CPDictionary; null and any other type
	/// give null.
	/// </summary>
	protected static CPDictionary ToCPDictionary(object o)
	{
		if (o is CPDictionary)
		{
			return (CPDictionary)o;
		}
		if (o is Dictionary<string, object>)
		{
			Dictionary<string, object> o2 = (Dictionary<string, object>)o;
			CPDictionary dict = new CPDictionary();
			foreach (string key in o2.Keys)
			{
				((Dictionary<string, object>)dict)[key] = o2[key];
			}
			return dict;
		}
		return null;
	}

	/// <summary>
	/// Applies only to web resource and REST items, building their DataSourceItem from the stored
	/// parameters and display name.
	/// </summary>
	public void PrepareForSdkModel(MetadataItem mi)
	{
		if (mi.ItemType == WebResourceItemType || mi.ItemType == RestApiItemType)
		{
			CPDictionary dsParameters = ToCPDictionary(mi.Properties.GetObjectValue(EngineConstants.DsParametersPropertyName));
			mi.DataSourceItem = DataSourceItem(mi.DataSource, mi.DisplayName, dsParameters);
		}
	}

	/// <summary>
	/// Reverses PrepareForSdkModel: the title and parameters move back into the item's properties,
	/// and the DataSourceItem is cleared.
	/// </summary>
	public void UnprepareForSdkModel(MetadataItem mi)
	{
		if (mi.ItemType == WebResourceItemType || mi.ItemType == RestApiItemType)
		{
			BaseDataSourceItem dsItem = mi.DataSourceItem;
			mi.DisplayName = dsItem.Title;
			mi.Properties.SetObjectValue(EngineConstants.DsParametersPropertyName, dsItem.Parameters.GetValuesDictionary());
			mi.DataSourceItem = null;
		}
	}
}
