/*
 * Base for calls to the Infragistics service API. Its constructors load the context's main token
 * unless one is given, and its static properties read endpoint and client settings from the shared
 * CurrentConfiguration. Request URLs start at BaseInfragisticsAPIURL, and CreateBuilder makes a
 * builder preset with that URL and with the provider resolved for the main token.
 */
using System;

namespace Infragistics
{
	public abstract class InfragisticsAPIRequestBase : InfragisticsRequestBase
	{
		/// <summary>
		/// One static configuration serves every context. Until it is assigned, each property below
		/// that reads it directly returns null.
		/// </summary>
		public static InfragisticsRequestsConfiguration CurrentConfiguration;
		
		/// <summary>
		/// The token comes from InfragisticsTokenManager.LoadMainToken, which returns null when
		/// nothing usable is stored for the context.
		/// </summary>
		public InfragisticsAPIRequestBase(string contextId, string key, RequestSuccessBlock success, RequestErrorBlock error)
			: base(contextId, key, InfragisticsTokenManager.LoadMainToken(contextId), success, error)
		{
		}

		public InfragisticsAPIRequestBase(string contextId, string key, TokenState token, RequestSuccessBlock success, RequestErrorBlock error)
			: base(contextId, key, token, success, error)
		{
		}

		public InfragisticsAPIRequestBase(string contextid, string key, RequestSuccessBlock success, RequestErrorBlock error, SessionRequestProgressUpdateBlock progress, SessionRequestFileDownloadedBlock downloaded)
			: base(contextid, key, InfragisticsTokenManager.LoadMainToken(contextid), success, error, progress, downloaded)
		{
		}

		#region general

		public override string ResolveBaseURL()
		{
			return InfragisticsAPIRequestBase.BaseInfragisticsAPIURL;
		}

		public static String BaseInfragisticsAPIURL
		{
			get
			{
				// String concatenation treats a null base as empty, so with no configuration this
				// yields just "/api/" rather than null.
				return InfragisticsAPIRequestBase.BaseServiceFabricURL + "/api/";
			}
		}
		public static String BaseServiceFabricURL
		{
			get
			{
				return InfragisticsAPIRequestBase.CurrentConfiguration?.BaseServiceFabricURL;
			}
		}
		public static String BaseCustomerPortalURL
		{
			get
			{
				return InfragisticsAPIRequestBase.CurrentConfiguration?.BaseCustomerPortalURL;
			}
		}

		public static String BaseMarketingURL
		{
			get
			{
				return InfragisticsAPIRequestBase.CurrentConfiguration?.BaseMarketingURL;
			}
		}

		public static String BaseAuthenticationURL
		{
			get
			{
				return InfragisticsAPIRequestBase.CurrentConfiguration?.BaseAuthenticationURL;
			}
		}
		
		public static String AppleAppId
		{
			get
			{
				return InfragisticsAPIRequestBase.CurrentConfiguration?.AppleAppId;
			}
		}

		public static String AuthenticationClientSecrect
		{
			get
			{
				return InfragisticsAPIRequestBase.CurrentConfiguration?.AuthenticationClientSecrect;
			}
		}

		public static String AuthenticationClientId
		{
			get
			{
				return InfragisticsAPIRequestBase.CurrentConfiguration?.AuthenticationClientId;
			}
		}

		public static String BaseAPIUrl
		{
			get
			{
				// Reads the configuration's BaseAuthenticationAPIURL setting, not
				// BaseAuthenticationURL; InfragisticsGetToken builds its host from it.
				return InfragisticsAPIRequestBase.CurrentConfiguration?.BaseAuthenticationAPIURL;
			}
		}

		#endregion general

		/// <summary>
		/// Loads the main token once and uses it both to pick the OAuth provider and to build the
		/// HttpRequestBuilder, so the builder and its provider refer to the same token state.
		/// </summary>
		public static HttpRequestBuilder CreateBuilder(string contextId)
		{
			var tokenState = InfragisticsTokenManager.LoadMainToken(contextId);
			return new HttpRequestBuilder(ResolveProviderForToken(contextId, tokenState), tokenState)
				.SetURL(InfragisticsAPIRequestBase.BaseInfragisticsAPIURL);
		}
	}
}
