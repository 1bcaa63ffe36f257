/*
 * Common base for SharePoint REST calls. It turns the site path into the _api base URL and creates
 * a SharePointOAuthProvider whose resource is read from the token's "resource" field. Subclasses
 * set SitePath from the token's endpoint in their constructors.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Xml.Serialization;
using System.Runtime;
using System.Web;
using DateTime = System.DateTime;
using StringBuilder = System.Text.StringBuilder;
using Console = System.Console;

namespace Infragistics
{
	public abstract class SharePointRequestBase : OAuthRequestBase
	{
		public string SitePath
		{
			get; set;
		}
		public SharePointRequestBase(string contextId, string key, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, key, token, success, error)
		{
		}
		public SharePointRequestBase(string contextId, string key, TokenState token, RequestSuccessBlock success, RequestErrorBlock error, SessionRequestProgressUpdateBlock progress, SessionRequestFileDownloadedBlock downloaded) : base(contextId, key, token, success, error, progress, downloaded)
		{
		}
		public override string ResolveBaseURL()
		{
			if (NativeStringUtility.EndsWith(this.SitePath, "/"))
			{
				return NullHelpers.ToStringOrEmpty(this.SitePath) + "_api";
			}
			return NullHelpers.ToStringOrEmpty(this.SitePath) + "/_api";
		}
		protected override OAuthProvider ResolveProvider(string contextId, TokenState token)
		{
			return SharePointRequestBase.CreateProvider(contextId, token);
		}
		protected string AdditionalIdentifier
		{
			get
			{
				// Returns null when there is no token state, so callers must handle a missing
				// identifier.
				if (NullHelpers.IsNull(base.TokenState))
				{
					return null;
				}
				return base.TokenState.AdditionalIdentifier;
			}
		}
		public static SharePointOAuthProvider CreateProvider(string contextId, TokenState token)
		{
			SharePointOAuthProvider provider = new SharePointOAuthProvider(contextId, token.ProviderKeys);
			if (!NullHelpers.IsNull(token))
			{
				// Copying the resource lets GetResource target this token's site instead of the
				// discovery resource.
				provider.Endpoint = ((CPJSONObject)token.Token).ResolveStringForKey("resource");
			}
			return provider;
		}
	}
}
