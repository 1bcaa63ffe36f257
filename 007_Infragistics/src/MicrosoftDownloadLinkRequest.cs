/*
 * Fetches a drive item's metadata with GET and returns only its "@microsoft.graph.downloadUrl"
 * string, leaving the download itself to a separate request.
 */
namespace Infragistics 
{
    public class MicrosoftDownloadLinkRequest : MicrosoftRequestBase
    {
        public MicrosoftDownloadLinkRequest(string contextId,
            TokenState token,
            RequestSuccessBlock success,
            RequestErrorBlock error
            )
            : base(contextId, "OneDriveDownloadLink", token, success, error)
        {
        }

        public string Path { get; set; }

        public override bool IsBeta { get { return false; } }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override string ResolveAction()
        {
            // Path is treated as the item id: "X" gives "drive/items/X".
            return "drive/items/" + Path;
        }

        public override bool ResolveAllowAutoRedirect()
        {
            // We just need the download link here, so no need to follow it :)
            return false;
        }

        public override object ProcessJSONResponse(CPJSONObject response)
        {
            // The success callback receives a plain string rather than a JSON object, so callers
            // cannot read other item fields from it.
            return response.ResolveStringForKey(@"@microsoft.graph.downloadUrl");
        }

        public override void Error(CloudError error)
        {
            base.Error(error);
        }
    }
}
