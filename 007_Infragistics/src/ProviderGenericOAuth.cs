/*
 * Stores a generic OAuth provider configuration, with client credentials, endpoint URLs, scope and
 * the associated data source ids each under its own JSON key. The JSON constructor copies those
 * keys from the input, then builds a GenericOAuthTokenState from the same JSON and merges it in
 * through InitProvider. Every constructor sets "type" to "GenericOAuth" after the base constructor
 * has run.
 */
using System;
using System.Collections.Generic;

namespace Infragistics
{
	public class ProviderGenericOAuth : ProviderTokenState
	{
		public static String TypeName = "GenericOAuth";

		public ProviderGenericOAuth()
		{
			SetValueForKey("type", TypeName);
		}

		public ProviderGenericOAuth(String contextId, CPJSONObject json)
		{
			SetValueForKey("type", TypeName);

			this.Identifier = json.ResolveStringForKey("id");
			this.AccountId = json.ResolveStringForKey("accountId");
			this.ClientId = json.ResolveStringForKey("clientId");
			this.ClientSecret = json.ResolveStringForKey("clientSecret");
			this.AuthenticateUrl = json.ResolveStringForKey("authenticateUrl");
			this.TokenUrl = json.ResolveStringForKey("tokenUrl");
			this.LogoutUrl = json.ResolveStringForKey("logoutUrl");
			this.Scope = json.ResolveStringForKey("scope");
			this.Resource = json.ResolveStringForKey("resource");
			this.AdditionalParameters = json.ResolveStringForKey("additionalParameters");
			this.RedirectUri = json.ResolveStringForKey("redirectUri");
			this.AssociatedDataSourceIds = json.ResolveListForKey("associatedDataSourceIds"); 

			// The token state gets the account id read above; InitProvider then copies each key of
			// its JSON onto this object, so any key it shares with the values set above is
			// overwritten.
			var tokenState = new GenericOAuthTokenState(contextId, json);
			tokenState.RelatedAccountId = this.AccountId;

			this.UpdateWithGenericOAuthTokenState(tokenState);

		}

		public ProviderGenericOAuth(GenericOAuthTokenState tokenState) : base(tokenState)
		{
			SetValueForKey("type", TypeName);
		}

		public void UpdateWithGenericOAuthTokenState(GenericOAuthTokenState tokenState)
		{
			this.InitProvider(tokenState);
		}


		/// <summary>
		/// Reads the plain "id" key instead of ProviderTokenState's version, which returns the
		/// token state's AdditionalIdentifier.
		/// </summary>
		public override string Identifier
		{
			get
			{
				return ResolveStringForKey("id");
			}
			set
			{
				SetValueForKey("id", value);
			}
		}
		public String AccountId {
			get
			{
				return ResolveStringForKey("accountId");
			}
			set
			{
				SetValueForKey("accountId", value);
			}
		}
		public String AccountName {
			get
			{
				return ResolveStringForKey("accountName");
			}
			set
			{
				SetValueForKey("accountName", value);
			}
		}
		public String ClientId
		{
			get
			{
				return ResolveStringForKey("clientId");
			}
			set
			{
				SetValueForKey("clientId", value);
			}
		}
		public String ClientSecret
		{
			get
			{
				return ResolveStringForKey("clientSecret");
			}
			set
			{
				SetValueForKey("clientSecret", value);
			}
		}
		public String AuthenticateUrl
		{
			get
			{
				return ResolveStringForKey("authenticateUrl");
			}
			set
			{
				SetValueForKey("authenticateUrl", value);
			}
		}
		public String TokenUrl
		{
			get
			{
				return ResolveStringForKey("tokenUrl");
			}
			set
			{
				SetValueForKey("tokenUrl", value);
			}
		}
		public String LogoutUrl
		{
			get
			{
				return ResolveStringForKey("logoutUrl");
			}
			set
			{
				SetValueForKey("logoutUrl", value);
			}
		}
		public String Scope
		{
			get
			{
				return ResolveStringForKey("scope");
			}
			set
			{
				SetValueForKey("scope", value);
			}
		}
		public String Resource
		{
			get
			{
				return ResolveStringForKey("resource");
			}
			set
			{
				SetValueForKey("resource", value);
			}
		}
		public String AdditionalParameters
		{
			get
			{
				return ResolveStringForKey("additionalParameters");
			}
			set
			{
				SetValueForKey("additionalParameters", value);
			}
		}
		public String RedirectUri
		{
			get
			{
				return ResolveStringForKey("redirectUri");
			}
			set
			{
				SetValueForKey("redirectUri", value);
			}
		}
		public CPList AssociatedDataSourceIds
		{
			get
			{
				return ResolveListForKey("associatedDataSourceIds");
			}
			set
			{
				SetValueForKey("associatedDataSourceIds", value);
			}
		}

		/// <summary>
		/// Creates the list when absent and adds the id only if it is not already listed.
		/// </summary>
		public void AssociateDataSourceId(string dsId)
		{
			if (this.AssociatedDataSourceIds == null)
			{
				this.AssociatedDataSourceIds = new CPList();
			}
			if (! this.AssociatedDataSourceIds.Contains(dsId))
			{
				this.AssociatedDataSourceIds.Add(dsId);
			}
		}
		/// <summary>
		/// No-op when no list is stored.
		/// </summary>
		public void RemoveDataSourceAssociation(string uniqueDSId)
		{
			if (this.AssociatedDataSourceIds == null)
			{
				return;
			}
			this.AssociatedDataSourceIds.Remove(uniqueDSId);
		}
	}
}
