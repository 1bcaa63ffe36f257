/*
 * Requests a sharing link for a drive item by POSTing to its createLink action with a JSON body
 * that holds only the link type, and returns the raw JSON response.
 */
namespace Infragistics 
{
    public class MicrosoftGetSharedLinkRequest : MicrosoftRequestBase
    {
        public MicrosoftGetSharedLinkRequest(string contextId,
            TokenState token,
            RequestSuccessBlock success,
            RequestErrorBlock error
            )
            : base(contextId, "OneDriveGetSharedLink", token, success, error)
        {
        }

        public string Path { get; set; }
        public string PermissionType { get; set; }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }

        public override string ResolveAction()
        {
            // Path is used as the item id segment: "X" gives "drive/items/X/createLink".
            return "drive/items/" + Path + "/createLink";
        }

        public override SessionContentType ResolveContentType()
        {
            return SessionContentType.JSON;
        }

        public override string ResolvePostContent()
        {
            CPJSONObject req = new CPJSONObject();
            // PermissionType is sent as "type" with no checking here, so the service decides which
            // values it accepts.
            req.SetValueForKey("type", PermissionType);
            return req.ConvertToString();
        }

        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return response;
        }
    }
}
