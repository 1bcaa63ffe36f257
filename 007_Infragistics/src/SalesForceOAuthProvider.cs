/*
 * Supplies the fixed SalesForce OAuth endpoints and login options to the shared OAuthProvider
 * logic.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Xml.Serialization;
using System.Runtime;
using System.Web;
using StringBuilder = System.Text.StringBuilder;
using DateTime = System.DateTime;
using Console = System.Console;

namespace Infragistics
{
	public  class SalesForceOAuthProvider : OAuthProvider
	{
		public SalesForceOAuthProvider(string contextId, OAuthKeys keys) : base(contextId, keys)
		{
		}
		public SalesForceOAuthProvider(OAuthKeys keys) : base(keys)
		{
		}
		public override string GetAuthURL()
		{
			// Authorization and token requests share the same base address.
			return "https://login.salesforce.com/services/oauth2/";
		}
		public override string GetTokenURL()
		{
			return "https://login.salesforce.com/services/oauth2/";
		}
		/// <summary>
		/// This is static so the revoke address can be read without creating a provider;
		/// GetLogoutUrl returns the same value.
		/// </summary>
		public static string ProviderLogoutUrl
		{
			get
			{
				return "https://login.salesforce.com/services/oauth2/revoke";
			}
		}
		public override string GetLogoutUrl()
		{
			return ProviderLogoutUrl;
		}
		public override void AddAdditionalAccessCodeParams(CPDictionary json)
		{
			// The OpenID Connect prompt=login value asks the login page to request credentials
			// again even when a session already exists.
			json["prompt"] = "login";
		}
		public override CloudProviderType CloudProvider
		{
			get
			{
				return CloudProviderType.SalesForce;
			}
		}
	}
}
