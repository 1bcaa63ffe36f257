/*
 * Shared base for requests on one drive item: the action starts as "drive/items/" plus ItemId,
 * bodies are sent as JSON, and the raw response is returned. Subclasses append to the action and
 * read DestinationPath.
 */
namespace Infragistics 
{
    public abstract class MicrosoftFileRequest : MicrosoftRequestBase
    {
        public string ItemId { get; set; }
        /// <summary>
        /// Not read here; the copy and move subclasses place it in their bodies as the target
        /// folder id.
        /// </summary>
        public string DestinationPath { get; set; }

        public MicrosoftFileRequest(string contextId, string key, TokenState token, RequestSuccessBlock success, RequestErrorBlock error)
            : base(contextId, key, token, success, error)
        {
        }

        public override string ResolveAction()
        {
            return "drive/items/" + ItemId;
        }

        public override SessionContentType ResolveContentType()
        {
            return SessionContentType.JSON;
        }

        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return response;
        }
    }
}
