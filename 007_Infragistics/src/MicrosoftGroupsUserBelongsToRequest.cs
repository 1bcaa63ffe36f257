using System;

#if POCKET_PC || WINCE || DOTNET_FRAMEWORK || MONOTOUCH || MONODROID || MIN_CF
#endif

namespace Infragistics
{
    /// <summary>
    /// Gets groups that a user belongs to.
    /// </summary>    
    public class MicrosoftGroupsUserBelongsToRequest : MicrosoftRequestBase
    {
    	
    	public MicrosoftGroupsUserBelongsToRequest( String contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error ) : base( contextId, "GroupsUserBelongsTo", token, success, error )
        {
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override string ResolveAction()
        {
            return "memberOf";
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
                results.Add(new MicrosoftTeam(teamJSON));
            }
            
            return results;
        }

    }
}
