/*
 * Lists a drive item's permissions with GET and wraps them in a MicrosoftItemPermissions, together
 * with the current user's email, display name and user id from TokenState.UserInfo.
 */
namespace Infragistics 
{
    public class MicrosoftItemPermissionsRequest : MicrosoftFileRequest
    {
        public MicrosoftItemPermissionsRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "MS_ItemPermissions", token, success, error)
        {
        }

        public override string ResolveAction()
        {
            return base.ResolveAction() + "/permissions";
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override object ProcessJSONResponse(CPJSONObject response)
        {
            // TokenState.UserInfo must already be filled in, since all three values are read from
            // it when the response arrives.
            string email = TokenState.UserInfo.GetEmail();
            string displayName = TokenState.UserInfo.GetDisplayName();
            string userId = TokenState.UserInfo.GetUserId();
            return new MicrosoftItemPermissions(response, email, displayName, userId);
        }
    }
}
