using System;
using System.Net.Http;
using System.Net.Http.Headers;
namespace Infragistics
{
	/** 
	* @class GenericOAuthLoginRequest
	* @extends Dashboard.OAuthLoginRequest
	* 
	*/
	public
		class GenericOAuthLoginRequest: OAuthLoginRequest
	{
		/**
		* @constructor
		* @param {String} contextId 
		* @param {String} key 
		* @param {CP.WebView} webview 
		* @param {Dashboard.OAuthProvider} provider 
		* @param {Function} success 
		* @param {Function} error 
		* @returns {GenericOAuthLoginRequest}
		*/
		public GenericOAuthLoginRequest(string contextId, string key, object webview, OAuthProvider provider, RequestSuccessBlock success, RequestErrorBlock error): base(contextId, key, webview, null, provider, success, error)
		{
			// Each sign-in logs out first, so an earlier session in the browser cannot be reused
			// without asking.
			LogoutFirst = true;
		}

		public override void Execute()
		{
			// Logout continues into Login through LogoutFinished, or at once when there is no
			// logout URL.
			if (LogoutFirst)
			{
				Logout();
				return;
			}
			Login();
		}

		/**
		* windows uses default webview, logout uses temp webview.  login also uses temp webview (see setup OAuthBrowser method)
		* @method login
		*/
		protected override void Login()
		{
			// Only the web request of the session is used; it is loaded into the browser for the
			// provider's sign-in page.
			SessionTask sessionTask = CreateSession();
			var request = sessionTask.request;
			NativeRequestUtility.Utility().LoadURLInBrowser(request.webRequest, Browser, this);
		}

		/**
		* logout uses temp webview.  login also uses temp webview (see setup OAuthBrowser method)
		* @method logout
		*/
		protected override void Logout()
		{
			string logoutUrl = AuthProvider.GetLogoutUrl();
			Logout(logoutUrl);
		}

		protected override void Logout(string url)
		{
			if (url != null)
			{
				NativeRequestUtility.Utility().LogoutInBrowser(url, Browser, this);
			}
			else
			{
				Login();
			}
		}

		public override void LogoutFinished()
		{
			Login();
		}

		public override void ProcessAccessCode(string accessCode, string redirectUrl)
		{
			// Guards against a second token exchange while one is running; the field is cleared
			// only on error.
			if (_getTokenRequest == null)
			{
				// Used only to build the token URL and form body; the exchange itself is posted to
				// the dashboard server with the provider's token URL in a header.
				OAuthGetTokenRequest helperTokenRequest = new OAuthGetTokenRequest("GetToken", AuthProvider, redirectUrl, null, null);
				helperTokenRequest.Code = accessCode;
				_getTokenRequest = InfragisticsAPIRequestBase.CreateBuilder(ContextId).AppendStringToURL("dashboard/editor/generic_oauth/token").SetHttpMethod(SessionHTTPMethod.POST).AddHeader("tokenUrl", helperTokenRequest.ResolveURL()).SetContentType("application/x-www-form-urlencoded").SetAccept("application/json").SetBody(helperTokenRequest.ResolvePostContent()).SetErrorHandler(new CloudErrorBlock((CloudError e) =>
				{
					this._getTokenRequest = (IRequest) null;
					Error(e);
					return;
				})).SetSuccessHandler(new ObjectBlock((object o)=>
				{
					FoundToken(helperTokenRequest, (CPJSONObject) o	);
					return;
				})).BuildAndExecute();
			}
		}

		private IRequest _getTokenRequest;

		public override void SuccessWithToken(Token token)
		{
			Success(token);
		}
	}

}
