/*
 * Creates a child folder under the item given by Path, or under the drive root when Path is null
 * or empty, and wraps the returned item in a MicrosoftFile. The JSON body names the folder, marks
 * it as a folder with an empty object and carries the conflict behavior.
 */
namespace Infragistics 
{
    public class MicrosoftCreateFolderRequest : MicrosoftRequestBase
    {
        public MicrosoftCreateFolderRequest(string contextId,
            TokenState token,
            RequestSuccessBlock success,
            RequestErrorBlock error
            )
            : base(contextId, "SharePointCreateFolder", token, success, error)

        {
            // The name-conflict rule defaults to "rename"; callers can replace it before the body
            // is built.
            ConflictBehavior = "rename";
        }

        public string NewFolderName { get; set; }
        public string Path { get; set; }

        public string ConflictBehavior { get; set; }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }

        public override SessionContentType ResolveContentType()
        {
            return SessionContentType.JSON;
        }

        public override string ResolvePostContent()
        {
            CPJSONObject req = new CPJSONObject();
            req.SetValueForKey("name", NewFolderName);
            req.SetJSONForKey("folder", new CPJSONObject());
            req.SetValueForKey("@microsoft.graph.conflictBehavior", ConflictBehavior);
            return req.ConvertToString();
        }

        public override string ResolveAction()
        {
            // Path is passed through MicrosoftFile.ExtractItemId first, so it may hold more than a
            // bare item id; null or empty falls back to the root's children.
            if (Path != null && Path.Length > 0)
            {
                string itemId = MicrosoftFile.ExtractItemId(Path);
                return "drive/items/" + itemId + "/children";
            }
            else
            {
                return "drive/root/children";
            }
        }

        public override object ProcessJSONResponse(CPJSONObject response)
        {
            // OwnerUserId and the token's AdditionalIdentifier are attached to the new file
            // object.
            return new MicrosoftFile(response, OwnerUserId,TokenState.AdditionalIdentifier);
        }

    }
}
