
/*
 * Base for API calls that authenticate with a bearer token. It adds the access token as the
 * Authorization value and resolves its provider lazily through the abstract ResolveProvider.
 * Before running, it checks whether the token must be refreshed. When a refresh is needed, Execute
 * passes itself to TokenState.RefreshToken instead of running the request; otherwise it defers to
 * the session request. 401 and 403 errors with no specific type are marked NeedsOAuthorize.
 */
namespace Infragistics
{
    public abstract class OAuthRequestBase : SessionRequestBase, IOAuthRequest
    {
        private OAuthProvider _provider;
        private TokenState    _tokenState;

        public OAuthRequestBase(string key, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) :
            base(key, success, error)
        {
            _tokenState = token;
        }

        public OAuthRequestBase(string contextId, string key, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) :
            base(contextId, key, success, error)
        {
            _tokenState = token;
        }

        public OAuthRequestBase(
            string key,
            TokenState token,
            RequestSuccessBlock success,
            RequestErrorBlock error,
            SessionRequestProgressUpdateBlock progress,
            SessionRequestFileDownloadedBlock downloaded) :
            base(null, key, success, error, progress, downloaded)
        {
            _tokenState = token;
        }

        public OAuthRequestBase(
            string contextId,
            string key,
            TokenState token,
            RequestSuccessBlock success,
            RequestErrorBlock error,
            SessionRequestProgressUpdateBlock progress,
            SessionRequestFileDownloadedBlock downloaded) :
            base(contextId, key, success, error, progress, downloaded)
        {
            _tokenState = token;
        }

        protected abstract OAuthProvider ResolveProvider(string contextId, TokenState token);

        /// <summary>
        /// Resolved on first use and cached. A null result is not cached, so ResolveProvider runs
        /// again on the next access.
        /// </summary>
        public OAuthProvider Provider
        {
            get
            {
                if (_provider == null)
                {
                    _provider = ResolveProvider(ContextId, _tokenState);
                }
                return _provider;
            }
        }

        public TokenState TokenState
        {
            get
            {
                return _tokenState;
            }
            set
            {
                _tokenState = value;
            }
        }

        /// <summary>
        /// Without a token state no Authorization is sent. For example, access token abc gives
        /// "Bearer abc".
        /// </summary>
        public override string ResolveAuthorization()
        {
            if (_tokenState == null)
            {
                return null;
            }
            else
            {
                return "Bearer " + _tokenState.Token.GetAccessToken();
            }
        }

        public override void Execute()
        {
            // Elevated requests without admin consent always go to RefreshToken with true,
            // whatever the token's expiry.
            if (RequireElevatedPermissions() && !HasAdminConsent())
            {
                TokenState.RefreshToken(this, true);
            }
            else
            {
                // Refresh only when a token exists and has expired, and the provider is unknown or
                // allows the refresh_token grant. A provider that disallows it gets the expired
                // token sent as is.
                bool shouldRefresh = (_tokenState != null && _tokenState.Token.isExpired()
                    && (Provider == null || Provider.SupportsRefreshTokenGrantType));

                if (shouldRefresh)
                {
                    _tokenState.RefreshToken(this, HasAdminConsent());
                }
                else
                {
                    base.Execute();
                }
            }
        }

        public virtual bool HasAdminConsent()
        {
            return false;
        }

        public virtual bool RequireElevatedPermissions()
        {
            return false;
        }

        public override bool URLEncodeParams()
        {
            OAuthProvider provider = Provider;
            // With no provider, parameters are not URL-encoded.
            return provider != null && provider.ShouldURLEncodeParams();
        }

        public override object ProcessStringResponse(string response)
        {
            return response;
        }

        public override void Error(CloudError error)
        {
            // Only untyped errors are reclassified, so a type set elsewhere is kept.
            if (error.ErrorType == CloudErrorType.NoType && 
                (error.ErrorCode == 401 /*authorization error*/ || error.ErrorCode == 403/*forbidden*/)
               )
            {
                error.ErrorType = CloudErrorType.NeedsOAuthorize;
            }
            base.Error(error);
        }
    }
}
