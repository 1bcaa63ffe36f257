/*
 * Ends a resumable upload session by sending DELETE straight to the session's upload URL, so no
 * drive path or action is involved.
 */
namespace Infragistics 
{
    public class MicrosoftCancelFileUploadRequest : MicrosoftRequestBase
    {
        string _uploadUrl;

        public MicrosoftCancelFileUploadRequest(string contextId, string uploadUrl,
            TokenState token,
            RequestSuccessBlock success,
            RequestErrorBlock error
            )
            : base(contextId, "MSCancelFileUpload", token, success, error)
        {
            _uploadUrl = uploadUrl;
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.DELETE;
        }

        /// <summary>
        /// The upload URL given to the constructor is used whole as the request URL, which is why
        /// ResolveAction returns an empty string.
        /// </summary>
        public override string ResolveURL()
        {
            return _uploadUrl;
        }

        public override string ResolveAction()
        {
            return "";
        }
    }
}
