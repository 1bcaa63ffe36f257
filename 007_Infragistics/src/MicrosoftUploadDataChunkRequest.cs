/*
 * Uploads one byte range of a file to an upload session URL with PUT. Each instance carries its
 * range bounds and the total size, which become the Content-Range header, and the bytes in Data
 * become the body. Cancelling the request also runs the cancel callback supplied by the caller.
 */
using System;

namespace Infragistics 
{
    public class MicrosoftUploadDataChunkRequest : MicrosoftRequestBase
    {
        /// <summary>
        /// The caller's cancel callback; it may be null.
        /// </summary>
        ExecutionBlock _cancel;

        public MicrosoftUploadDataChunkRequest(string contextId,
            TokenState token,
            RequestSuccessBlock success,
            RequestErrorBlock error,
            ExecutionBlock cancel,
            string uploadUrl, long rangeStart, long rangeEnd, long totalSize,
            Array data
            )
            : base(contextId, "OneDriveUploadDataChunk", token, success, error)
        {
            _cancel = cancel;
            UploadUrl = uploadUrl;
            RangeStart = rangeStart;
            RangeEnd = rangeEnd;
            TotalSize = totalSize;
            Data = data;
        }

        public string UploadUrl { get; private set; }
        public long RangeStart { get; private set; }
        public long RangeEnd { get; private set; }
        public long TotalSize { get; private set; }
        public Array Data { get; private set; }

        public object Chunk { get; set; }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.PUT;
        }

        /// <summary>
        /// The session URL is the whole address, so ResolveAction returns an empty string.
        /// </summary>
        public override string ResolveBaseURL()
        {
            return UploadUrl;
        }

        public override string ResolveAction()
        {
            return "";
        }

        /// <summary>
        /// Data is sent as the raw body; it should be RangeEnd - RangeStart + 1 bytes long to match
        /// the Content-Range header.
        /// </summary>
        public override Array ResolvePostContentData()
        {
            return Data;
        }

        public override string ResolveAuthorization()
        {
            // If upload URL does not require authorization, remove the header field
            // Otherwise users will get 400 error -->
            // "Another authentication token is already specified in the query string."
            return null;
        }

        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return response;
        }

        public override CPDictionary ResolveAdditionalHeaderFields()
        {
            CPDictionary headers = new CPDictionary();
            // Bounds are inclusive: a first chunk of 327680 bytes from a 1000000-byte file has
            // RangeStart 0 and RangeEnd 327679, giving "bytes 0-327679/1000000".
            string contentRange = "bytes " + RangeStart.ToString() + "-" + RangeEnd.ToString() + "/" + TotalSize.ToString();
            headers["Content-Range"] = contentRange;
            return headers;
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }

        public override void Cancel()
        {
            // Cancel the whole upload session
            base.Cancel();

            // The base cancel runs first, then the caller's callback if one was given.
            if (_cancel != null)
            {
                _cancel();
            }
        }
    }
}
