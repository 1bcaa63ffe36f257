/*
 * Fetches one person's display names and email addresses from the Google People API with a GET,
 * then wraps the returned JSON in a new GoogleTeamMember.
 */
using System;

namespace Infragistics
{
	public class GoogleGetPersonDetailsRequest : GoogleRequestBase
	{
		private GoogleTeamMember _teamMember;

		public GoogleGetPersonDetailsRequest(string contextId, GoogleTeamMember teamMember, TokenState token, RequestSuccessBlock success, RequestErrorBlock error)
			: base(contextId, "GoogleGroupMembersRequest", token, success, error)
		{
			_teamMember = teamMember;
		}

		public override SessionHTTPMethod ResolveHTTPMethod()
		{
			return SessionHTTPMethod.GET;
		}

		public override string ResolveBaseURL()
		{
			return "https://people.googleapis.com/";
		}

		public override string ResolveAction()
		{
			// The member's Identifier becomes the resource path. For an Identifier of
			// "people/123", the action is "v1/people/123?personFields=names,emailAddresses" under
			// the people.googleapis.com base.
			return string.Format("v1/{0}?personFields=names,emailAddresses", _teamMember.Identifier);
		}

		public override Object ProcessJSONResponse(CPJSONObject response)
		{
			return new GoogleTeamMember(response);
		}
	}
}
