/*
 * Moves a drive item by sending PATCH to its item path with a new parent folder id.
 */
namespace Infragistics 
{
    public class MicrosoftMoveFileRequest : MicrosoftFileRequest
    {
        public MicrosoftMoveFileRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "MS_MoveFile", token, success, error)
        {
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.PATCH;
        }

        public override string ResolvePostContent()
        {
            // DestinationPath must hold the target folder id: "F1" gives {"parentReference":
            // {"id": "F1"}}.
            return "{\"parentReference\": {\"id\": \"" + DestinationPath + "\"}}";
        }
    }
}
