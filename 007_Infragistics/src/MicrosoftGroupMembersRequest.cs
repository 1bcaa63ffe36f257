using System;

#if POCKET_PC || WINCE || DOTNET_FRAMEWORK || MONOTOUCH || MONODROID || MIN_CF
#endif

namespace Infragistics
{
    /// <summary>
    /// Gets members of a group.
    /// </summary>    
    public class MicrosoftGroupMembersRequest : MicrosoftRequestBase
    {
        
        private CloudTeam _team;
        
        public MicrosoftGroupMembersRequest( String contextId, CloudTeam team, TokenState token, RequestSuccessBlock success, RequestErrorBlock error ) : base( contextId, "GroupsUserBelongsTo", token, success, error )
        {
        	_team = team;
        }
        
        public override bool IsBeta
        {
        	get { return true; }
    	}

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override string ResolveBaseURL()
        {
            return  MicrosoftRequestBase.GraphURL + Version;
        }

        public override string ResolveAction()
        {
            return "/groups/" + _team.Identifier + "/members";
        }

        public override bool RequireElevatedPermissions()
        {
            return true;
        }
        
        /// <summary>
        /// Meant to handle JSON response versions of each concrete Request class.
        /// </summary>
        public override Object ProcessJSONResponse( CPJSONObject response )
        {
            CPList results = new CPList();
            
            CPList responseList = response.ResolveListForKey("value");
            for ( int i = 0, count = responseList.Count; i < count; i++ )
            {
                CPJSONObject teamJSON = CPJSONObject.CreateFromJSONObject(responseList[i]);
                teamJSON.SetValueForKey( "providerId", TokenState.AdditionalIdentifier );
                results.Add(new MicrosoftTeamMember(teamJSON));
            }
            
            return results;
        }

    }
}
