/*
 * Starts a resumable upload by POSTing to Path plus "/createUploadSession" with an item object
 * that holds only the conflict behavior, and hands back the raw JSON response.
 */
namespace Infragistics 
{
    public class MicrosoftCreateUploadSessionRequest : MicrosoftRequestBase
    {
        public MicrosoftCreateUploadSessionRequest(string contextId,
            TokenState token,
            RequestSuccessBlock success,
            RequestErrorBlock error
            )
            : base(contextId, "OneDriveCreateUploadSession", token, success, error)
        {
            // Defaults to "rename"; callers can set another value before ResolvePostContent runs.
            ConflictBehavior = "rename";
        }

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
            // The body comes out as {"item": {"@microsoft.graph.conflictBehavior": "rename"}} with
            // the default setting.
            CPJSONObject req = new CPJSONObject();
            CPJSONObject sessionData = new CPJSONObject();
            sessionData.SetValueForKey("@microsoft.graph.conflictBehavior", ConflictBehavior);
            req.SetJSONForKey("item", sessionData);
            return req.ConvertToString();
        }

        public override string ResolveAction()
        {
            // Unlike the other item requests, Path gets no "drive/items/" prefix, so it must
            // already hold the full item path; a null Path yields just "/createUploadSession".
            return Path + "/createUploadSession";
        }

        public override object ProcessJSONResponse(CPJSONObject response)
        {
            // Response containes "uploadUrl" and "expirationDateTime" for the upload session
            return response;
        }
    }
}
