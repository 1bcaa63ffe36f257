using System;
using System.IO;

namespace Infragistics
{
    /// <summary>
    /// Abstraction mechanism used for processing session requests
    /// </summary>
	public abstract class SessionRequestBase : Request, SessionDelegate
	{
		private SessionTask _session;
        /// <summary>
        /// Set by Error and cleared only by Retry, so once an error was reported SessionComplete
        /// reports no success on this run.
        /// </summary>
        private bool _errorOccurred = false;
        private string _multipartFormDataBoundary = null;
        /// <summary>
        /// -1 is passed through as the timeout unless a subclass overrides ResolveTimeout.
        /// </summary>
        public static readonly int DEFAULT_TIMEOUT = -1;


        public SessionRequestBase(RequestSuccessBlock success, RequestErrorBlock error)
            : base(success, error)
        {
        }

        public SessionRequestBase(string key, RequestSuccessBlock success, RequestErrorBlock error)
            : base(key, success, error)
        {
        }

        public SessionRequestBase(String contextId, String key, RequestSuccessBlock success, RequestErrorBlock error)
            : base(contextId, key, success, error)
        {
        }

        public SessionRequestBase(String contextId, String key, RequestSuccessBlock success, RequestErrorBlock error, SessionRequestProgressUpdateBlock progress, SessionRequestFileDownloadedBlock downloaded)
            : base(contextId, key, success, error, progress, downloaded)
        {
        }

        /// <returns>
        /// Resolves the base URL of the request.
        /// </returns>
        public abstract string ResolveBaseURL();

        /// <returns>
        /// Resolves the action appended to the base URL.
        /// </returns>
        public abstract string ResolveAction();
        
        public override void Execute() {
		    // The session is kept so Cancel can stop the same task later.
		    _session = CreateSession();
            // CreateSession returns null when the platform could not create the web request;
            // nothing runs and no handler is called here.
            if (_session == null)
                return; // In error case the session will be null
		    NativeRequestUtility.Utility().ExecuteTask(_session);
	    }

        /// <returns>
		/// Cancels the request.
		/// </returns>
        public override void Cancel() {
            // Cancel marks the request canceled first so callbacks racing with the platform cancel
            // are ignored.
            base.Cancel();
		    if (_session != null) {
			    NativeRequestUtility.Utility().CancelTask(_session);
		    }
	    }

	    /// <returns>
		/// Resolves the http method to be used for the request. Defaults to SessionHTTPMethod.GET.
		/// </returns>
	    public virtual SessionHTTPMethod ResolveHTTPMethod() {
		    return SessionHTTPMethod.GET;
	    }

	    /// <returns>
		/// Resolves the content type of the request being send.
		/// </returns>
	    public virtual SessionContentType ResolveContentType() {
		    return SessionContentType.JSON;
	    }

	    /// <returns>
		/// Resolves the response type used to downalod the request.
		/// </returns>
	    public virtual SessionResponseType ResolveResponseType() {
		    return SessionResponseType.JSON;
	    }
        
	    /// <returns>
		/// Resolves the handler that gets called when the request has been upgraded to a Websocket session and 
		/// content has been pushed to the device
		/// </returns>
	    public virtual JsonPushEventHandler ResolveJsonPushEventHandler() {
		    return null;
	    }

        /// <returns>
        /// Resolves the type of the session to be used.
        /// </returns>
	    public virtual SessionType ResolveSessionType() {
		    return SessionType.Normal;
	    }

	    /// <returns>
		/// Resolves the session task type to be used to transfer the request data.
		/// </returns>
	    public virtual SessionTaskType ResolveTaskType () {
		    return SessionTaskType.Data;
	    }
	    
	    // total URL will include the base URL + action + params (when ParamsInRequestURL() is true)
	    public virtual String ResolveURL () {
		    String url = ResolveBaseURL();
		    String action = ResolveAction();
		    // A null action leaves the base URL as it is; the params are added either way.
		    if (action != null) {
			    url += action;
		    }
		    if (ParamsInRequestURL()) {
			    String queryString = RQHTTPUtils.BuildQueryString(ResolveParams(), URLEncodeParams());
			    if (queryString != null && queryString.Length > 0) {
				    url += (CPStringUtility.GetQueryString(url) == null ? "?" : "&") + queryString;
			    }
		    }
		    return url;
	    }

	    /// <returns>
		/// Returns whether each parameter string should be URL encoded. Defaults to false.
		/// </returns>
	    public virtual bool URLEncodeParams() {
		    return false;
	    }

	    /// <returns>
		/// Returns whether the parameters should be added to the URL as query string parameters.  Defaults to true.
		/// </returns>
	    public virtual bool ParamsInRequestURL () {
		    return true;
	    }

	    /// <returns>
		/// Resolves the parameters to include in the post content.
		/// </returns>
	    public virtual CPDictionary ResolveParams () {
		    return new CPDictionary();
	    }

	    /// <returns>
		/// Resolves the content string to be added as the request post content (if one is provided). Based on ResolveParams().
		/// </returns>
	    public virtual string ResolvePostContent () {
		    // Params go in either the URL or the body, never both; with params in the URL the body
		    // stays null here.
		    return ParamsInRequestURL() ? null : RQHTTPUtils.BuildQueryString(ResolveParams(), URLEncodeParams());
	    }

	    /// <returns>
		/// Resolve the post content as a JSON object
		/// </returns>
	    public virtual System.Object ResolvePostContentAsObject () {
            return null;
	    }

	    /// <returns>
		/// Resolves a Data object to be added as the request post content (if one is provided).
		/// </returns>
	    public virtual System.Array ResolvePostContentData () {
		    return null;
	    }

	    /// <returns>
		/// Resolves a data stream to be added as the request post content (if one is provided).
		/// </returns>
	    public virtual System.IO.Stream ResolvePostContentDataStream () {
		    return null;
	    }

	    /// <returns>
		/// Resolves a file path to be streamed as the request post content (if one is provided).
		/// </returns>
	    public virtual string ResolvePostContentFilePath () {
		    return null;
	    }

	    /// <returns>
		/// Returns whether to use authentication and which type should be used.
		/// </returns>
	    public virtual string ResolveAuthorization () {
		    return null;
	    }

	    /// <returns>
		/// Returns the windows authentication domain resolved for the request if using SessionAuthorizationWindows
		/// </returns>
	    public virtual string ResolveDomain () {
		    return null;
	    }

	    /// <returns>
		/// Returns the authentication username resolved for the request if using one of SessionAuthorizationBasic/Digest/NTLM1/NTLM2/Windows
		/// </returns>
	    public virtual string ResolveUserName () {
		    return null;
	    }

	    /// <returns>
		/// Returns the authentication password resolved for the request if using one of SessionAuthorizationBasic/Digest/NTLM1/NTLM2/Windows
		/// </returns>
	    public virtual string ResolvePassword () {
		    return null;
	    }

	    /// <returns>
		/// Returns the windows authentication domain resolved for the request if using SessionAuthorizationWindows and in a challenge situation.
		/// By default delegates to ResolveDomain().
		/// </returns>
	    public virtual string ResolveChallengeDomain () {
		    // Challenge credentials default to the normal ones, so overriding only ResolveDomain,
		    // ResolveUserName and ResolvePassword covers both.
		    return ResolveDomain();
	    }

	    /// <returns>
		/// Returns the authentication username resolved for the request if using one of SessionAuthorizationBasic/Digest/NTLM1/NTLM2/Windows and in a challenge situation.
		/// By default delegates to ResolveUserName().
		/// </returns>
	    public virtual string ResolveChallengeUsername () {
            return ResolveUserName();
	    }

	    /// <returns>
		/// Returns the authentication password resolved for the request if using one of SessionAuthorizationBasic/Digest/NTLM1/NTLM2/Windows and in a challenge situation.
		/// By default delegates to ResolvePassword().
		/// </returns>
	    public virtual string ResolveChallengePassword () {
            return ResolvePassword();
	    }

	    /// <returns>
		/// Resolves the list of additional header fields to be sent with the request.
		/// </returns>
        public virtual CPDictionary ResolveAdditionalHeaderFields() {
		    return null;
	    }

        /// <summary>
        /// Determines whether the session should automatically navigate what seems to be a redirect response. Defaults to true.
        /// </summary>
        /// <returns>True if auto redirect should be enabled, otherwise false</returns>
	    public virtual bool ResolveAllowAutoRedirect() {
		    return true;
	    }

	    /// <returns>
		/// Resolves the JSON response object to be returned in the delegate.
		/// </returns>
	    public virtual System.Object ProcessJSONResponse(CPJSONObject response) {
		    return null;
	    }

	    /// <returns>
		/// Resolves the data response object to be returned in the delegate.
		/// </returns>
	    public virtual System.Object ProcessDataResponse(System.Array response) {
		    return null;
	    }

        /// <returns>
        /// Resolves the string response object to be returned in the delegate.
        /// </returns>
        public virtual System.Object ProcessStringResponse(System.String response){
            // Strings are passed through as they are, unlike the other Process hooks, which return
            // null unless overridden.
            return response;
        }
        
	    /// <returns>
		/// Resolves the XML response object to be returned in the delegate.
		/// </returns>
	    public virtual System.Object ProcessXMLResponse(NativeXmlProxy response) {
		    return null;
	    }

	    public string GetHTTPMethodString () {
		    switch (ResolveHTTPMethod()) {
		    case SessionHTTPMethod.GET:
			    return "GET";
		    case SessionHTTPMethod.POST:
			    return "POST";
		    case SessionHTTPMethod.DELETE:
			    return "DELETE";
		    case SessionHTTPMethod.PUT:
			    return "PUT";
		    case SessionHTTPMethod.PATCH:
			    return "PATCH";
		    case SessionHTTPMethod.HEAD:
			    return "HEAD";
		    default:
			    // Methods outside these six map to null, which is then passed as the method string
			    // to the platform request.
			    return null;
		    }
	    }

	    public string GetContentTypeString () {
		    SessionContentType type = ResolveContentType();
		    if (type == SessionContentType.XML) {
			    return "text/xml; charset=utf-8";
		    } else if (type == SessionContentType.URLEncodeForm) {
			    return "application/x-www-form-urlencoded";
		    } else if (type == SessionContentType.SoapXML) {
			    return "application/soap+xml; charset=utf-8";
		    } else if (type == SessionContentType.JSON) {
			    return "application/json";
		    } else if (type == SessionContentType.OctetStream) {
			    return "application/octet-stream";
		    } else if (type == SessionContentType.AmazonJSON) {
			    return "application/x-amz-json-1.1";
		    } else if (type == SessionContentType.MultipartFormData) {
			    // The boundary is cached per request, so this header and the body built with
			    // GetMultipartFormDataBoundary agree.
			    return "multipart/form-data; boundary=" + GetMultipartFormDataBoundary();
		    }
		    // Content types such as None give no header value.
		    return null;
	    }

	    //http://www.w3.org/TR/REC-html40/interact/forms.html#h-17.13.4.2
	    //The boundary should be no longer than 70 characters and can't use a colon (:) for the boundary.
	    protected virtual string GetMultipartFormDataBoundary() {
		    if (_multipartFormDataBoundary == null) {
			    // Generated once on first use and then reused for every later call on this
			    // request.
			    _multipartFormDataBoundary = CPStringUtility.GenerateUniquieID();
		    }
		    return _multipartFormDataBoundary;
	    }

	    public SessionTask CreateSession () {
		    URLRequest request = new URLRequest();
		    // Every content source is resolved and handed over; which one the platform sends is
		    // decided outside this class.
		    request.content = ResolvePostContent();
		    request.contentObject = ResolvePostContentAsObject();
            request.contentType = ResolveContentType();
            request.contentData = ResolvePostContentData();
		    request.contentDataStream = ResolvePostContentDataStream();
		    request.contentFilePath = ResolvePostContentFilePath();
		    request.method = ResolveHTTPMethod();
		    request.additionalHeaders = ResolveAdditionalHeaderFields();
            request.responseType = ResolveResponseType();
		    request.authorization = ResolveAuthorization();
		    request.allowAutoRedirect = ResolveAllowAutoRedirect();
		    request.executeCallbacksOnMainThread = ExecuteCallbacksOnMainThread;
		    request.timeout = ResolveTimeout();
		    request.cookieStorageMode = ResolveCookieStorageMode();
            request.maxDownloadSize = MaxDownloadSize;

		    string httpMethod = GetHTTPMethodString();
		    // An explicit Content-Type in the additional headers takes precedence over
		    // ResolveContentType.
		    string contentType = request.GetContentTypeHeaderValue();
		    if (contentType == null) {
			    contentType = GetContentTypeString();
		    }
		    SessionType sessionType = ResolveSessionType();
				
		    // The URL is resolved after the body, so params may appear in both only if a subclass
		    // overrides ResolvePostContent.
		    string url = ResolveURL();
		    request.webRequest = NativeRequestUtility.Utility().CreateRequest(url, request, httpMethod, contentType, sessionType, this);
		    if (request.webRequest == null)
			    return null; // Happens if the platform cannot create the request

		    return NativeRequestUtility.Utility().CreateSession(ResolveTaskType(), sessionType, request, this);
	    }

        /// <summary>
        /// Determines the maximum time of the session to last
        /// </summary>
        /// <returns>The larger the number the longer the session will last</returns>
        public virtual int ResolveTimeout() {
            return DEFAULT_TIMEOUT;
        }

        protected virtual CookieStorageMode ResolveCookieStorageMode() {
            return CookieStorageMode.Undefined;
        }
	
	    public virtual void  SessionLongRunningResponseReceived(SessionTask task, string longRunningId) {
	    }

	    public virtual bool SessionSupportsLongRunningResponse() {
		    return false;
	    }

	    public void SessionFailedWithError(SessionTask task, CloudError error) {
		    Error(error);
	    }

	    public virtual void ReceivedResponse(int statusCode, CPDictionary headers) {
	    }

	    public virtual bool ProcessHeaders(int statusCode, CPDictionary response) {
		    return false;
	    }
	    
	    public virtual void ProcessResponseStream (Stream stream, ExecutionBlock block) {
		    // The default does no stream processing and continues straight away; overrides must
		    // still invoke the block.
		    block.Invoke();
	    }

	    public void SessionComplete(SessionTask task, Object response) {
            // A canceled request still reaches here from the transport, so the response is neither
            // processed nor reported.
            if (IsCanceled)
                return;

		    object responseObj = null;
		    // The response is cast to the type matching the declared response type; a mismatch
		    // throws an invalid cast.
		    if (task.request.responseType == SessionResponseType.JSON) {
			    responseObj = ProcessJSONResponse((CPJSONObject) response);
		    } else if (task.request.responseType == SessionResponseType.DATA) {
			    responseObj = ProcessDataResponse((System.Array) response);
		    } else if (task.request.responseType == SessionResponseType.XML) {
			    responseObj = ProcessXMLResponse((NativeXmlProxy) response);
		    }
            else if(task.request.responseType == SessionResponseType.STRING) {
                responseObj = ProcessStringResponse((string)response);
            }
            
            // An error reported during processing, for example by a Process hook, suppresses the
            // success call.
            if(!_errorOccurred)
			    Success(responseObj);
		}

	    public override void Error(CloudError error) {
            // The flag is set even when the request is canceled and the handler is skipped.
            _errorOccurred = true;
		    base.Error(error);
	    }

	    public virtual void SessionDownloadUpdate(SessionTask task, long bytes, long totalBytes) {
		    ProgressUpdate(task, bytes, totalBytes);
	    }

	    public virtual void SessionUploadUpdate(SessionTask task, long bytes, long totalBytes) {
            ProgressUpdate(task, bytes, totalBytes);
	    }

	    public void SessionFileDownloaded(SessionTask task, String location) {
		    // Download and progress notifications are not checked against cancellation.
		    if (DownloadBlock != null)
			    DownloadBlock.Invoke(this, location);
	    }
	    
	    private void ProgressUpdate(SessionTask task, long bytes, long totalBytes) {
		    if (ProgressBlock != null)
			    ProgressBlock.Invoke(this, bytes, totalBytes);
	    }

        /// <returns>
        /// Executes the request again and resets the error flag
        /// </returns>
        public override void Retry() {
            // Cleared before re-executing so a successful retry can report success.
            _errorOccurred = false;
            base.Retry();
        }

	}
}
