/*
 * Wraps one HTTP call whose details (URL, method, headers, body, credentials, timeout, response
 * handling) live in settable properties, so the Resolve overrides that the base request calls just
 * hand those values back. The properties are filled in before Execute, in this document by
 * HttpRequestBuilder.Build. Execute can route through a pre-execute callback that decides when the
 * base request actually starts. As the response arrives, the status code and headers are stored.
 * The response type is derived from which streaming handler is set. Cancel stops both the pending
 * pre-execute work and the base request.
 */
using System;
using System.IO;

namespace Infragistics {
    public class GenericRequest : OAuthRequestBase {

        /// <summary>
        /// Starting value the main constructor puts into Timeout; any later assignment to Timeout,
        /// such as the builder's, replaces it.
        /// </summary>
        private const int DefaultTimeout = -1;

        /// <summary>
        /// Fixed at construction: true only when a downloaded callback was passed in, which makes
        /// ResolveTaskType report a download.
        /// </summary>
        private bool _isDownload;
        /// <summary>
        /// Handle returned by the pre-execute callback, kept so Cancel can stop that pending work
        /// as well.
        /// </summary>
        private IRequest _preExecuteTaskHandle;

        public GenericRequest(TokenState token, string name, RequestSuccessBlock success, RequestErrorBlock error, SessionRequestProgressUpdateBlock progress, SessionRequestFileDownloadedBlock downloaded, ProcessHeadersBlock headersHandler) : base(name, token, success, error, progress, downloaded)
        {
            this._isDownload = downloaded != null;
            this.HeadersHandler = headersHandler;
            Timeout = DefaultTimeout;
        }
        /// <summary>
        /// Passes null for the progress, downloaded and headers callbacks, so a request made this
        /// way is never treated as a download.
        /// </summary>
        public GenericRequest(TokenState token, string name, RequestSuccessBlock success, RequestErrorBlock error) : this(token, name, success, error, null, null, null)
        {
        }

        public CPDictionary ResponseHeaders { get; private set; }
        public int ResponseStatusCode { get; private set; }
        public RQCredentials Credentials { get; set; }
        public OAuthProvider OAuthProvider { get; set; }
        public ProcessHeadersBlock HeadersHandler { get; set; }

        public string BaseURL { get; set; }
        public string Action { get; set; }
        public CPDictionary Params { get; set; }
        public SessionHTTPMethod Method { get; set; }
        public string ContentType { get; set; }
        public string Accept { get; set; }
        // Session Timeout
        public int Timeout { get; set; }

        public CookieStorageMode CookieStorageMode { get; set; }

        public bool ForceSessionContentTypeToNone { get; set; }


        // Overrides

        public override string ResolveBaseURL() {
            return BaseURL;
        }

        public override string ResolveAction() {
            return Action;
        }

        public override CPDictionary ResolveParams() {
            return Params;
        }

        public override bool URLEncodeParams()
        {
            return true;
        }

        public override SessionHTTPMethod ResolveHTTPMethod() {
            return Method;
        }

        /// <summary>
        /// Each challenge value comes from Credentials when it is set and from the base class
        /// otherwise; the password and domain overrides below follow the same rule.
        /// </summary>
        public override string ResolveChallengeUsername() {
            if (Credentials == null) {
                return base.ResolveChallengeUsername();
            } else {
                return Credentials.Username;
            }
        }

        public override string ResolveChallengePassword() {
            if (Credentials == null) {
                return base.ResolveChallengePassword();
            } else {
                return Credentials.Password;
            }
        }
        public override string ResolveChallengeDomain() {
            if (Credentials == null) {
                return base.ResolveChallengeDomain();
            } else {
                return Credentials.Domain;
            }
        }

        public override int ResolveTimeout() {
            return Timeout;
        }

        protected override CookieStorageMode ResolveCookieStorageMode() {
            return this.CookieStorageMode;
        }

        public CPDictionary AdditionalRequestHeaders { get; set; }

        /// <summary>
        /// Creates the header dictionary on first use; a repeated name overwrites the earlier
        /// value.
        /// </summary>
        public void AddHeader(string name, string value) {
            if (this.AdditionalRequestHeaders == null) {
                this.AdditionalRequestHeaders = new CPDictionary();
            }
            this.AdditionalRequestHeaders[name] = value;
        }

        public string Body { get; set; }

        public Array BodyData { get; set; }

        public RequestPreExecuteBlock PreExecuteBlock { get; set; }

        public JsonPushEventHandler JsonPushEventHandler { get; set; }
        public SessionResponseType ResponseType { get; set; }
        public ProcessResponseStreamBlock ProcessResponseStreamBlock { get; set; }

        /// <summary>
        /// Builds a fresh dictionary on every call: Accept first, then Content-Type, then the
        /// additional headers merged with AddAll. When none of the three is set it returns null,
        /// not an empty dictionary. Sealed, so subclasses cannot change this merge.
        /// </summary>
        public sealed override CPDictionary ResolveAdditionalHeaderFields() {
            CPDictionary headers = new CPDictionary();
            if (this.Accept != null) {
                headers["Accept"] = this.Accept;
            }
            if (this.ContentType != null) {
                headers["Content-Type"] = this.ContentType;
            }
            if (this.AdditionalRequestHeaders != null) {
                headers.AddAll(this.AdditionalRequestHeaders);
            }
            if (headers.Count > 0)
                return headers;

            return null;
        }

        /// <summary>
        /// Streaming handlers take priority over the ResponseType property. A JSON push handler
        /// wins even when a stream block is also set, and ResponseType is used only when neither
        /// handler is present.
        /// </summary>
        public override SessionResponseType ResolveResponseType() {
            if (this.JsonPushEventHandler != null) {
                return SessionResponseType.JSON_STREAMING;
            } else if (this.ProcessResponseStreamBlock != null) {
                return SessionResponseType.STREAM;
            } else {
                return ResponseType;
            }
        }

        /// <summary>
        /// Keeps the status and headers so callers can read them after the response; null headers
        /// leave ResponseHeaders null.
        /// </summary>
        public override void ReceivedResponse(int statusCode, CPDictionary headers) {
            ResponseStatusCode = statusCode;
            ResponseHeaders = headers != null ? NativeDictionaryUtility.CopyDictionary(headers) : null;
        }

        /// <summary>
        /// A supplied HeadersHandler fully replaces the base header processing, and its boolean
        /// result is returned as is.
        /// </summary>
        public override bool ProcessHeaders(int statusCode, CPDictionary response) {
            if (HeadersHandler != null) {
                return HeadersHandler(statusCode, response);
            } else {
                return base.ProcessHeaders(statusCode, response);
            }
        }

        /// <summary>
        /// Set by the builder for HEAD requests; it forces None whatever the base class would
        /// choose.
        /// </summary>
        public override SessionContentType ResolveContentType() {
            if (ForceSessionContentTypeToNone) {
                return SessionContentType.None;
            }
            return base.ResolveContentType();
        }

        /// <summary>
        /// Calls ProcessResponseStreamBlock without a null check. It relies on that block being
        /// set, which is the case ResolveResponseType maps to STREAM.
        /// </summary>
        public override void ProcessResponseStream(Stream stream, ExecutionBlock block) {
            this.ProcessResponseStreamBlock(this, stream, block);
        }

        /// <summary>
        /// Each Process…Response override returns its input unchanged, so no conversion happens at
        /// this level for JSON, string, data or XML responses.
        /// </summary>
        public override object ProcessJSONResponse(CPJSONObject response) {
            return response;
        }

        public override object ProcessStringResponse(string response) {
            return response;
        }

        public override object ProcessDataResponse(Array response) {
            return response;
        }

        public override object ProcessXMLResponse(NativeXmlProxy response) {
            return response;
        }

        public override JsonPushEventHandler ResolveJsonPushEventHandler() {
            return this.JsonPushEventHandler;
        }

        public override SessionTaskType ResolveTaskType() {
            if (this._isDownload) {
                return SessionTaskType.Download;
            }else {
                return base.ResolveTaskType();
            }
        }

        /// <summary>
        /// Ignores the context id and token and returns the OAuthProvider property.
        /// </summary>
        protected override OAuthProvider ResolveProvider(string contextId, TokenState token) {
            return this.OAuthProvider;
        }

        public override string ResolvePostContent() {
            return Body;
        }

        public override Array ResolvePostContentData() {
            return BodyData;
        }

        /// <summary>
        /// With a PreExecuteBlock, the base Execute runs only when that block calls the
        /// continuation it was given, so the block can delay or skip the request. The handle it
        /// returns is kept for Cancel.
        /// </summary>
        public override void Execute() {
            if (this.PreExecuteBlock != null) {
                this._preExecuteTaskHandle =  this.PreExecuteBlock(this, ()=> { this.BaseExecute(); });
            }else {
                base.Execute();
            }
        }

        /// <summary>
        /// Lets the continuation reach base.Execute directly, bypassing this class's Execute so the
        /// pre-execute block is not run a second time.
        /// </summary>
        private void BaseExecute() {
            base.Execute();
        }

        /// <summary>
        /// Cancels the pre-execute task first and then the base request, so cancelling works both
        /// before and after the continuation has started the call.
        /// </summary>
        public override void Cancel() {
            if (this._preExecuteTaskHandle != null) {
                this._preExecuteTaskHandle.Cancel();
            }
            base.Cancel();
        }
    }
}
