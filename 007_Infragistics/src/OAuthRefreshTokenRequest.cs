/*
 * Refreshes a stored token by reusing the get-token request. It sends the refresh token as Code
 * under refresh_token with grant type refresh_token. Two-legged providers instead get no code and
 * grant type client_credentials over GET. On success it replaces the TokenState's token and
 * notifies the OAuth delegate, then the base success, then the token-state callback; on error it
 * calls the base error, then the callback. The base is built without success or error blocks or a
 * redirect override.
 */
namespace Infragistics
{
    public class OAuthRefreshTokenRequest : OAuthGetTokenRequest
    {
        private OAuthTokenStateCallback _tokenStateCallback;
        private OAuthDelegate _oauthDelegate;
        private TokenState _state;

        /// <summary>
        /// Uses the delegate registered for the state's context id.
        /// </summary>
        public OAuthRefreshTokenRequest(string key, TokenState state, OAuthProvider provider, OAuthTokenStateCallback callback) :
        this(key, state, provider, RequestDelegateManager.Utility(state.ContextId).OAuthDelegate, callback)
        {
        }

        public OAuthRefreshTokenRequest(string key, TokenState state, OAuthProvider provider, OAuthDelegate oauthDelegate, OAuthTokenStateCallback callback) :
            base(key, provider, null, null, null)
        {
            _state = state;
            Code = provider.IsTwoLegged() ? null : _state.Token.GetRefreshToken(); // For two legged, we don't need any params (not even the refresh token since we can just refetch with the key:secret)
            _oauthDelegate = oauthDelegate;
            _tokenStateCallback = callback;
        }

        public override string ResolveGrantType()
        {
            return Provider.IsTwoLegged() ? "client_credentials" : "refresh_token";
        }

        /// <summary>
        /// A provider can drop redirect_uri from refresh calls; otherwise the get-token default of
        /// including it applies.
        /// </summary>
        protected override bool SupportsRedirect
        {
            get {
                if (Provider.SupportsRedirectForRefreshToken == false)
                {
                    return false;
                }
                else
                {
                    return base.SupportsRedirect;
                }
            }
        }

        public override string ResolveCodeKey()
        {
            return "refresh_token";
        }

        public override bool ShouldIncludeScope()
        {
            return false;
        }

        /// <summary>
        /// Two-legged refresh uses GET, and ordinary refresh keeps the inherited POST.
        /// </summary>
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            if (Provider.IsTwoLegged())
            {
                return SessionHTTPMethod.GET;
            }
            else
            {
                return base.ResolveHTTPMethod();
            }
        }

        public override void Success(object obj)
        {
            Token token = new Token((CPJSONObject)obj);
            // The state holds this same Token object, so the refresh_token patch below is visible
            // through it.
            _state.Token = token;
            // For two-legged providers Code is null, so the copied value is null too.
            if (token.GetRefreshToken() == null)
            {
                token.SetValueForKey("refresh_token", Code);    // Keep previous refresh token if not provided
            }
            if (_oauthDelegate != null)
            {
                _oauthDelegate.TokenStateUpdated(_state);
            }
            
            base.Success(obj);

            if (_tokenStateCallback != null)
            {
                _tokenStateCallback.FoundTokenState(_state);
            }
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
            if (_tokenStateCallback != null)
            {
                _tokenStateCallback.TokenStateError(message);
            }
        }
    }
}
