/*
 * Describes an OAuth provider set up from caller-supplied endpoints and client settings, with
 * CloudProvider reporting NotSet instead of a fixed cloud type. The constructor gives client id,
 * secret, redirect URI and scope to the base OAuthKeys and keeps the endpoint strings in fields.
 * The URL and action getters split the authenticate and token URLs at their last slash. Extra
 * access-code parameters come from the resource and an ampersand-separated string, and two static
 * methods convert a ProviderGenericOAuth account to and from a JSON definition keyed by the
 * constants.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
namespace Infragistics
{
	public
		class GenericOAuthProvider: OAuthProvider
	{
		public static string ClientIdKey = "ClientId";

		public static string ClientSecretKey = "ClientSecret";

		public static string AuthenticateUrlKey = "AuthenticateUrl";

		public static string TokenUrlKey = "TokenUrl";

		public static string LogoutUrlKey = "LogoutUrl";

		public static string ScopeKey = "Scope";

		public static string ResourceKey = "Resource";

		public static string AdditionalParametersKey = "AdditionalParameters";

		public static string RedirectUriKey = "RedirectUri";

		private string _clientId;

		private string _clientSecret;

		private string _authenticateUrl;

		private string _tokenUrl;

		private string _logoutUrl;

		private string _scope;

		private string _resource;

		private string _additionalParameters;

		/// <summary>
		/// redirectUri is passed only into the base OAuthKeys and is not kept in a field here.
		/// </summary>
		public GenericOAuthProvider(string contextId, string clientId, string clientSecret, string authenticateUrl, string tokenUrl, string logoutUrl, string scope, string resource, string additionalParameters, string redirectUri): base(contextId, new OAuthKeys(clientId, clientSecret, redirectUri, scope, null))
		{
			_clientId = clientId;
			_clientSecret = clientSecret;
			_authenticateUrl = authenticateUrl;
			_tokenUrl = tokenUrl;
			_logoutUrl = logoutUrl;
			_scope = scope;
			_resource = resource;
			_additionalParameters = additionalParameters;
		}

		/// <summary>
		/// Writes eight of the key constants, and RedirectUriKey is not among them;
		/// FromOAuthDefinition reads back the same eight, so the pair round-trips those fields.
		/// </summary>
		public static CPJSONObject ToOAuthDefinition(ProviderGenericOAuth account)
		{
			CPJSONObject oAuthDefinition = new CPJSONObject();
			oAuthDefinition.SetValueForKey(GenericOAuthProvider.ClientIdKey, account.ClientId);
			oAuthDefinition.SetValueForKey(GenericOAuthProvider.ClientSecretKey, account.ClientSecret);
			oAuthDefinition.SetValueForKey(GenericOAuthProvider.AuthenticateUrlKey, account.AuthenticateUrl);
			oAuthDefinition.SetValueForKey(GenericOAuthProvider.TokenUrlKey, account.TokenUrl);
			oAuthDefinition.SetValueForKey(GenericOAuthProvider.LogoutUrlKey, account.LogoutUrl);
			oAuthDefinition.SetValueForKey(GenericOAuthProvider.ScopeKey, account.Scope);
			oAuthDefinition.SetValueForKey(GenericOAuthProvider.ResourceKey, account.Resource);
			oAuthDefinition.SetValueForKey(GenericOAuthProvider.AdditionalParametersKey, account.AdditionalParameters);
			return oAuthDefinition;
		}

		public static ProviderGenericOAuth FromOAuthDefinition(CPJSONObject obj)
		{
			return new ProviderGenericOAuth()
			{
				ClientId = obj.ResolveStringForKey(GenericOAuthProvider.ClientIdKey),
				ClientSecret = obj.ResolveStringForKey(GenericOAuthProvider.ClientSecretKey),
				AuthenticateUrl = obj.ResolveStringForKey(GenericOAuthProvider.AuthenticateUrlKey),
				TokenUrl = obj.ResolveStringForKey(GenericOAuthProvider.TokenUrlKey),
				LogoutUrl = obj.ResolveStringForKey(GenericOAuthProvider.LogoutUrlKey),
				Scope = obj.ResolveStringForKey(GenericOAuthProvider.ScopeKey),
				Resource = obj.ResolveStringForKey(GenericOAuthProvider.ResourceKey),
				AdditionalParameters = obj.ResolveStringForKey(GenericOAuthProvider.AdditionalParametersKey)
			};
		}

		public override CloudProviderType CloudProvider
		{
			get
			{
				return CloudProviderType.NotSet;
			}
		}

		/// <summary>
		/// Returns the authenticate URL with its last path segment removed and the trailing slash
		/// kept. For "a/b/cd" the action is "cd", so the result is Substring(0, 6 - 2) = "a/b/".
		/// When the action is empty the whole URL comes back unchanged.
		/// </summary>
		public override string GetAuthURL()
		{
			string action = this.GetAuthAction();
			return NativeStringUtility.Substring(this._authenticateUrl, 0, this._authenticateUrl.Length - action.Length);
		}

		public override string GetAuthAction()
		{
			return this.GetUrlLastComponent(this._authenticateUrl);
		}

		public override string GetTokenURL()
		{
			string action = this.GetTokenAction();
			return NativeStringUtility.Substring(this._tokenUrl, 0, this._tokenUrl.Length - action.Length);
		}

		public override string GetTokenAction()
		{
			return this.GetUrlLastComponent(this._tokenUrl);
		}

		public override string GetLogoutUrl()
		{
			return this._logoutUrl;
		}

		/// <summary>
		/// Returns the text after the last slash, or an empty string when there is no slash or the
		/// slash is the final character. For "a/b/cd" the slash is at index 3, so it takes 6 - 1 -
		/// 3 = 2 characters from index 4, giving "cd".
		/// </summary>
		private string GetUrlLastComponent(string url)
		{
			int slashIndex = NativeStringUtility.LastIndexOf(url, "/");
			if (slashIndex >= 0 && slashIndex < url.Length - 1)
			{
				return NativeStringUtility.Substring(url, slashIndex + 1, url.Length - 1 - slashIndex);
			}
			return "";
		}

		/// <summary>
		/// Adds resource first and then each key=value pair from the ampersand-separated string, so
		/// a pair named resource overwrites it. Pairs that do not split into exactly two parts are
		/// dropped: "a=1&amp;b&amp;c=x=y" adds only a = 1.
		/// </summary>
		public override void AddAdditionalAccessCodeParams(CPDictionary json)
		{
			if (this._resource != null)
			{
				json["resource"] = this._resource;
			}
			if (this._additionalParameters != null)
			{
				foreach (string parameter in NativeStringUtility.Split(this._additionalParameters, "&"))
				{
					string[] keyValue = NativeStringUtility.Split(parameter, "=");
					if (keyValue.Length == 2)
					{
						json[keyValue[0]] = keyValue[1];
					}
				}
			}
		}
	}

}
