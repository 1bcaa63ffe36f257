/*
 * Finishes a SharePoint OAuth sign-in once a token response has arrived. FoundToken either uses
 * the provider's known site endpoint or first discovers it and refreshes the token for that site.
 * It then runs a chain of requests: account info from the ID token, the site title, and the
 * current SharePoint user. Each step stores its result on the same TokenState, and the last one
 * hands that TokenState to the base success handler. Any failure goes to Error and ends the chain.
 */
namespace Infragistics
{
	public class SharePointLoginRequest : OAuthLoginRequest
    {
        public SharePointLoginRequest(
			string key,
			object webview,
			OAuthProvider provider, 
			RequestSuccessBlock success,
			RequestErrorBlock error)
			: base(key, webview, provider, success, error)
		{ }

		public override void FoundToken(OAuthGetTokenRequest request, CPJSONObject response)
		{
            Token first_token = this.CreateToken(response);
            TokenState initialTokenState = new TokenState();
            initialTokenState.Token = first_token;
            initialTokenState.Provider = AuthProvider.CloudProvider;

            // A provider that already has an endpoint skips discovery; both paths end in
            // GetAccountInfo, which reads the profile from the first token.
            if (((SharePointOAuthProvider)this.AuthProvider).Endpoint != null)
            {
                this.GetAccountInfo(initialTokenState, initialTokenState.Token);
            }
            else
            {
                this.DiscoverRootUrlAndGetAccess(first_token, request.Code, new TokenRecievedBlock((TokenState spTokenState) => {
                    this.GetAccountInfo(initialTokenState, spTokenState.Token);
                }), new RequestErrorBlock((RequestBase r, CloudError e) => {
                    this.Error(e);
                })).Execute();
                
            }
		}

        IRequest DiscoverRootUrlAndGetAccess(Token token, string code, TokenRecievedBlock success, RequestErrorBlock error)
        {
            TokenState ts = new TokenState();
            ts.Token = token;
            ts.Provider = CloudProviderType.SharePoint;

            return HttpRequestBuilder.Create(this.AuthProvider, ts)
                .SetURL(SharePointProviderUtility.DiscoveryResource + "/v1.0/sites/root/sharepointIds/siteUrl")
                .SetTimeout(-1)
                .SetSuccessHandler(new ObjectBlock((object o) => {
                    // The site URL is read from the 'value' field; a reply without it reports an
                    // error and goes no further.
                    string endpoint = ((CPJSONObject)o).ResolveStringForKey("value");
                    if (endpoint == null)
                    {
                        error.Invoke(this, new CloudError("SharePoint Site URL discovery failed, unexpected response format", null));
                    }
                    else
                    {
                        ((SharePointOAuthProvider)this.AuthProvider).Endpoint = endpoint;
                        // Declared as null first so the error lambda below can refer to the
                        // request it is passed to; C# does not let a lambda read a local inside
                        // that local's own initializer.
                        Request sharePointRequest = null;
                        sharePointRequest = new OAuthRefreshTokenRequest("RefreshToken",
						ts,
						this.AuthProvider, 
						RequestDelegateManager.Utility().OAuthDelegate,
						new RQTokenStateRefreshCallback(success, new CloudErrorBlock((CloudError e) => {
                            error.Invoke(sharePointRequest, e); 
                        })));
                        sharePointRequest.Execute();
                    }
                }))
                .SetRequestErrorBlock(error)
                .Build();
        }

        /// <summary>
        /// The profile comes from initialTokenState's ID token, while the reported TokenState
        /// carries token, which after discovery is the refreshed one.
        /// </summary>
        void GetAccountInfo(TokenState initialTokenState, Token token)
        {
            TokenState tokenState = new TokenState();
			tokenState.Token = token;
			tokenState.Provider = this.AuthProvider.CloudProvider;

            RequestSuccessBlock successBlock = new RequestSuccessBlock((request_base, value) => 
            {
	            this.AccountReceived(tokenState, (CloudAccountUserInfo)value);
            });

            new SharePointGetAccountInfo(this.ContextId, initialTokenState, successBlock, new RequestErrorBlock((r, e) => {
                this.Error(e);
            })).Execute();
        }

        void AccountReceived(TokenState tokenState, CloudAccountUserInfo userInfo)
        {
            tokenState.UserInfo = userInfo;
            // The user id from the profile becomes AdditionalIdentifier, so UserInfo must be set
            // first.
            tokenState.AdditionalIdentifier = tokenState.UserInfo.GetUserId();

            // A failed site-info or current-user request is reported through Error.
            new SharePointGetSiteInfoRequest(this.ContextId,
            tokenState,
            new RequestSuccessBlock((resultRequest, result) =>
            {
                // Stores the site Title under 'title' before the current-user request, which
                // receives the same tokenState.
                tokenState.UserInfo.SetValueForKey("title", ((CPJSONObject)result).ResolveStringForKey("Title"));

                this.UpdateSharePointCustomerInfo(tokenState);
            }), new RequestErrorBlock((r, e) => {
                this.Error(e);
            })).Execute();
        }

        void UpdateSharePointCustomerInfo(TokenState tokenState)
        {
            new SharePointGetCurrentUser(this.ContextId,
            tokenState,
            new RequestSuccessBlock((resultRequest, result) =>
            {
                // Stores the raw current-user JSON under 'sharePointUserInfo'; only after this is
                // the TokenState reported as a success.
                tokenState.UserInfo.SetValueForKey("sharePointUserInfo", ((CPJSONObject)result).JSONObject);
                this.FoundSharePointInfo(tokenState);
            }), new RequestErrorBlock((r, e) => {
                this.Error(e);
            })).Execute();
        }

        void FoundSharePointInfo(TokenState tokenState)
        {
            base.Success(tokenState);
        }

    }
}
