/*
 * Uploads a whole file in one PUT to the item's content path and returns the raw JSON response.
 */
namespace Infragistics 
{
    public class MicrosoftFileSimpleUploadRequest : MicrosoftRequestBase
    {
        public MicrosoftFileSimpleUploadRequest(string contextId,
            TokenState token,
            RequestSuccessBlock success,
            RequestErrorBlock error
            )
            : base(contextId, "OneDriveFileSimpleUpload", token, success, error)
        {
        }

        public string Path { get; set; }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.PUT;
        }

        public override string ResolveAction()
        {
            // Path sits between "drive/items/" and "/content", so "X" gives
            // "drive/items/X/content"; it must be a form that this path segment accepts.
            return "drive/items/" + Path + "/content";
        }

        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return response;
        }
    }
}
