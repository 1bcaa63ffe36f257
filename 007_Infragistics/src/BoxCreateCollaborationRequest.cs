/*
 * Builds the Box call that adds a user as an editor collaborator on a file or folder. It sends a
 * POST to the collaborations action with a JSON body naming the user, the role and the item. The
 * parsed JSON reply is passed back unchanged.
 */
namespace Infragistics
{
    public class BoxCreateCollaborationRequest : BoxRequestBase
    {
        private readonly string itemId;
        private readonly string type;
        private readonly string userId;
        
        public BoxCreateCollaborationRequest(string itemId, string type, string userId,
            TokenState token, RequestSuccessBlock success, RequestErrorBlock error):
            base("CreateCollaboration", token, success, error)
        {
            this.itemId = itemId;
            this.type = type;
            this.userId = userId;
        }
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }       
        public override string ResolveAction(){
            return "collaborations";
        }   
        public override string ResolvePostContent()
        {
            // The ids and type are spliced into the JSON text as given, so type must already be
            // the item kind Box expects, such as file or folder.
            return "{\"accessible_by\": {\"type\": \"user\", \"id\": \"" + userId + "\"}, " +
                "\"role\": \"editor\", \"item\": {\"type\": \"" + type + "\", \"id\": \"" + itemId + "\"}}";
        }
        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return response;
        }
    }
}
