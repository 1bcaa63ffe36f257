
/*
 * Stores the ReportPlus provider entry. Initialize, run by both constructors, writes "type" and
 * the ReportPlus provider value, and adds an empty list under "oauthProviders" only when that key
 * is missing, so a list loaded from JSON is kept.
 */
namespace Infragistics
{
	public class ProviderReportPlus : ProviderBase
	{
		public static readonly string OAUTH_PROVIDERS_KEY = "oauthProviders";

		public static string TypeName = "ReportPlus";

		public ProviderReportPlus(CPJSONObject json) : base(json)
		{
			Initialize();
		}
		public ProviderReportPlus()
		{
			Initialize();
		}

		private void Initialize()
		{
			this.SetValueForKey("type", TypeName);
			this.Provider = CloudProviderType.ReportPlus;
			if (!ContainsKey(OAUTH_PROVIDERS_KEY))
			{
				this.SetValueForKey(OAUTH_PROVIDERS_KEY, new CPList());
			}
		}

		/// <summary>
		/// The setter replaces the whole stored list.
		/// </summary>
		public CPList OAuthProviders
		{
			get
			{
				return ResolveListForKey(OAUTH_PROVIDERS_KEY);
			}
			set
			{
				this.SetValueForKey(OAUTH_PROVIDERS_KEY, value);
			}
		}
		
		protected override ActivityTrackingBackingStore CreateNewBackingStoreObject(CPJSONObject json)
		{
			return new ProviderReportPlus(json);
		}

		protected override ActivityTrackingBackingStore CreateNewBackingStoreObjectWithId(string identifier)
		{
			return new ProviderReportPlus() { Identifier = identifier };
		}

	}
}
