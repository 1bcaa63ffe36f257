using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DataLayer.Providers.WebResource;
using Infragistics.ReportPlus.DashboardModel;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Providers.RestApi
{
	/// <summary>
	/// Represents a metadata provider for REST data sources.
	/// </summary>
	public class RestApiMetadataProvider : WebResourceMetadataProvider
	{
		/// <summary>
		/// The unique identifier of this metadata provider.
		/// </summary>
		public static readonly string ProviderId = ProviderKeys.RESTProviderKey;

		/// <summary>
		/// Instantiates a new instance of <see cref="RestApiMetadataProvider"/>.
		/// </summary>
		public RestApiMetadataProvider()
		{

		}

		/// <summary>
		/// Returns the metadata provider identifier.
		/// </summary>
		/// <returns>The unique id that identifies this metadata provider.</returns>
		protected override string GetProviderId()
		{
			return RestApiMetadataProvider.ProviderId;
		}

		/// <summary>
		/// Returns metadata information that describes the data source.
		/// </summary>
		/// <param name="context">The data layer context.</param>
		/// <returns>The provider metadata.</returns>
		public override ProviderMetadata GetProviderMetadata(IDataLayerContext context)
		{
			var metadata = base.GetProviderMetadata(context);

			var parameters = new List<PropertyDescriptor>();
			// Url and Method are the required descriptors; Method defaults to GET when the caller
			// leaves it unset.
			parameters.Add(ProvidersHelper.CreatePropertyDescriptor(EngineConstants.UrlPropertyName, PropertyDescriptorType.String, true));
			var methodPropertyDescriptor = ProvidersHelper.CreatePropertyDescriptor(EngineConstants.MethodPropertyName, PropertyDescriptorType.String, true);
			methodPropertyDescriptor.DefaultValue = EngineConstants.HttpMethodGet;
			parameters.Add(methodPropertyDescriptor);
			parameters.Add(ProvidersHelper.CreatePropertyDescriptor(EngineConstants.ContentTypePropertyName, PropertyDescriptorType.String, false));
			parameters.Add(ProvidersHelper.CreatePropertyDescriptor(EngineConstants.ResultTypePropertyName, PropertyDescriptorType.String, false));
			parameters.Add(ProvidersHelper.CreatePropertyDescriptor(EngineConstants.HeadersPropertyName, PropertyDescriptorType.Object, false));

			// This list replaces whatever property descriptors the base metadata carried rather
			// than extending them.
			metadata.DataSourceProperties = parameters;
			return metadata;
		}

		/// <summary>
		/// Gets the children metadata items present as immediate children of the request parent metadata item.
		/// </summary>
		/// <param name="context">The data layer context.</param>
		/// <param name="request">The request object containing the metadata request information.</param>
		/// <param name="handler">A block to invoke when the request is completed successfully.</param>
		/// <param name="errorHandler">A block to invoke if the request fails.</param>
		/// <returns>A <see cref="TaskHandle"/> object that can be canceled if the request must be cancelled.</returns>
		public override TaskHandle GetChildren(IDataLayerContext context, MetadataProviderChildrenRequest request,
			DataLayerMetadataItemListSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			MetadataItem parentItem = request.ParentItem;
			BaseDataSource dataSource = request.DataSource;
			// The unresolved Url is read first so that a data source without one fails before any
			// level is built; this same raw value later becomes the file item's Id.
			string url = (string)dataSource.Properties.GetObjectValue(WebResourceMetadataProvider.DataSourcePropertyUrl);
			if (string.IsNullOrEmpty(url))
			{
				errorHandler(new ReportPlusError("No Url specified for web resource"));
				return new TaskHandle();
			}

			//first level: basic container with the data source name, acts as the first placeholder
			if (parentItem is DataSourceItemMetadataRoot)
			{
				DataSourceItemMetadata dataSourceItemMetadata = new DataSourceItemMetadata();
				dataSourceItemMetadata.DataSource = dataSource;
				dataSourceItemMetadata.DisplayName = parentItem.DisplayName;
				dataSourceItemMetadata.HasData = false;
				dataSourceItemMetadata.HasResource = true;
				dataSourceItemMetadata.ItemType = RestApiItemType;
				dataSourceItemMetadata.IconId = request.ParentItem.IconId;
				List<MetadataItem> result = new List<MetadataItem>();
				result.Add(dataSourceItemMetadata);
				handler(result);
			}
			//second level: resolve the url to name the file or return error
			else if (parentItem.ItemType.Equals(RestApiItemType))
			{
				// Parameters stored on the container item are passed on both to the URL resolver
				// and to the data source item built for the file, so both see the same values.
				var parameters = ToCPDictionary(parentItem.Properties.GetObjectValue(EngineConstants.DsParametersPropertyName));
				string resolvedUrl = ResolveUrl(context, request.Context.UserContext, dataSource, parentItem.DataSourceItem, parameters);

				// A null URL ends the request without calling either handler.
				if (resolvedUrl == null)
				{
					return new TaskHandle();
				}

				_client.GetResourceInfo(context, request.Context, dataSource, resolvedUrl, null, delegate (ResourceInfo resourceInfo)
				{
					DataSourceItem dataSourceItem = WebResourceMetadataProvider.DataSourceItem(dataSource, resourceInfo.FileName, parameters);

					ResourceItemMetadata resourceItemMetadata = new ResourceItemMetadata();
					resourceItemMetadata.DataSource = dataSource;

					// An explicit result type on the data source wins over whatever the server
					// reports.
					if (dataSource.Properties.ContainsKey(DataSourcePropertyResultType))
					{
						string resultType = (string)dataSource.Properties.GetObjectValue(DataSourcePropertyResultType);
						resourceItemMetadata.ContentType = GetContentType(resultType);
					}
					else
					{
						// Without a result type, the server's content type is used, and only when
						// that is empty is the type guessed from the file extension.
						resourceItemMetadata.ContentType = string.IsNullOrEmpty(resourceInfo.ContentType) ? GetContentType(NativeDataLayerUtility.GetFileExtension(resourceInfo.FileName)) : resourceInfo.ContentType;
					}

					resourceItemMetadata.DisplayName = resourceInfo.FileName;
					resourceItemMetadata.GroupId = "Files";
					resourceItemMetadata.Id = url;
					resourceItemMetadata.IsContainer = false;
					resourceItemMetadata.ItemType = "WebResourceFile";
					resourceItemMetadata.DataSourceItem = dataSourceItem;

					List<MetadataItem> result = new List<MetadataItem>();
					MetadataItem item = BaseResourceMetadataProvider.ProcessFileItem(context, request.Context, resourceItemMetadata, request.CacheSettings);
					// The file item takes the container's expiration so cached data ages the same
					// way at both levels.
					item.Expiration = parentItem.Expiration;
					result.Add(item);
					handler(result);
				}, errorHandler);
			}
			else
			{
				//third level: no children -> in some cases container object (xml/json) returned in the deferred task below
				handler(new List<MetadataItem>());
			}

			// The returned handle is fresh and not linked to the request, so cancelling it does
			// not stop the resource lookup.
			return new TaskHandle();
		}

		/// <summary>
		/// A URL from RestUrlResolver takes precedence; the data source's Url property is only the
		/// fallback when there is no resolver or it returns null.
		/// </summary>
		private string ResolveUrl(IDataLayerContext context, IDataLayerUserContext userContext, BaseDataSource ds, BaseDataSourceItem dsItem, CPDictionary parameters)
		{
			string url = null;
			if (context.RestUrlResolver != null)
			{
				// The resolver needs an item, so one named "restItem" is built from the parameters
				// when none is given.
				if (dsItem == null)
				{
					dsItem = WebResourceMetadataProvider.DataSourceItem(ds, "restItem", parameters);
				}
				url = context.RestUrlResolver.ResolveRestUrl(context, userContext, ds, dsItem);
			}

			// Explicit parameters take precedence over those stored on the item.
			if (parameters == null && dsItem != null)
			{
				parameters = WebResourceUtils.GetParametersAsDictionary(dsItem.Parameters);
			}

			if (url == null)
			{
				url = (string)ds.Properties.GetObjectValue(WebResourceMetadataProvider.DataSourcePropertyUrl);
			}

			// Parameters are appended whichever way the URL was obtained.
			url = WebResourceUtils.AddURLParameters(url, parameters);

			return url;
		}

		/// <summary>
		/// Gets the list of parameters required by the request.
		/// </summary>
		/// <param name="context">The data layer context that is requesting the metadata information.</param>
		/// <param name="request">The metadata request object containing information about the request like the data source and the item.</param>
		/// <param name="handler">The callback that is called to when the request succeeded and returns the parameter list.</param>
		/// <param name="errorHandler">The callback called if the request fails.</param>
		/// <returns>A <see cref="TaskHandle"/> object that can be used to cancel the request.</returns>
		public override TaskHandle GetParameters(IDataLayerContext context, MetadataProviderParametersRequest request,
			DataLayerPropertyDescriptorListSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			// Placeholder parsing runs on the task executor, so the handler and errorHandler are
			// called from that task rather than from the caller.
			context.TaskExecutor.ExecuteAsync(delegate () {
				// The property is read as a literal "Url" here, while other methods use the named
				// constant.
				string url = ((string)request.DataSource.Properties.GetObjectValue("Url"));
				if (string.IsNullOrEmpty(url))
				{
					errorHandler(new ReportPlusError("No Url specified for REST resource"));
					return;
				}

				CPList placeHolders = WebResourceUtils.GetURLPlaceHolders(url);

				int NumOfPlaceHolders = placeHolders.Count;
				List<PropertyDescriptor> result = new List<PropertyDescriptor>();
				for (int i = 0; i < NumOfPlaceHolders; ++i)
				{
					string name = ((WebResourceParameterInfo)placeHolders[i]).Name;
					var paramDescriptor = new PropertyDescriptor();
					paramDescriptor.Name = name;
					paramDescriptor.Type = ((WebResourceParameterInfo)placeHolders[i]).DataType;
					// Every placeholder found in the URL becomes a required parameter typed by its
					// declared data type.
					paramDescriptor.IsRequired = true;
					result.Add(paramDescriptor);
				}
				handler(result);
			}, errorHandler);
			return new TaskHandle();
		}
	}
}
