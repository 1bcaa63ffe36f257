/*
 * Fetches the user's photo with a GET on "photo/$value" and returns the raw binary body.
 */
using System;

namespace Infragistics 
{
    public class MicrosoftGetUserPhoto : MicrosoftRequestBase
    {
        public MicrosoftGetUserPhoto(string contextId,
            TokenState token,
            RequestSuccessBlock success,
            RequestErrorBlock error
            )
            : base(contextId, "MSGetUserPhoto", token, success, error)
        {
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override string ResolveAction()
        {
            return "photo/$value";
        }

        /// <summary>
        /// The DATA response type pairs with the ProcessDataResponse override below, which hands
        /// the bytes back unchanged instead of parsing JSON.
        /// </summary>
        public override SessionResponseType ResolveResponseType()
        {
            return SessionResponseType.DATA;
        }

        public override object ProcessDataResponse(Array response)
        {
            // "The response to this request is the binary data of a photo"
            return response;
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }
    }
}
