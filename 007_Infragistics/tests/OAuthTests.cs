/*
 * Every test shares the single CloudStub of the "cloud" collection, so its server and its
 * per-grant counters persist across tests. The refresh test therefore compares against the count
 * it reads before forcing expiry rather than against zero. Sign-in goes through the real login
 * request, and the stub's browser follows the authorization URL.
 */
using System;
using System.Collections.Generic;
using Infragistics;
using Xunit;

namespace Infragistics.Tests
{
	/// <summary>OAuth2 sign-in end to end: authorization URL, code for token, refresh of an expired token.</summary>
	[Collection("cloud")]
	public class OAuthTests
	{
		private readonly CloudStub _stub;

		public OAuthTests(CloudStub stub)
		{
			_stub = stub;
		}

		[Fact]
		public void DropboxSignInAndExpiredTokenRefresh()
		{
			OAuthKeys keys = _stub.ResolveKeys(CloudProviderType.Dropbox);
			Token token = _stub.SignIn(new DropboxOAuthProvider(keys), out Uri authorizationUrl);

			Assert.Equal("/www.dropbox.com/oauth2/authorize", authorizationUrl.AbsolutePath);
			CPDictionary query = CPStringUtility.GetQueryParametersDictionary(authorizationUrl.ToString());
			Assert.Equal("code", query.Get("response_type"));
			Assert.Equal(keys._clientID, query.Get("client_id"));
			Assert.Equal(CloudStub.RedirectUri, query.Get("redirect_uri"));
			Assert.Equal("offline", query.Get("token_access_type"));
			// The state parameter is checked only for its length of 64, not for its content.
			Assert.Equal(64, ((string)query.Get("state")).Length);
			Assert.False(string.IsNullOrEmpty(token.GetAccessToken()));
			Assert.False(string.IsNullOrEmpty(token.GetRefreshToken()));
			Assert.False(token.isExpired());

			// The access token ran out: a request refreshes it first, then goes through.
			int refreshes = _stub.Server.Grants.GetValueOrDefault("refresh_token");
			token.SetAccessToken("expired-token");
			// Setting the expiry 60 seconds in the past makes the token expired, so the listing
			// must refresh first. The new access token must differ from "expired-token" and must
			// no longer be expired.
			token.SetExpirationTime(NativeRequestUtility.Utility().GetCurrentTimeInSeconds() - 60);
			TokenState state = new TokenState { Token = token, Provider = CloudProviderType.Dropbox };
			CloudFileManager manager = new DropboxFileManager(null, state);
			CPList files = CloudStub.Run<CPList>((ok, fail) => manager.GetFilesInFolder(null, l => ok(l), fail));

			Assert.NotEmpty(files);
			Assert.Equal(refreshes + 1, _stub.Server.Grants.GetValueOrDefault("refresh_token"));
			Assert.NotEqual("expired-token", state.Token.GetAccessToken());
			Assert.False(state.Token.isExpired());
		}

		[Fact]
		public void RedirectWithOtherStateIsRejected()
		{
			OAuthKeys keys = _stub.ResolveKeys(CloudProviderType.Box);
			CloudError error = null;
			OAuthLoginRequest login = new OAuthLoginRequest(null, "login", null, null, new BoxOAuthProvider(keys), (r, o) => { }, (r, e) => error = e);
			// The session is created before the check so the redirect is compared against this
			// login's own state. state=forged must make the check return false and report "state
			// mismatch" through the error callback.
			login.CreateSession();

			Assert.False(login.CheckURLForAccessCode(CloudStub.RedirectUri + "?code=abc&state=forged", null));
			Assert.Contains("state mismatch", error.ErrorMessage);
		}

		[Fact]
		public void DataDotWorldSignInAndUser()
		{
			TokenState state = _stub.SignIn(new DataDotWorldOAuthProvider(_stub.ResolveKeys(CloudProviderType.DataDotWorld)), CloudProviderType.DataDotWorld);
			CloudAccountUserInfo user = CloudStub.Run<CloudAccountUserInfo>((ok, fail) =>
				DataDotWorldRequests.RetrieveUserDataRequest(null, state, (r, o) => ok((CloudAccountUserInfo)o), (r, e) => fail(e)));

			Assert.Equal("stub-user", user.GetUserId());
			Assert.Equal("Stub User", user.GetDisplayName());
		}
	}
}
