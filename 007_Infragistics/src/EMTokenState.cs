/*
 * EMTokenState is a TokenState whose refresh requests come from an EMTokenStateRefreshFactory,
 * resolved per context through CPContextManager unless a factory is passed in. The factory builds
 * an InfragisticsRefreshTokenRequest with two handlers. On success, the handler copies the access
 * token and expiration into the token state and reports success. On error, the other handler
 * reports the failure. ResolveKeys obtains OAuth keys from the context's OAuth delegate.
 */
namespace Infragistics
{
	/// <summary>
	/// EMTokenState
	/// </summary>
	public class EMTokenState : TokenState
	{

        /// <summary>
        /// EMTokenState
        /// </summary>
        public EMTokenState() : base(EMTokenStateRefreshFactory.Instance())
        {
        }

        /// <summary>
        /// EMTokenState
        /// </summary>
        /// <param name="contextId"></param>
        public EMTokenState(string contextId) : base(EMTokenStateRefreshFactory.Instance(contextId))
        {
        }

        /// <summary>
        /// EMTokenState
        /// </summary>
        /// <param name="contextId"></param>
        /// <param name="requestFactory"></param>
        public EMTokenState(string contextId, IRequestFactory requestFactory) : base(requestFactory)
        {
        }
    }

    public class EMTokenStateRefreshFactory : IRequestFactory
    {
        public const string ContextManagerKey = "EMTokenStateRefreshFactory";

        private string _contextId;

		/// <summary>
		/// Instance
		/// </summary>
		public static EMTokenStateRefreshFactory Instance()
		{
			return Instance(null);
		}

		/// <summary>
		/// Instance
		/// </summary>
		public static EMTokenStateRefreshFactory Instance(string contextId)
		{
			// Returns the factory registered under ContextManagerKey for this context; the
			// explicit cast throws if a different type is registered there.
			return (EMTokenStateRefreshFactory)CPContextManager.ResolveManager(contextId, ContextManagerKey);
		}

		/// <summary>
		/// Instance
		/// </summary>
		public EMTokenStateRefreshFactory(string contextId)
		{
            // Kept so ResolveKeys can find the delegate manager for the same context.
            this._contextId = contextId;
		}
		
        /// <summary>
        /// ContextId
        /// </summary>
        public string ContextId
        {
            get { return _contextId; }
        }

        public IRequest CreateRefreshRequest(TokenState tokenState, OAuthProvider provider, OAuthTokenStateCallback callback, bool elevated)
		{
            // The cast throws InvalidCastException when a token state of another type is passed
            // in.
            EMTokenState infragisticsTokenState = (EMTokenState)tokenState;

            RequestSuccessBlock operation = delegate(RequestBase req, object responseObj) {
                CPJSONObject jsonObject = (CPJSONObject)responseObj;
                if (jsonObject != null)
                {
                    // Some responses wrap the token in "content", for example
                    // {"content":{"access_token":"a"}} uses the inner object, while {"content":{}}
                    // keeps the outer one.
                    if (jsonObject.ContainsKey("content"))
                    {
                        CPJSONObject content = jsonObject.ResolveJSONForKey("content");
                        if (content.ContainsKey("access_token"))
                        {
                            jsonObject = content;
                        }
                    }

                    // Keys absent from the response leave the existing token values as they were.
                    if (jsonObject.ContainsKey("access_token"))
                    {
                        tokenState.Token.SetAccessToken(jsonObject.ResolveStringForKey("access_token"));
                    }

                    if (jsonObject.ContainsKey("expiration_time"))
                    {
                        tokenState.Token.SetExpirationTime(jsonObject.ResolveObjectForKey("expiration_time"));
                    }

                    // Reached for any non-null response, even one with neither key; a null
                    // response triggers neither RefreshSuccess nor RefreshError.
                    tokenState.RefreshSuccess();
                    // When the callback is the token state itself, it hears only through
                    // RefreshSuccess; any other callback also gets FoundTokenState.
                    if ((callback != null) && (tokenState != callback))
                    {
                        callback.FoundTokenState(tokenState);
                    }
                }
            };

            RequestErrorBlock errorBlock = delegate(RequestBase req, CloudError error) {
                tokenState.RefreshError(error);
                if ((callback != null) && (tokenState != callback))
                {
                    callback.TokenStateError(error);
                }
            };

            // Carries the provider's context id, the token state's AdditionalIdentifier and the
            // elevated flag.
            return new InfragisticsRefreshTokenRequest(provider.ContextId, tokenState.AdditionalIdentifier, elevated, operation, errorBlock);
		}

        /// <summary>
        /// ResolveKeys
        /// </summary>
        /// <param name="cloudProviderType"></param>
        public OAuthKeys ResolveKeys(CloudProviderType cloudProviderType)
        {
            if (RequestDelegateManager.Utility(ContextId).OAuthDelegate == null)
            {
	            // Without an OAuth delegate, a keys object with all five values null is returned
	            // instead of throwing.
	            return new OAuthKeys(null, null, null, null, null);
            }
            return RequestDelegateManager.Utility(ContextId).OAuthDelegate.ResolveKeys(cloudProviderType);
		}
	}
}
