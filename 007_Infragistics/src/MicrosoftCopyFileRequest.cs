/*
 * Builds a POST that copies the drive item named by the inherited ItemId into the folder id held
 * in DestinationPath, optionally on another drive, and passes the response on unparsed.
 */
namespace Infragistics 
{
    public class MicrosoftCopyFileRequest : MicrosoftFileRequest
    {
        public MicrosoftCopyFileRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "MS_CopyFile", token, success, error)
        {
        }

        public string DestinationDriveId { get; set; }

        public override string ResolveAction()
        {
            return base.ResolveAction() + "/copy";
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }

        public override object ProcessJSONResponse(CPJSONObject response)
        {
            // copy returns a status object which contains monitoring info.
            return response;
        }

        public override string ResolvePostContent()
        {
            // The driveId pair is added only when DestinationDriveId is set: with DestinationPath
            // "A1" and DestinationDriveId "D2" the body is {"parentReference": {"id": "A1",
            // "driveId": "D2"}}, and without a drive id the pair is left out.
            string driveIdPart = string.IsNullOrEmpty(DestinationDriveId) ? "" : ", \"driveId\": \"" + DestinationDriveId + "\"";
            return "{\"parentReference\": {\"id\": \"" + DestinationPath + "\"" + driveIdPart + "}}";
        }
    }
}
