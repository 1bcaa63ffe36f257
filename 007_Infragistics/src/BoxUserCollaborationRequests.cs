/*
 * Lists the collaborations on a Box file or folder and deletes one of them by its id. The list
 * reply becomes a CPList of BoxFileCollaborationPermissions, the type
 * BoxFilePermissions.SetCollaborationMember takes. Each entry's own id is the collaboration id
 * that SetCollaborationMember records and that the delete request puts in its action.
 */
namespace Infragistics
{
    public class BoxGetUserCollaborationRequest : BoxRequestBase
    {
        private readonly string itemId;
        private readonly string type;
        
        public BoxGetUserCollaborationRequest(string itemId, string type,
            TokenState token, RequestSuccessBlock success, RequestErrorBlock error):
            base("GetUserCollaboration", token, success, error)
        {
            this.itemId = itemId;
            this.type = type;
        }
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }       
        public override string ResolveAction(){
            // The plural is made by appending s to type, so type file with itemId 9 gives
            // files/9/collaborations, and type folder gives folders/9/collaborations.
            return type + "s/" + itemId + "/collaborations";
        }   
        
        public override object ProcessJSONResponse(CPJSONObject response)
        {
            var list = new CPList();
            // Each raw entry is converted to a CPJSONObject before wrapping, and the list keeps
            // the order of the reply.
            var entries = response.ResolveListForKey("entries");
            var count = entries.Count;
            for (var i = 0; i < count; i++)
            {
                var entry = CPJSONObject.CreateFromJSONObject(entries[i]);
                list.Add(new BoxFileCollaborationPermissions(entry));
            }
            return list;
        }
    }    
    public class BoxDeleteUserCollaborationRequest : BoxRequestBase
    {
        private readonly string collaborationId;
        
        public BoxDeleteUserCollaborationRequest(string collaborationId,
            TokenState token, RequestSuccessBlock success, RequestErrorBlock error):
            base("BoxDeleteUserCollaborationRequest", token, success, error)
        {
            this.collaborationId = collaborationId;
        }
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.DELETE;
        }
        
        public override string ResolveAction()
        {
            return "collaborations/" + collaborationId;
        }
    }
}
