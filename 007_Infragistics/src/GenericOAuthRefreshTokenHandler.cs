/*
 * Serves as both the refresh-request factory and the OAuth delegate for generic OAuth token
 * states. Initialize stores one shared instance over an account storage, and until it runs
 * SharedInstance returns null. Refresh requests built here receive this handler as their delegate
 * argument, and TokenStateUpdated persists only GenericOAuthTokenState updates, ignoring other
 * TokenState types.
 */
using System.Net.Http;
using System.Net.Http.Headers;
namespace Infragistics
{
	public
		class GenericOAuthRefreshTokenHandler: IRequestFactory, OAuthDelegate
	{
		private static GenericOAuthRefreshTokenHandler _sharedInstance;

		private IOAuthAccountStorage _oauthAccountStorage;

		/// <summary>
		/// Calling this again replaces the shared instance, but objects already built with the
		/// previous one keep that one.
		/// </summary>
		public static void Initialize(IOAuthAccountStorage oauthAccountStorage)
		{
			_sharedInstance = new GenericOAuthRefreshTokenHandler(oauthAccountStorage);
		}

		public static GenericOAuthRefreshTokenHandler SharedInstance()
		{
			return _sharedInstance;
		}

		public GenericOAuthRefreshTokenHandler(IOAuthAccountStorage oauthAccountStorage)
		{
			_oauthAccountStorage = oauthAccountStorage;
		}

		public IRequest CreateRefreshRequest(TokenState tokenState, OAuthProvider provider, OAuthTokenStateCallback callback, bool elevated)
		{
			return new OAuthRefreshTokenRequest("refresh", tokenState, provider, this, callback);
		}

		public void TokenStateUpdated(TokenState tokenState)
		{
			if (tokenState is GenericOAuthTokenState)
			{
				_oauthAccountStorage.UpdateTokenState((GenericOAuthTokenState)tokenState);
			}
		}

		/**
		* @method resolveKeys
		* @param {CloudProviderType} provider
		* @returns {OAuthKeys}
		*/
		public OAuthKeys ResolveKeys(CloudProviderType provider)
		{
			return null;
		}
	}

}
