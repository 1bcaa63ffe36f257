/*
 * Resource provider that fetches a file-like resource from a URL stored in the data source item's
 * "Url" property. LoadResource and GetResourceInfo resolve that URL through the overridable
 * GetUrlForRequest and report an error when it is empty. Otherwise they delegate the transfer to a
 * WebResourceClient owned by the provider instance. VerifyConnection works the same way with the
 * data source's own "Url". The URL binding methods read and write that same item property, so a
 * URL set by SetBindingUrl is what the base GetUrlForRequest later returns.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.WebResource
{
	using BaseDataSource = Infragistics.ReportPlus.DashboardModel.BaseDataSource;
	using BaseDataSourceItem = Infragistics.ReportPlus.DashboardModel.BaseDataSourceItem;
	using Field = Infragistics.ReportPlus.DashboardModel.Field;
	using IMetadataProvider = Infragistics.ReportPlus.DataLayer.Api.IMetadataProvider;
	using NativeStreamableResource = Infragistics.ReportPlus.DataLayer.Engine.NativeStreamableResource;
	using TaskHandle = Infragistics.ReportPlus.DataLayer.Api.TaskHandle;
	
	public class WebResourceProvider : IResourceProvider, IProviderBase, IUrlBindingProvider 
	{
		public virtual string ProviderKey 
		{
			get
			{
				return Infragistics.ReportPlus.DataLayer.Api.ProviderKeys.WebServiceProviderKey;
			}
		}

		/// <summary>
		/// Property key read from both data sources and items, and written by SetBindingUrl.
		/// </summary>
		protected const string DataSourceItemPropertyUrl = "Url";

		/// <summary>
		/// One client per provider instance; every load, info and verification call goes through
		/// it.
		/// </summary>
		protected WebResourceClient _client;
		public WebResourceProvider() : base()
		{
			_client = new WebResourceClient();
		}
		
		public virtual IMetadataProvider GetMetadataProvider()
		{
			return new WebResourceMetadataProvider();
		}

		public virtual void GetCacheKeyForDataSourceAuthentication(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource ds, BaseDataSourceItem dsItem, DataLayerStringSuccessBlock handler, DataLayerErrorBlock errorHandler) 
		{
			ProvidersHelper.GetCacheKeyForDataSourceAuthentication(context, requestContext, ds, false, handler, errorHandler);
		}

		/// <summary>
		/// Subclasses may override this to build the URL from the user context or data source. The
		/// base version ignores both and casts the item's stored value, so a null stays null and a
		/// non-string value throws InvalidCastException.
		/// </summary>
		protected virtual string GetUrlForRequest(IDataLayerContext context, IDataLayerUserContext userContext, BaseDataSource ds, BaseDataSourceItem dsItem)
		{
			return (string)dsItem.Properties.GetObjectValue(DataSourceItemPropertyUrl);
		}

		public TaskHandle LoadResource(IDataLayerContext context, Infragistics.ReportPlus.DataLayer.ProviderResourceRequest request, DataLayerResourceSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			NativeDataLayerUtility.Assert(request != null, "Null request");
			NativeDataLayerUtility.Assert(request.DataSourceItem != null, "No data source item specified");

			string url = this.GetUrlForRequest(context, request.RequestContext.UserContext, request.DataSource, request.DataSourceItem);
			if (string.IsNullOrEmpty(url))
			{
				errorHandler(new Infragistics.ReportPlus.DataLayer.ReportPlusError("No Url specified for web resource"));
				return new TaskHandle();
			}

			// Web resource data source type when data source url validate failed, return the url data instead of throw error.
			if (!NativeStringUtility.StrictUrlValidate(url)) {
				_logger.Info("URL {} did not validate. Returning URL itself as the data.", url);
				// For example, an item whose Url is the text "sales notes" gets back a text/plain
				// resource holding exactly that text, with an empty file name. The handler runs
				// synchronously and the client is never contacted.
				var info = new ResourceInfo();
				info.ContentType = "text/plain";
				info.FileName = "";
				NativeStreamableResource resource = NativeStreamableResource.Create(NativeStringUtility.ToNativeData(url));
				handler(info, resource);
				return new TaskHandle();
			}
			
			// Only URLs that passed strict validation reach the client.
			return _client.LoadResource(context, request.RequestContext, request.DataSource, url, handler, errorHandler);
		}

		public TaskHandle GetResourceInfo(IDataLayerContext context, Infragistics.ReportPlus.DataLayer.ProviderResourceInfoRequest request, DataLayerResourceInfoSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			var loc = request.Location;
			NativeDataLayerUtility.Assert(loc.DataSourceItem != null, "No data source item specified");

			// Unlike LoadResource, no strict validation is applied here, so any non-empty URL goes
			// to the client.
			string url = this.GetUrlForRequest(context, request.Context.UserContext, loc.DataSource, loc.DataSourceItem);
			if (string.IsNullOrEmpty(url))
			{
				errorHandler(new Infragistics.ReportPlus.DataLayer.ReportPlusError("No Url specified for web resource"));
				return new TaskHandle();
			}

			return _client.GetResourceInfo(context, request.Context, loc.DataSource, url, null, handler, errorHandler);
		}

		public virtual TaskHandle VerifyConnection(IDataLayerContext context, Infragistics.ReportPlus.DataLayer.ProviderVerifyConnectionRequest request, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			var ds = request.DataSource;
			var auth = request.AuthenticationInfo;
			
			NativeDataLayerUtility.Assert(ds != null, "No data source specified");

			// Reads the data source's own properties, since this request carries no item.
			string url = (string)ds.Properties.GetObjectValue(DataSourceItemPropertyUrl);
			if (string.IsNullOrEmpty(url))
			{
				errorHandler(new Infragistics.ReportPlus.DataLayer.ReportPlusError("No Url specified for web resource"));
				return new TaskHandle();
			}

			return _client.VerifyConnection(context, request.Context, ds, url, auth, handler, errorHandler);
		}

		public virtual TaskHandle VerifyDataSource(IDataLayerContext context, Infragistics.ReportPlus.DataLayer.ProviderVerifyDataSourceRequest request, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			// Succeeds synchronously without checking anything.
			handler();
			return new TaskHandle();
		}
		
		/// <summary>
		/// For web resource data source, the expected return value of this function is the url of the item
		/// </summary>
		public string GetDefaultUrlBindingExpression(DataLocation location)
		{
			// A missing Url yields an empty string, never null.
			string urlToUse = (string)location.DataSourceItem.Properties.GetObjectValue(DataSourceItemPropertyUrl);
			if (urlToUse != null)
				return urlToUse;
			return "";
		}
	
		/// <summary>
		/// Writes the property the base GetUrlForRequest reads, so the next load of this item uses
		/// this URL.
		/// </summary>
		public void SetBindingUrl(BaseDataSourceItem dsItem, string url)
		{
			dsItem.Properties.SetObjectValue(DataSourceItemPropertyUrl, url);
		}

		public virtual void ClearCache()
		{
		}

		public virtual void ClearDataSourceCache(BaseDataSource ds)
		{
		}

		private static readonly ILogger _logger = LoggerFactory.Instance.GetLogger("WebResourceProvider");
	}
}
