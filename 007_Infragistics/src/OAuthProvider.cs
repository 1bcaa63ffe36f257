/*
 * Base for per-service OAuth settings. It stores the client keys and an optional context id and
 * exposes them through getters. Its virtual members carry the defaults the request classes
 * consult: action "authorize", token action "token", a token URL equal to the auth URL, no
 * resource, response mode or logout URL, no URL encoding, and no scope in token requests.
 * Subclasses supply the auth URL and cloud provider type and override whichever defaults differ.
 */
namespace Infragistics
{
    public abstract class OAuthProvider
    {
        /// <summary>
        /// Public static and assignable, so changing it changes the default token action for every
        /// provider.
        /// </summary>
        public static string TokenAction = "token";

        private OAuthKeys _keys;
        private string _contextId;

        public abstract string GetAuthURL();

        public abstract CloudProviderType CloudProvider {
            get;
        }

        public OAuthProvider(string contextId, OAuthKeys keys)
        {
            _contextId = contextId;
            _keys = keys;
        }

        public OAuthProvider(OAuthKeys keys) :
            this(null, keys)
        {
        }

        public OAuthKeys Keys { get { return _keys; } }

        public string ContextId { get { return _contextId; } }

        /// <summary>
        /// The token overload defers to the parameterless one, so overriding either is enough to
        /// supply a logout URL.
        /// </summary>
        virtual public string GetLogoutUrl(Token token)
        {
            return GetLogoutUrl();
        }

        virtual public string GetLogoutUrl()
        {
            return null;
        }

        /// <summary>
        /// These key getters read straight from Keys, which must be non-null when they are called.
        /// </summary>
        public string GetClientID()
        {
            return Keys._clientID;
        }

        public string GetClientSecret()
        {
            return Keys._clientSecret;
        }

        public string GetRedirectURI()
        {
            return Keys._redirectURL;
        }

        public virtual bool SupportsRedirectForRefreshToken   {
            get
            {
                return true;
            }
        }

        public string GetScope()
        {
            return Keys._scope;
        }

        public string GetState()
        {
            return Keys._state;
        }

        virtual public void AddAdditionalAccessCodeParams(CPDictionary json)
        {

        }

        virtual public string GetTokenAction()
        {
            return OAuthProvider.TokenAction;
        }

        virtual public string GetAuthAction()
        {
            return "authorize";
        }

        virtual public string GetResource()
        {
            return null;
        }

        virtual public string GetResponseMode()
        {
            return null;
        }

        virtual public bool ShouldIncludeScopeInGetTokenRequest()
        {
            return false;
        }

        virtual public string GetTokenURL()
        {
            return GetAuthURL();
        }

        virtual public bool ShouldURLEncodeParams()
        {
            return false;
        }

        // Two legged tokens means clientid:secret sent as basic authorization header
        virtual public bool IsTwoLegged()
        {
            return false;
        }

        /// <summary>
        /// True switches OAuthLoginRequest to the system browser with a local loopback listener.
        /// </summary>
        virtual public bool IsLoopbackRedirectRequired()
        {
            return false;
        }

        /// <summary>
        /// False makes OAuthRequestBase send requests with an expired token instead of refreshing
        /// it.
        /// </summary>
        public virtual bool SupportsRefreshTokenGrantType
        {
            get
            {
                return true;
            }
        }
    }
}
