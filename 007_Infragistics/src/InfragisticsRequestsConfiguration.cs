/*
 * Holds one set of endpoint and client settings as JSON. Each string property reads and writes one
 * fixed key of the underlying object, so the settings live in that JSON. The static accessors of
 * InfragisticsAPIRequestBase read from whichever instance is assigned to CurrentConfiguration. The
 * last two members are plain fields outside the JSON.
 */
namespace Infragistics
{
	// Container of endpoint settings held as a JSON object
	public class InfragisticsRequestsConfiguration : CPJSONObject
	{
		/// <summary>
		/// Builds on the given object's JSONObject, so json must not be null.
		/// </summary>
		public InfragisticsRequestsConfiguration(CPJSONObject json)
			: base(json.JSONObject)
		{
		}

		public InfragisticsRequestsConfiguration()
			: base()
		{
		}

		public string Key
		{
			get
			{
				return this.ResolveStringForKey("key");
			}
			set
			{
				this.SetValueForKey("key", value);
			}
		}

		public string Title
		{
			get
			{
				return this.ResolveStringForKey("title");
			}
			set
			{
				this.SetValueForKey("title", value);
			}
		}

		/// <summary>
		/// Host for both the service API, which appends "/api/", and the demo token endpoints.
		/// </summary>
		public string BaseServiceFabricURL
		{
			get
			{
				return this.ResolveStringForKey("baseServiceFabricURL");
			}
			set
			{
				this.SetValueForKey("baseServiceFabricURL", value);
			}
		}

		/// <summary>
		/// Read through InfragisticsAPIRequestBase.BaseAuthenticationURL. It forms the connect and
		/// endsession URLs of the Infragistics OAuth provider and the default base URL of
		/// InfragisticsRequestBase.
		/// </summary>
		public string BaseAuthenticationURL
		{
			get
			{
				return this.ResolveStringForKey("baseAuthenticationURL");
			}
			set
			{
				this.SetValueForKey("baseAuthenticationURL", value);
			}
		}

		/// <summary>
		/// Read by InfragisticsAPIRequestBase.BaseAPIUrl, which InfragisticsGetToken uses as its
		/// host.
		/// </summary>
		public string BaseAuthenticationAPIURL
		{
			get
			{
				return this.ResolveStringForKey("baseAuthenticationAPIURL");
			}
			set
			{
				this.SetValueForKey("baseAuthenticationAPIURL", value);
			}
		}

		public string AuthenticationClientId
		{
			get
			{
				return this.ResolveStringForKey("authenticationClientId");
			}
			set
			{
				this.SetValueForKey("authenticationClientId", value);
			}
		}

		public string AuthenticationClientSecrect
		{
			get
			{
				return this.ResolveStringForKey("authenticationClientSecrect");
			}
			set
			{
				this.SetValueForKey("authenticationClientSecrect", value);
			}
		}

		public string NotificationsURL
		{
			get
			{
				return this.ResolveStringForKey("notificationsURL");
			}
			set
			{
				this.SetValueForKey("notificationsURL", value);
			}
		}

		public string MaintenanceURL
		{
			get
			{
				return this.ResolveStringForKey("maintenanceURL");
			}
			set
			{
				this.SetValueForKey("maintenanceURL", value);
			}
		}

		/// <summary>
		/// The property name differs from its JSON key, customerPortalUrl, so stored settings must
		/// use that key.
		/// </summary>
		public string BaseCustomerPortalURL
		{
			get
			{
				return this.ResolveStringForKey("customerPortalUrl");
			}
			set
			{
				this.SetValueForKey("customerPortalUrl", value);
			}
		}

		/// <summary>
		/// Likewise stored under marketingUrl rather than under a name matching the property.
		/// </summary>
		public string BaseMarketingURL
		{
			get
			{
				return this.ResolveStringForKey("marketingUrl");
			}
			set
			{
				this.SetValueForKey("marketingUrl", value);
			}
		}

		/// <summary>
		/// Property and key differ here too; the value lives under clarityTag.
		/// </summary>
		public string MicrosoftClarityTagId
		{
			get
			{
				return this.ResolveStringForKey("clarityTag");
			}
			set
			{
				this.SetValueForKey("clarityTag", value);
			}
		}

		public string DriftTagId
		{
			get
			{
				return this.ResolveStringForKey("driftTag");
			}
			set
			{
				this.SetValueForKey("driftTag", value);
			}
		}

		public string AppleAppId
		{
			get
			{
				return this.ResolveStringForKey("appleAppId");
			}
			set
			{
				this.SetValueForKey("appleAppId", value);
			}
		}

		public string GooglePickerClientId
		{
			get
			{
				return this.ResolveStringForKey("googlePickerClientId");
			}
			set
			{
				this.SetValueForKey("googlePickerClientId", value);
			}
		}

		public string GooglePickerAPIKey
		{
			get
			{
				return this.ResolveStringForKey("googlePickerAPIKey");
			}
			set
			{
				this.SetValueForKey("googlePickerAPIKey", value);
			}
		}

		public string GooglePickerAppId
		{
			get
			{
				return this.ResolveStringForKey("googlePickerAppId");
			}
			set
			{
				this.SetValueForKey("googlePickerAppId", value);
			}
		}

		/// <summary>
		/// A plain field not backed by the JSON, so it is neither read from nor written to the
		/// underlying object, and it stays null unless assigned.
		/// </summary>
		public CPList DeprecatedBaseUrls;

		/// <summary>
		/// Also a plain field, starting false regardless of the JSON content.
		/// </summary>
		public bool SupportsDirectTokenSignIn = false;
	}
}
