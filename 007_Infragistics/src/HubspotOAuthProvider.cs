/*
 * Supplies the fixed HubSpot OAuth authorization and token endpoints and reports the HubSpot
 * provider type. The keys, with or without a context id, go straight to the OAuthProvider base.
 */
namespace Infragistics
{
	public class HubspotOAuthProvider : OAuthProvider
	{
		public HubspotOAuthProvider(string contextId, OAuthKeys keys)
			: base(contextId, keys)
		{
		}

		public HubspotOAuthProvider(OAuthKeys keys)
			: base(keys)
		{
		}

		public override string GetAuthURL()
		{
			return "https://app.hubspot.com/oauth/";
		}

		public override string GetTokenURL()
		{
			return "https://api.hubapi.com/oauth/v1/";
		}

		public override Infragistics.CloudProviderType CloudProvider
		{
			get
			{
				return Infragistics.CloudProviderType.HubSpot;
			}
		}
	}
}
