/*
 * Builds the admin-consent variant of the browser login. It reuses the whole OAuthLoginRequest
 * flow but points it at the Microsoft provider's admin login URL with the "adminconsent" action,
 * and sends only the client id, the redirect URI and an optional state.
 */
namespace Infragistics
{
    public class AdminLoginRequest : OAuthLoginRequest, OAuthLoginWebRequestDelegate
    {
        public AdminLoginRequest(string key, object webview, OAuthProvider provider, RequestSuccessBlock success, RequestErrorBlock error) :
            base(key, webview, provider, success, error)
        {
        }

        public override string ResolveBaseURL()
        {
            // The cast throws InvalidCastException unless the request was built with a
            // MicrosoftOAuthProvider.
            return ((MicrosoftOAuthProvider)AuthProvider).GetAdminLoginUrl();
        }

        public override string ResolveAction()
        {
            return "adminconsent";
        }

        /// <summary>
        /// Replaces the base parameter set entirely, so no response_type, scope, login hint or PKCE
        /// challenge is sent. State is added only when the keys supply one.
        /// </summary>
        public override CPDictionary ResolveParams()
        {
            CPDictionary paramList = new CPDictionary();
            OAuthProvider provider = AuthProvider;
            paramList["client_id"] = provider.GetClientID();
            paramList["redirect_uri"] = provider.GetRedirectURI();
            string state = provider.GetState();
            if (state != null)
            {
                paramList["state"] = state;
            }
            return paramList;
        }
    }
}
