/*
 * Creates the Microsoft Graph team requests, each bound to this manager's context id and token,
 * for the caller to run.
 */
namespace Infragistics
{
public class MicrosoftTeamManager : CloudTeamManager
    {

        public MicrosoftTeamManager( string contextId, TokenState state ): base( contextId, state )
        {
        }

        /// <summary>
        /// Creates a manager with a null context id.
        /// </summary>
        public MicrosoftTeamManager(TokenState state): base(null, state)
        {
        }


        public override OAuthRequestBase GetTeamsImMemberOf(RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
        {
            // The request lists the groups the signed-in user is a member of.
            return new MicrosoftGroupsUserBelongsToRequest(ContextId, TokenState, successHandler, errorHandler);
        }

        public override Request GetMembers(CloudTeam team, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
        {
            return new MicrosoftGroupMembersRequest(ContextId, team, TokenState, successHandler, errorHandler);
        }

        public override Request GetOrganization(RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
        {
            return new MicrosoftOrganizationRequest(ContextId, TokenState, successHandler, errorHandler);
        }

        public override Request LoadTeamMember(CloudTeamMember teamMember, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
        {
            return null;
        }
    }
}
