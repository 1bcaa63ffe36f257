using Infragistics.ReportPlus;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DataLayer.Providers.WebResource;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Providers.RestApi
{
	/// <summary>
	/// REST Api data provider.
	/// </summary>
	public class RestApiProvider : WebResourceProvider
	{

		/// <summary>
		/// Provides the provider's key.
		/// </summary>
		public override string ProviderKey
		{
			get {
				return ProviderKeys.RESTProviderKey;
			}
		}

		/// <summary>
		/// Initializes a new instance of <see cref="RestApiProvider"/>.
		/// </summary>
		public RestApiProvider()
		{

		}

		/// <summary>
		/// Creates the metadata provider that can be used to load metadata from an remote resource.
		/// </summary>
		/// <returns>An instance of an <see cref="IMetadataProvider"/>.</returns>
		public override IMetadataProvider GetMetadataProvider()
		{
			return new RestApiMetadataProvider();
		}

		/// <summary>
		/// Gets the cache key fragment to be used with the cache key for the given request.
		/// This cache key fragment is used to cache authentication information that applies to a user,
		/// without affecting the table / collection level where the cache might also apply.
		/// </summary>
		/// <param name="context">The data layer context to use for authentication.</param>
		/// <param name="requestContext">The data layer request context object that holds request information.</param>
		/// <param name="ds">The data source to use.</param>
		/// <param name="dsItem">The data source item (table / view / collection).</param>
		/// <param name="handler">A callback invoked when the cache key object is returned.</param>
		/// <param name="errorHandler">The callback to be invoked on error.</param>
		public override void GetCacheKeyForDataSourceAuthentication(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource ds, 
			BaseDataSourceItem dsItem, DataLayerStringSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			// Only a URL produced by the resolver changes the key; without one, the base key is
			// passed through unchanged.
			string url = context.RestUrlResolver == null ? null : context.RestUrlResolver.ResolveRestUrl(context, requestContext.UserContext, ds, dsItem);
			if (url == null)
			{
				base.GetCacheKeyForDataSourceAuthentication(context, requestContext, ds, dsItem, handler, errorHandler);
				return;
			}
			// The resolved URL is prefixed so that users resolving different URLs get separate
			// authentication cache entries.
			string urlCacheKey = "au:" + url;
			base.GetCacheKeyForDataSourceAuthentication(context, requestContext, ds, dsItem, delegate (string cacheKey) {
				// A null base key still yields a URL-only key, so the handler never receives null
				// on this path.
				if (cacheKey == null)
				{
					handler(urlCacheKey);
				}
				else
				{
					handler(urlCacheKey + '_' + cacheKey);
				}
			}, errorHandler);
		}

		/// <summary>
		/// Resolves the url to fetch request information from.
		/// </summary>
		/// <param name="context">The data layer context to use during request.</param>
		/// <param name="userContext">The user context.</param>
		/// <param name="ds">The data source for which the request is made.</param>
		/// <param name="dsItem">The table / view / database that the request is made from.</param>
		/// <returns>The string url for the request.</returns>
		protected override string GetUrlForRequest(IDataLayerContext context, IDataLayerUserContext userContext, BaseDataSource ds, BaseDataSourceItem dsItem)
		{
			string url = null;
			if (context.RestUrlResolver != null)
			{
				url = context.RestUrlResolver.ResolveRestUrl(context, userContext, ds, dsItem);
			}

			if (url == null)
			{
				url = base.GetUrlForRequest(context, userContext, ds, dsItem);
			}

			// Null or empty URLs are returned unchanged and no parameters are appended.
			if (string.IsNullOrEmpty(url))
			{
				return url;
			}

			// dsItem is dereferenced here, so this path requires a non-null item.
			NativeTypedDictionary parameters = dsItem.Parameters;
			url = WebResourceUtils.AddURLParameters(url, WebResourceUtils.GetParametersAsDictionary(parameters));

			return url;
		}

		/// <summary>
		/// Verifies if a connection can be established with the given parameters.
		/// </summary>
		public override TaskHandle VerifyConnection(IDataLayerContext context, ProviderVerifyConnectionRequest request, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			string url = (string)request.DataSource.Properties.GetObjectValue(DataSourceItemPropertyUrl);

			if (string.IsNullOrEmpty(url))
			{
				errorHandler(new ReportPlusError("No Url specified for web resource"));
				return new TaskHandle();
			}

			CPList placeholders = WebResourceUtils.GetURLPlaceHolders(url);

			// this is needed because of how url placeholders are handled when setting up a new data source
			if (placeholders != null && placeholders.Count > 0)
			{
				handler();
				return new TaskHandle();
			}

			return base.VerifyConnection(context, request, handler, errorHandler);
		}

	}
}
