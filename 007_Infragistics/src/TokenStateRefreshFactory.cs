/*
 * Default refresh factory. Refresh requests use the OAuth delegate registered for the token
 * state's own context, while ResolveKeys uses this factory's ContextId and returns null when no
 * delegate is registered there.
 */
using System.Net.Http;
using System.Net.Http.Headers;
namespace Infragistics
{
	public
		class TokenStateRefreshFactory: IRequestFactory
	{
		public IRequest CreateRefreshRequest(TokenState reference, OAuthProvider provider, OAuthTokenStateCallback callback, bool elevated)
		{
			return new OAuthRefreshTokenRequest("refresh", reference, provider, RequestDelegateManager.Utility(reference.ContextId).OAuthDelegate, callback);
		}

		public string ContextId
		{
			get;
			set;
		}

		public OAuthKeys ResolveKeys(CloudProviderType cloudProviderType)
		{
			if (RequestDelegateManager.Utility(ContextId).OAuthDelegate == null)
			{
				return null;
			}
			return RequestDelegateManager.Utility(ContextId).OAuthDelegate.ResolveKeys(cloudProviderType);
		}
	}

}
