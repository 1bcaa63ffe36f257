/*
 * Lists a team's members through the Google People API. A GET on the team's resource path returns
 * member resource names, and each name becomes a GoogleTeamMember built from a small JSON object.
 */
using System;

namespace Infragistics
{
	public class GoogleGroupMembersRequest : GoogleRequestBase
	{
		private CloudTeam _team;

		public GoogleGroupMembersRequest(string contextId, CloudTeam team, TokenState token, RequestSuccessBlock success, RequestErrorBlock error)
			: base(contextId, "GoogleGroupMembersRequest", token, success, error)
		{
			_team = team;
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
			// The maxMembers=200 query value is fixed, so at most 200 member names are asked for
			// in one call.
			return string.Format("v1/{0}?maxMembers=200", _team.Identifier);
		}

		public override Object ProcessJSONResponse(CPJSONObject response)
		{
			CPList members = new CPList();

			CPList memberNames = response.ResolveListForKey("memberResourceNames");
			// Each entry of memberResourceNames becomes one member whose JSON holds only
			// resourceName and providerId, with providerId taken from
			// TokenState.AdditionalIdentifier. A reply listing 3 names yields a CPList of 3
			// members that carry no names or emails.
			for (int index = 0, count = memberNames.Count; index < count; index++)
			{
				CPJSONObject json = new CPJSONObject();
				json.SetValueForKey("resourceName", memberNames[index]);
				json.SetValueForKey("providerId", TokenState.AdditionalIdentifier);
				members.Add(new GoogleTeamMember(json));
			}

			return members;
		}
	}
}
