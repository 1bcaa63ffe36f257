/*
 * Reads one drive item's metadata with GET and wraps it in a MicrosoftFile tagged with the owner
 * id and the token's AdditionalIdentifier.
 */
namespace Infragistics 
{
    public class MicrosoftGetMetadataRequest : MicrosoftRequestBase
    {
        public MicrosoftGetMetadataRequest(string contextId,
            TokenState token,
            RequestSuccessBlock success,
            RequestErrorBlock error)
            : base(contextId, "Microsoft_GetMetadata", token, success, error)
        {
        }

        // additional params
        public string FileId { get; set; }
        public string FilePath { get; set; }

        public override string ResolveAction()
        {
             // FilePath wins over FileId when both are set: "docs/a.txt" gives
             // "drive/root:/docs/a.txt", addressing the item by its path from the root.
             if (FilePath != null && FilePath.Length > 0)
            {
                return "drive/root:/" + FilePath;
            }
            // Without a FilePath, FileId is used; a null FileId gives "drive/items/" with nothing
            // after it.
            return "drive/items/" + (FileId == null ? "" : FileId);
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return new MicrosoftFile(response, OwnerUserId,TokenState.AdditionalIdentifier);
        }
    }
}
