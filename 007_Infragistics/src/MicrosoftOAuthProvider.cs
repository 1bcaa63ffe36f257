/*
 * Configures the shared OAuth flow for Microsoft sign-in, choosing between two authorization
 * endpoint styles with a flag fixed at construction. The same flag decides whether a resource is
 * sent: only the non-v2.0 style names the Graph resource, while the v2.0 style returns none. The
 * reported provider type comes from the constructor and defaults to Microsoft, so one class serves
 * several Microsoft-backed provider types.
 */
namespace Infragistics
{
    //**********************************************************************
    // MicrosoftOAuthProvider
    //**********************************************************************

    /// <summary>
    /// Class for Microsoft OAuth Providers
    /// </summary>
    public class MicrosoftOAuthProvider : OAuthProvider
    {
        /// <summary>
        /// Fixed at construction; when true, the endpoint without the v2.0 segment is used and a
        /// Graph resource is supplied.
        /// </summary>
        private bool _useAzure;
        /// <summary>
        /// The value CloudProvider reports, letting this class stand in for other Microsoft
        /// provider kinds.
        /// </summary>
        private CloudProviderType _subProviderType;

        public MicrosoftOAuthProvider(string contextId, OAuthKeys keys, bool useAzure) : base(contextId, keys)
        {
            _useAzure = useAzure;
            _subProviderType = CloudProviderType.Microsoft;
        }
        public MicrosoftOAuthProvider(string contextId, OAuthKeys keys, bool useAzure, CloudProviderType subProviderType) : base(contextId, keys)
        {
            _useAzure = useAzure;
            _subProviderType = subProviderType;
        }
        public MicrosoftOAuthProvider(OAuthKeys keys, bool useAzure) : base(keys)
        {
            _useAzure = useAzure;
            _subProviderType = CloudProviderType.Microsoft;

        }
        public MicrosoftOAuthProvider(OAuthKeys keys, bool useAzure, CloudProviderType subProviderType) : base(keys)
        {
            _useAzure = useAzure;
            _subProviderType = subProviderType;
        }

        public override string GetAuthURL()
        {
            if (_useAzure)
            {
                return "https://login.microsoftonline.com/common/oauth2/";
            }
            else
            {
                return "https://login.microsoftonline.com/common/oauth2/v2.0/";
            }
        }

        public override string GetResource()
        {
            if (_useAzure)
            {
                return "https://graph.microsoft.com/";
            }
            return null;
        }

        public override void AddAdditionalAccessCodeParams(CPDictionary json)
        {
            // Asks the sign-in page to show the account picker on each authorization.
            json["prompt"] = "select_account";
        }

        public override string GetResponseMode()
        {
            return "query";
        }

        public override bool ShouldIncludeScopeInGetTokenRequest()
        {
            return true;
        }

        /// <summary>
        /// Static so a logout address is available without a provider instance; GetLogoutUrl
        /// returns the same value.
        /// </summary>
        public static string ProviderLogoutUrl
        {
            get { return "https://login.microsoftonline.com/logout.srf"; }
        }

        public override string GetLogoutUrl()
        {
            return ProviderLogoutUrl;
        }
        /// <summary>
        /// Returns the tenant-common root, without the oauth2 path used by GetAuthURL.
        /// </summary>
        public string GetAdminLoginUrl()
        {
            return "https://login.microsoftonline.com/common/";
        }
        public override bool ShouldURLEncodeParams()
        {
            return true;
        }

        public override CloudProviderType CloudProvider { get { return _subProviderType; } }
    }
}
