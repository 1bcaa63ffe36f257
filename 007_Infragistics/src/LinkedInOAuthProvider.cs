/*
 * Supplies LinkedIn endpoints and scopes to the shared OAuth flow, and builds a request that
 * fetches the signed-in member's profile. The advertising provider and the organic provider differ
 * only in the provider type they report and the scopes they request. The organic class reuses the
 * protected request builder by passing an instance of itself, so the request carries its own
 * provider identity. Account ids are read from the token state's additional identifier, either
 * directly or after parsing a stored provider JSON string.
 */
using System;

namespace Infragistics
{
	//**********************************************************************
	// LinkedInOAuthProvider
	//**********************************************************************

	/// <summary>
	/// Class for LinkedIn OAuth Providers
	/// </summary>
	public class LinkedInOAuthProvider : OAuthProvider
	{
        /// <summary>
        /// Base of the versioned REST API; requests built against it here also send the version
        /// header defined below.
        /// </summary>
        private static readonly string ApiBase = "https://api.linkedin.com/rest";
        private static readonly string VersionHeaderKey = "LinkedIn-Version";
        private static readonly string VersionHeaderValue = "202503";

        public LinkedInOAuthProvider(string contextId, OAuthKeys keys) : base(contextId, keys)
		{
        }
        public LinkedInOAuthProvider(OAuthKeys keys) : base(keys)
        {
        }
        public override CloudProviderType CloudProvider { get { return CloudProviderType.LinkedIn;  } }

        public override string GetAuthURL()
		{
			return "https://www.linkedin.com/oauth/v2/authorization";
		}
        public override string GetTokenURL()
        {
            return "https://www.linkedin.com/oauth/v2/accessToken";
        }

        /// <summary>
        /// Reads the extra identifier stored on the token state; tokenState is dereferenced
        /// directly, so it must not be null.
        /// </summary>
        public static string AccountId(TokenState tokenState)
        {
            return tokenState.AdditionalIdentifier;
        }

        public override string GetAuthAction()
        {
            return "";
        }

        public override string GetTokenAction()
        {
            return "";
        }

        /// <summary>
        /// Overwrites any scope already in the access-code parameters with the advertising read
        /// scopes; the organic subclass replaces this list with its own.
        /// </summary>
        public override void AddAdditionalAccessCodeParams(CPDictionary json)
        {
            json["scope"] = "r_basicprofile,r_ads,r_ads_reporting,r_organization_social";
        }

        /// <summary>
        /// Creates a provider with null keys only so the builder has one; the supplied token state
        /// is passed through unchanged.
        /// </summary>
        public static IRequest RetrieveUserDataRequest(string contextId, TokenState tokenState, RequestSuccessBlock accountSuccess, RequestErrorBlock error)
        {
            return RetrieveUserDataRequest(contextId, new LinkedInOAuthProvider(contextId, null), tokenState, accountSuccess, error);
        }

        /// <summary>
        /// Protected so subclasses can pass their own provider instance; the request targets the
        /// member endpoint, adds the version header and hands the parsed profile to accountSuccess.
        /// </summary>
        protected static IRequest RetrieveUserDataRequest(string contextId, LinkedInOAuthProvider oauthProvider, TokenState tokenState, RequestSuccessBlock accountSuccess, RequestErrorBlock error)
        {
            var builder = new HttpRequestBuilder(oauthProvider, tokenState);

            builder.SetURL(ApiBase)
                .AppendStringToURL("/me")
                .AddHeader(VersionHeaderKey, VersionHeaderValue)
                .SetJSONSuccessHandler(((CPJSONObject json) =>
                {
                    // The success block receives null as its first argument and the wrapped
                    // profile as its second.
                    accountSuccess(null, new LinkedInAccountUserInfo(json));
                }))
                .SetRequestErrorBlock(error);

            return builder.Build();
        }

        /// <summary>
        /// Parses a stored provider JSON string into a token state and reads its account id;
        /// returns null when the string does not parse.
        /// </summary>
        public static string AccountId(string providerJsonStr)
        {
            var providerJSON = CPJSONObject.CreateFromString(providerJsonStr);
            if (providerJSON == null)
            {
                return null;
            }

            var tokenState = TokenState.LoadFromJSON(providerJSON);
            return AccountId(tokenState);
        }
    }

    //**********************************************************************
    // LinkedInAccountUserInfo
    //**********************************************************************

    public class LinkedInAccountUserInfo : CloudAccountUserInfo
    {
        /// <summary>
        /// Wraps the profile JSON returned by the member endpoint; each field is read by key when
        /// requested.
        /// </summary>
        public LinkedInAccountUserInfo(CPJSONObject json) : base(json)
        {
        }

        /// <summary>
        /// Joins the localized first and last names with a single space, so a missing last name
        /// still leaves a trailing space, e.g. "Ana ".
        /// </summary>
        public override string GetDisplayName()
        {
            var firstname = ResolveStringForKey("localizedFirstName");
            var lastname = ResolveStringForKey("localizedLastName");
            return firstname + " " + lastname;
        }

        public override string GetUserId()
        {
            return ResolveStringForKey("id");
        }
    }

    //**********************************************************************
    // LinkedInOrganicOAuthProvider
    //**********************************************************************

    public class LinkedInOrganicOAuthProvider : LinkedInOAuthProvider
    {
        public LinkedInOrganicOAuthProvider(string contextId, OAuthKeys keys) : base(contextId, keys)
        {
        }
        public LinkedInOrganicOAuthProvider(OAuthKeys keys) : base(keys)
        {
        }

        public override CloudProviderType CloudProvider { get { return CloudProviderType.LinkedInOrganic; } }

        /// <summary>
        /// The organic variant requests profile, organization social and organization admin scopes
        /// instead of the advertising ones.
        /// </summary>
        public override void AddAdditionalAccessCodeParams(CPDictionary json)
        {
            json["scope"] = "r_basicprofile,r_organization_social,r_organization_admin";
        }

        /// <summary>
        /// Hides the base static method so callers of this class get a request whose provider
        /// reports LinkedInOrganic.
        /// </summary>
        public new static IRequest RetrieveUserDataRequest(string contextId, TokenState tokenState, RequestSuccessBlock accountSuccess, RequestErrorBlock error)
        {
            return LinkedInOAuthProvider.RetrieveUserDataRequest(contextId, new LinkedInOrganicOAuthProvider(contextId, null), tokenState, accountSuccess, error);
        }
    }
}
