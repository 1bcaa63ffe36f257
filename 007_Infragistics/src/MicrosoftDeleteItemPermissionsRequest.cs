/*
 * Removes one permission from a drive item with DELETE, appending "/permissions/" and the
 * permission id to the item path built by MicrosoftFileRequest.
 */
namespace Infragistics 
{
    public class MicrosoftDeleteItemPermissionsRequest : MicrosoftFileRequest
    {
        private readonly string permissionId;

        public MicrosoftDeleteItemPermissionsRequest(string contextId, string permissionId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "MS_ItemPermissions", token, success, error)
        {
            this.permissionId = permissionId;
        }

        public override string ResolveAction()
        {
            // With ItemId "X" and permission id "P" the action is "drive/items/X/permissions/P";
            // the inherited ItemId must be set first.
            return base.ResolveAction() + "/permissions/" + permissionId;
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.DELETE;
        }
    }
}
