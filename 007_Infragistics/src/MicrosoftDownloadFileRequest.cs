/*
 * Downloads a drive item's content with GET, either into memory or as a download task, chosen by
 * GetFileData. Passing the previous ETag in LastETag makes the request conditional, and once
 * headers arrive ETag and NotModified tell the caller whether the content changed.
 */
using System;

namespace Infragistics 
{
    public class MicrosoftDownloadFileRequest : MicrosoftRequestBase
    {
        /// <summary>
        /// The progress and downloaded callbacks are forwarded to the base along with success and
        /// error.
        /// </summary>
        public MicrosoftDownloadFileRequest(string contextId,
            TokenState token,
            RequestSuccessBlock success,
            RequestErrorBlock error,
            SessionRequestProgressUpdateBlock progress,
            SessionRequestFileDownloadedBlock downloaded
            )
            : base(contextId, "OneDriveDownloadFile", token, success, error, progress, downloaded)
        {
        }

        public string Path { get; set; }
        public string LastETag { get; set; }

        public string ETag { get; private set; }
        public bool NotModified { get; private set; }
        public bool GetFileData { get; set; }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override string ResolveAction()
        {
            // Path is used as the item id segment: "X" gives "drive/items/X/content".
            return "drive/items/" + Path + "/content";
        }

        public override SessionTaskType ResolveTaskType()
        {
            // True selects an in-memory data task; false selects a download task.
            return GetFileData ? SessionTaskType.Data : SessionTaskType.Download;
        }

        public override SessionResponseType ResolveResponseType()
        {
            // Only the data case forces the DATA response type; otherwise the base class decides.
            return GetFileData ? SessionResponseType.DATA : base.ResolveResponseType();
        }

        public override CPDictionary ResolveAdditionalHeaderFields()
        {
            CPDictionary headers = new CPDictionary();
            // If-None-Match is sent only for a non-empty LastETag; otherwise the dictionary goes
            // back empty.
            if (LastETag != null && LastETag.Length > 0)
            {
                headers["If-None-Match"] = LastETag;
            }
            return headers;
        }

        public override bool ProcessHeaders(int statusCode, CPDictionary response)
        {
            ETag = RQHTTPUtils.GetHeaderValue(response, "ETag");
            // The ETag header is recorded on every response, and status 304 means the content
            // still matches LastETag, so NotModified becomes true.
            NotModified = (statusCode == 304);

            return false;
        }

        public override object ProcessDataResponse(Array response)
        {
            // If the response has data, it will always contain a complete file (not split into chunks).
            return response;
        }
    }
}
