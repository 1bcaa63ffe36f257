/*
 * Supplies the QuickBooks settings: authorize at the Intuit app center with action oauth2,
 * exchange tokens at the platform's bearer endpoint, and URL-encode parameters. The static helpers
 * build API and user-info URLs and name the environment, all driven by UseSandbox. That flag is
 * fixed at false, so production hosts and the name "production" are used. AccountId recovers the
 * stored user id from serialized token-state JSON.
 */
namespace Infragistics
{
    public class QuickBooksOAuthProvider : OAuthProvider
    {
        /// <summary>
        /// Key under which QuickBooksRequests stores the environment name in the account JSON.
        /// </summary>
        public static readonly string EnvironmentProperty = "environment";
        public static readonly string EnvironmentSandbox = "sandbox";
        public static readonly string EnvironmentProduction = "production";

        private static readonly bool UseSandbox = false;
        public QuickBooksOAuthProvider(string contextId, OAuthKeys keys) :
            base(contextId, keys)
        {
        }

        public QuickBooksOAuthProvider(OAuthKeys keys) :
            base(keys)
        {
        }

        override public CloudProviderType CloudProvider
        {
            get
            {
                return CloudProviderType.QuickBooks;
            }
        }

        public override string GetAuthURL()
        {
            return "https://appcenter.intuit.com/connect/";
        }

        public override string GetAuthAction()
        {
            return "oauth2";
        }

        public override string GetTokenURL()
        {
            return "https://oauth.platform.intuit.com/oauth2/v1/tokens/";
        }

        public override string GetTokenAction()
        {
            return "bearer";
        }

        /// <summary>
        /// Returns null when parsing yields null or the loaded state has no user info. Otherwise it
        /// returns the user id, which QuickBooksRequests composes as subject|realm.
        /// </summary>
        public static string AccountId(string providerJson)
        {
            CPJSONObject tokenJson = CPJSONObject.CreateFromString(providerJson);
            if (tokenJson == null)
            {
                return null;
            }
            else
            {
                TokenState token = TokenState.LoadFromJSON(tokenJson);
                if (token.UserInfo == null)
                {
                    return null;
                }
                else
                {
                    return token.UserInfo.GetUserId();
                }
            }
        }

        /// <summary>
        /// Adds nothing beyond the base, which is empty.
        /// </summary>
        public override void AddAdditionalAccessCodeParams(CPDictionary json)
        {
            base.AddAdditionalAccessCodeParams(json);
        }

        public override bool ShouldURLEncodeParams()
        {
            return true;
        }

        public static string GetUserInfoUrl()
        {
            return UseSandbox ? "https://sandbox-accounts.platform.intuit.com/v1/openid_connect/userinfo" : "https://accounts.platform.intuit.com/v1/openid_connect/userinfo";
        }

        public static string GetBaseUrl()
        {
            return GetBaseUrl(UseSandbox);
        }

        /// <summary>
        /// For example, realm 123 gives the production API base followed by v3/company/123/.
        /// </summary>
        public static string GetRealmBaseUrl(string realmId)
        {
            return GetBaseUrl() + "v3/company/" + realmId + "/";
        }

        public static string GetBaseUrl(bool sandbox)
        {
            return sandbox ? "https://sandbox-quickbooks.api.intuit.com/" : "https://quickbooks.api.intuit.com/";
        }

        public static string GetEnvironment()
        {
            return UseSandbox ? EnvironmentSandbox : EnvironmentProduction;
        }
    }
}
