/*
 * Asks HubSpot for the details behind the current access token with a GET to
 * oauth/v1/access-tokens/ followed by the token itself, using JSON content. The reply is wrapped
 * in a HubspotAccountUserInfo.
 */
using System;

namespace Infragistics
{
	public class HubspotGetAccountInfo : OAuthRequestBase
	{
		public HubspotGetAccountInfo(TokenState token, RequestSuccessBlock success, RequestErrorBlock error)
			: base("Hubspot_GetAccountInfo", token, success, error)
		{
		}

		public override string ResolveBaseURL()
		{
			return "https://api.hubapi.com/";
		}

		public override SessionContentType ResolveContentType()
		{
			return SessionContentType.JSON;
		}

		protected override OAuthProvider ResolveProvider(string contextId, TokenState token)
		{
			// The provider is built from the context id and the token's ProviderKeys, which gives
			// HubSpot's auth and token URLs.
			return new HubspotOAuthProvider(contextId, token.ProviderKeys);
		}

		public override SessionHTTPMethod ResolveHTTPMethod()
		{
			return SessionHTTPMethod.GET;
		}

		public override string ResolveAction()
		{
			// The access token sits in the URL path, so TokenState and its Token must be set
			// before the action is resolved.
			return "oauth/v1/access-tokens/" + this.TokenState.Token.GetAccessToken();
		}

		public override Object ProcessJSONResponse(CPJSONObject response)
		{
			return new HubspotAccountUserInfo(response);
		}

		public override void Error(CloudError message)
		{
			base.Error(message);
		}
	}
}
