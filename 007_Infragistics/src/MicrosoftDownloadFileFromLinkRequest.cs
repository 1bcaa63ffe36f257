using System;

namespace Infragistics 
{
    /// <summary>
    /// Fetches file bytes from a download URL obtained earlier. The URL is used in full as the
    /// base, with no action appended.
    /// </summary>
    public class MicrosoftDownloadFileFromLinkRequest : MicrosoftRequestBase
    {
        string _downloadLink;

        public MicrosoftDownloadFileFromLinkRequest(string contextId,
           string downloadLink,
            TokenState token,
            RequestSuccessBlock success,
            RequestErrorBlock error
            )
            : base(contextId, "OneDriveDownloadFileFromLink", token, success, error)
        {
            _downloadLink = downloadLink;
        }

        /// <summary>
        /// Path is not used in building the request. The URL comes only from the constructor's
        /// downloadLink.
        /// </summary>
        public string Path { get; set; }
        public string LastETag { get; set; }

        public string ETag { get; private set; }
        public bool NotModified { get; private set; }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override string ResolveBaseURL()
        {
            return _downloadLink;
        }

        public override string ResolveAction()
        {
            // the link is the whole url
            return "";
        }

        public override SessionTaskType ResolveTaskType()
        {
            // this is always a data download (no option for "save to file" is allowed)
            return SessionTaskType.Data;
        }

        public override SessionResponseType ResolveResponseType()
        {
            // this is always a data download (no option for "save to file" is allowed)
            return SessionResponseType.DATA;
        }

        public override SessionContentType ResolveContentType()
        {
            // Not to be included on GET requests
            return SessionContentType.None;
        }

        public override CPDictionary ResolveAdditionalHeaderFields()
        {
            CPDictionary headers = new CPDictionary();
            // Same conditional fetch as MicrosoftDownloadFileRequest. A matching ETag makes the
            // server reply 304 with no body.
            if (LastETag != null && LastETag.Length > 0)
            {
                headers["If-None-Match"] = LastETag;
            }
            return headers;
        }

        public override bool ProcessHeaders(int statusCode, CPDictionary response)
        {
            // The ETag is read on every response, including a 304, so the caller's cached tag
            // stays current.
            ETag = RQHTTPUtils.GetHeaderValue(response, "ETag");
            NotModified = (statusCode == 304);

            return false;
        }

        public override object ProcessDataResponse(Array response)
        {
            // the response always containes the complete file
            return response;
        }
    }
}
