/*
 * Configures Microsoft OAuth for SharePoint. It reports the SharePoint provider type, URL-encodes
 * parameters, and names the resource to request a token for. That resource is the Endpoint when
 * one is set, and SharePointProviderUtility.DiscoveryResource otherwise.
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
	public  class SharePointOAuthProvider : MicrosoftOAuthProvider
	{
		public string Endpoint
		{
			// This is set only through the resource constructors or from inside the assembly, for
			// example by SharePointRequestBase.CreateProvider.
			get; internal set;
		}
		public SharePointOAuthProvider(string contextId, OAuthKeys keys) : base(contextId, keys, true)
		{
		}
		public SharePointOAuthProvider(OAuthKeys keys) : base(keys, true)
		{
		}
		public override bool ShouldURLEncodeParams()
		{
			return true;
		}
		public override CloudProviderType CloudProvider
		{
			get
			{
				return CloudProviderType.SharePoint;
			}
		}
		public SharePointOAuthProvider(string contextId, OAuthKeys keys, string resource) : base(contextId, keys, true, CloudProviderType.SharePoint)
		{
			this.Endpoint = resource;
		}
		public SharePointOAuthProvider(OAuthKeys keys, string resource) : base(keys, true, CloudProviderType.SharePoint)
		{
			this.Endpoint = resource;
		}
		public override string GetResource()
		{
			if (NullHelpers.IsNull(this.Endpoint))
			{
				return SharePointProviderUtility.DiscoveryResource;
			}
			return this.Endpoint;
		}
		public override void AddAdditionalAccessCodeParams(CPDictionary json)
		{
			// select_account is always sent. The two client fields are added only when a specific
			// Endpoint is set.
			json["prompt"] = "select_account";
			if (!NullHelpers.IsNull(this.Endpoint))
			{
				json["x-client-SKU"] = "ID_NET";
				json["x-client-ver"] = "1.0.40306.1554";
			}
		}
	}
}
