/*
 * Exchanges an authorization code for tokens by POSTing a URL-encoded form to the provider's token
 * endpoint. The provider supplies the URL, action, client credentials and switches such as scope
 * inclusion and two-legged mode. Subclasses change the grant type, the key Code is sent under, and
 * whether redirect_uri is included, through the virtual hooks. Callers set Code and, when PKCE was
 * used, CodeVerifier before Execute. The JSON body is handed back unchanged as the result.
 */
namespace Infragistics
{
    public class OAuthGetTokenRequest : SessionRequestBase
    {
        private OAuthProvider _provider;
        /// <summary>
        /// Optional override of the provider's redirect URI. Null falls back to the provider's
        /// configured value in ResolveParams.
        /// </summary>
        private string _redirectUri;

        public OAuthGetTokenRequest(string key, OAuthProvider provider, string redirectUri, RequestSuccessBlock success, RequestErrorBlock error) :
            base(key, success, error)
        {
            _provider = provider;
            _redirectUri = redirectUri;
        }

        public OAuthProvider Provider { get { return _provider; } }

        public override bool URLEncodeParams()
        {
            return _provider.ShouldURLEncodeParams();
        }

        public virtual string Code { get; set; }

        /**
	         * "Proof Key for Code Exchange" challenge. See https://tools.ietf.org/html/rfc7636
	         */
        public string CodeVerifier { get; set; }

        virtual public string ResolveGrantType()
        {
            return "authorization_code";
        }

        virtual public string ResolveCodeKey()
        {
            return "code";
        }

        virtual public bool ShouldIncludeScope()
        {
            return _provider.ShouldIncludeScopeInGetTokenRequest();
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }

        public override SessionContentType ResolveContentType()
        {
            return SessionContentType.URLEncodeForm;
        }

        public override bool ParamsInRequestURL()
        {
            return Provider.IsTwoLegged();
        }

        public override string ResolveBaseURL()
        {
            return _provider.GetTokenURL();
        }

        public override string ResolveAction()
        {
            return _provider.GetTokenAction();
        }

        public override CPDictionary ResolveParams()
        {
            CPDictionary paramList = new CPDictionary();
            OAuthProvider provider = _provider;
            // Code goes under the key from ResolveCodeKey, so the refresh subclass reuses this
            // list to send a refresh token. A null Code, as in a two-legged refresh, leaves the
            // entry out.
            if (Code != null)
            {
                paramList[ResolveCodeKey()] = Code;
            }
            if (CodeVerifier != null)
            {
                paramList["code_verifier"] = CodeVerifier;
            }
            paramList["client_id"] = provider.GetClientID();
            if (SupportsRedirect)
            {
                string redirect = _redirectUri == null ? provider.GetRedirectURI() : _redirectUri;
                if (redirect != null)
                {
                    paramList["redirect_uri"] = redirect;
                }
            }
            paramList["grant_type"] = ResolveGrantType();

            if (provider.GetResource() != null)
            {
                paramList["resource"] = provider.GetResource();
            }

            // Scope is sent only when the provider asks for it, and the refresh subclass always
            // turns it off.
            if (ShouldIncludeScope())
            {
                paramList["scope"] = provider.GetScope();
            }

            if (provider.GetClientSecret() != null)
            {
                // This doesn't seem like the correct way to use a client secret. This should be using OAuth 2.0 Basic or else not be recieved on the client (key signing, or otherwise). Leaving for compat reasons
                //      https://tools.ietf.org/html/rfc6749#section-2.3.1
                paramList["client_secret"] = provider.GetClientSecret();
            }

            return paramList;
        }

        /// <summary>
        /// Subclasses return false to drop redirect_uri from the form entirely.
        /// </summary>
        protected virtual bool SupportsRedirect
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// No Token is built here; FoundToken in the login request and the refresh subclass's
        /// Success build it from this JSON.
        /// </summary>
        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return response;
        }
    }
}
