/*
 * Supports the OAuth 2.0 authorization-code flow. A registry keeps client and provider settings
 * per provider key, and provider settings build the authorization URL. GetCode reads the code or
 * error from the redirect URL, and the token requests exchange either the code or a refresh token
 * at the token endpoint. Both token requests send form-encoded POST bodies. The code exchange
 * returns a Task-based HttpRequest, while the refresh variant returns a raw Request driven by the
 * caller's callbacks.
 */
using System;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.Reveal
{
	public class DefaultOAuthSettingsRegistry : IOAuthSettingsRegistry
	{
		/// <summary>
		/// Two separate dictionaries let one provider key hold both client app and provider
		/// settings. The Register overloads pick the dictionary by argument type.
		/// </summary>
		private readonly CPDictionary providerSettings = new CPDictionary();
		private readonly CPDictionary clientAppSettings = new CPDictionary();

		public OAuthClientAppSettings GetClientAppSettings(string providerKey)
		{
			return (OAuthClientAppSettings)clientAppSettings[providerKey];
		}

		public OAuthProviderSettings GetProviderSettings(string providerKey)
		{
			return (OAuthProviderSettings)providerSettings[providerKey];
		}

		public void Register(string providerKey, OAuthClientAppSettings oauthClientAppSettings)
		{
			clientAppSettings[providerKey] = oauthClientAppSettings;
		}

		public void Register(string providerKey, OAuthProviderSettings oauthProviderSettings)
		{
			providerSettings[providerKey] = oauthProviderSettings;
		}
	}

	/// <summary>
	/// Both values are set only through the constructor and cannot change afterwards.
	/// </summary>
	public class LabelIdentifierPair
	{
		public string Label { get; private set; }
		public string Identifier { get; private set; }

		public LabelIdentifierPair(string label, string identifier)
		{
			Label = label;
			Identifier = identifier;
		}
	}

	public class OAuthClientAppSettings
	{
		public string ClientId { get; set; }

		public string ClientSecret { get; set; }

		public string RedirectUri { get; set; }
	}

	public class OAuthProviderSettings
	{
		public string Scope { get; set; }

		public string AuthUrl { get; set; }

		public string TokenUrl { get; set; }

		public string CreateAuthUrl(OAuthClientAppSettings settings, string redirectUri)
		{
			CPDictionary parameters = new CPDictionary();
			parameters["response_type"] = "code";
			parameters["client_id"] = settings.ClientId;
			// An explicit redirectUri overrides the one registered for the client app, and passing
			// null uses the registered value. CreateTokenRequest applies the same rule, so passing
			// the same argument to both keeps the two redirect URIs equal.
			parameters["redirect_uri"] = redirectUri ?? settings.RedirectUri;
			parameters["scope"] = Scope;

			return RQHTTPUtils.AppendQueryParameters(AuthUrl, parameters);
		}

		/// <summary>
		/// The code is checked first, so a URL carrying both code and error returns the code.
		/// Example: error=access_denied with error_description=User%20denied throws "Authentication
		/// failed. OAuth error: access_denied. Detail: User denied". With no description, the
		/// detail reads n/a.
		/// </summary>
		public static string GetCode(string finalUrl)
		{
			var finalParameters = CPStringUtility.GetQueryParametersDictionary(finalUrl);
			string code = (string)finalParameters.Get("code");
			if (code != null)
				return code;
			string error = (string)finalParameters.Get("error");
			if (error != null)
			{
				string error_description = (string)finalParameters.Get("error_description");
				if(CPStringUtility.IsNullOrEmpty(error_description))
				{
					error_description = "n/a";
				}
				else
				{
					error_description = NativeStringUtility.Replace(error_description, "%20", " ");
				}

				throw new Exception("Authentication failed. OAuth error: " + error + ". Detail: " + error_description);
			}

			// Reached when the URL carries neither a code nor an error parameter.
			throw new Exception("Authentication failed. No error code found.");
		}

		public HttpRequest CreateTokenRequest(OAuthClientAppSettings cs, string code, string redirectUri)
		{
			string url = TokenUrl;

			CPDictionary parameters = new CPDictionary();
			parameters["grant_type"] = "authorization_code";
			parameters["client_id"] = cs.ClientId;
			parameters["client_secret"] = cs.ClientSecret;
			parameters["code"] = code;
			parameters["scope"] = Scope;
			parameters["redirect_uri"] = redirectUri ?? cs.RedirectUri;

			// Built through HttpRequestBuilder2, so the token response arrives as a string from
			// the returned request's ExecuteAsync task.
			var http_request = HttpRequestBuilder2.Create()
				.SetUrl(url)
				.SetMethod("POST")
				.SetBody(RQHTTPUtils.BuildQueryString(parameters, true))
				.SetContentType("application/x-www-form-urlencoded")
				.Build();

			return http_request;
		}

		/// <summary>
		/// Unlike the code exchange, this request sends no scope or redirect URI. Its success
		/// handler receives parsed JSON rather than text.
		/// </summary>
		public Request CreateTokenRequestWithRefreshToken(OAuthClientAppSettings cs, string refreshToken, CPJSONObjectBlock successBlock, DataLayerErrorBlock errorBlock)
		{
			string url = TokenUrl;

			CPDictionary parameters = new CPDictionary();
			parameters["grant_type"] = "refresh_token";
			parameters["client_id"] = cs.ClientId;
			parameters["client_secret"] = cs.ClientSecret;
			parameters["refresh_token"] = refreshToken;

			Request http_request = HttpRequestBuilder.Create()
				.SetURL(url)
				.SetBody(RQHTTPUtils.BuildQueryString(parameters, true))
				.SetHttpMethod(SessionHTTPMethod.POST)
				.SetContentType("application/x-www-form-urlencoded")
				.SetJSONSuccessHandler(successBlock)
				.SetErrorHandler(ce => errorBlock(new ReportPlusError(ce.ErrorMessage)))
				.Build();

			return http_request;
		}
	}
}
