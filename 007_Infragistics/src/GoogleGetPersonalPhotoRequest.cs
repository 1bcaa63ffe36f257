/*
 * Builds a GET against the Google directory API for the signed-in account's thumbnail photo,
 * addressing the user by the email held in the token's user info. The JSON reply is wrapped in a
 * GoogleTeamMember.
 */
using System;

namespace Infragistics
{
	public class GoogleGetPersonalPhotoRequest : GoogleRequestBase
	{
		private string _userKey;

		public GoogleGetPersonalPhotoRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error)
			: base(contextId, "GooglePhotoRequest", token, success, error)
		{
			// The token's UserInfo is cast through object to GoogleAccountUserInfo, so a token
			// whose user info is another type throws an InvalidCastException here, in the
			// constructor.
			var userInfo = (GoogleAccountUserInfo)(object)token.UserInfo;
			_userKey = userInfo.ResolveStringForKey("email");
		}

		public override SessionHTTPMethod ResolveHTTPMethod()
		{
			return SessionHTTPMethod.GET;
		}

		public override string ResolveBaseURL()
		{
			return "https://www.googleapis.com/";
		}

		public override string ResolveAction()
		{
			return string.Format("admin/directory/v1/users/{0}/photos/thumbnail", _userKey);
		}

		public override Object ProcessJSONResponse(CPJSONObject response)
		{
			return new GoogleTeamMember(response);
		}
	}
}
