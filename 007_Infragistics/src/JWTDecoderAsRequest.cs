/*
 * Fits local JWT decoding into the OAuth request flow. Execute decodes the current access token's
 * payload and passes the resulting user info to Success without building a URL, so action, base
 * URL and provider all resolve to null.
 */
using System.Net.Http;
using System.Net.Http.Headers;
namespace Infragistics
{
	public
		class JWTDecoderAsRequest: OAuthRequestBase
	{
		public JWTDecoderAsRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error): base(null, token, success, error)
		{
		}

		public
			override

			string ResolveAction()
		{
			return null;
		}

		public
			override

			string ResolveBaseURL()
		{
			return null;
		}

		protected override OAuthProvider ResolveProvider(string contextId, TokenState token)
		{
			return null;
		}

		public
			override

			void Execute()
		{
			JWTDecoder decoder = JWTDecoder.Decode(TokenState.Token.GetAccessToken());
			Success(new CloudAccountUserInfoFromJWT(decoder));
		}
	}

}
