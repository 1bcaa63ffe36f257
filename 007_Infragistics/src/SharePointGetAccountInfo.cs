/*
 * Builds SharePoint account info locally from the token's ID token, with no network call. Execute
 * decodes the payload to JSON and passes the resulting SharePointAccountUserInfo straight to the
 * success handler.
 */
namespace Infragistics
{
    public class SharePointGetAccountInfo : MicrosoftGetAccountInfo
    {
        public SharePointGetAccountInfo(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, token, success, error)
        {
        }

        public SharePointGetAccountInfo(TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(null, token, success, error)
        {
        }

        public override void Execute()
        {
            CPJSONObject profile = Infragistics.TokenState.ConvertPayloadToJSON((this.TokenState.Token.GetIDToken()));
            this.Success(new SharePointAccountUserInfo(profile));
        }
    }
}
