using System;

namespace Infragistics
{
    /// <summary>
    /// This class acts as a base class for all team managers providing common away to
    /// retrieve information about teams and organization of different cloud providers.
    /// </summary>
    public abstract class CloudTeamManager {	
        private String _contextId;
	    private TokenState _state;

        #region Construction
	    public CloudTeamManager(String contextId, TokenState state)
	    {
		    this._contextId = contextId;
		    this._state = state;
	    }
	    #endregion
	
	    #region Properties
	    /// <summary>
	    /// Protected, unlike in CloudFileManager, so only subclasses can read the token state here.
	    /// </summary>
	    protected TokenState TokenState { 
		    get { return _state; }
	    }

	    public String ContextId
	    {
		    get { return _contextId; }
	    }	
	    #endregion
	
        /// <summary>
        /// Gets the teams the authenticated user is an administrator of
        /// </summary>
        /// <param name="successHandler">Callback on success</param>
        /// <param name="errorHandler">Callback on error</param>
        /// <returns>Returns the request executed</returns>
        public abstract OAuthRequestBase GetTeamsImMemberOf(RequestSuccessBlock successHandler, RequestErrorBlock errorHandler);

        /// <summary>
        /// Gets the members of a cloud team
        /// </summary>
        /// <param name="team">Team to get the members of</param>
        /// <param name="successHandler">Callback on success</param>
        /// <param name="errorHandler">Callback on error</param>
        /// <returns>Returns the request executed</returns>
	    public abstract Request GetMembers(CloudTeam team, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler);

        /// <summary>
        /// Gets the cloud organization the user has an account upon
        /// </summary>
        /// <param name="successHandler">Callback on success</param>
        /// <param name="errorHandler">Callback on error</param> 
        /// <returns>Returns the request executed</returns>    
	    public abstract Request GetOrganization(RequestSuccessBlock successHandler, RequestErrorBlock errorHandler);

        /// <summary>
        /// Loads member information for a specified team member
        /// </summary>
        /// <param name="teamMember">The team member who needs to have their account populated.</param>
        public abstract Request LoadTeamMember(CloudTeamMember teamMember, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler);
    }
}
