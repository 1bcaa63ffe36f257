/*
 * Removes one drive item by sending DELETE to "drive/items/" followed by ItemId.
 */
namespace Infragistics {
    public class MicrosoftDeleteDriveItemRequest : MicrosoftRequestBase
    {
        public MicrosoftDeleteDriveItemRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "MSDeleteDriveItem", token, success, error)
        {
        }

        public string ItemId { get; set; }

        public override string ResolveAction()
        {
            // ItemId is concatenated as is; a null ItemId leaves just "drive/items/".
            return "drive/items/" + ItemId;
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.DELETE;
        }
    }
}
