/*
 * Collects the settings of one HTTP call through chained setters, each returning the builder, and
 * turns them into a GenericRequest in Build. Build adapts the simpler callbacks held here
 * (progress, downloaded, success, error) to the request-level callback shapes. It then layers
 * chained success handlers and an error interceptor on top, encodes form values into the body, and
 * copies every setting onto the request. BuildAndExecute builds and starts the request in one
 * call. MultipartFormDataPart separately renders one part of a multipart form body, a header block
 * plus content, either as bytes or as a stream.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;

namespace Infragistics {
    public class HttpRequestBuilder {

        private OAuthProvider _oauthProvider;
        private TokenState _tokenState;

        private string _url;
        /// <summary>
        /// Accumulated text from AppendStringToURL, handed to the request as its Action and
        /// resolved after the base URL.
        /// </summary>
        private string _urlAppend;
        private CPDictionary _urlParameters;
        private SessionHTTPMethod _method;
        private string _contentType;
        private string _accept;
        private string _body;
        private Array _bodyData;
        private CPDictionary _formValues;
        private int _timeout;
        private CloudErrorBlock _errorHandler;
        private ProgressFileBlock _progressFileHandler;
        private FileDownloadedBlock _fileDownloadedHandler;
        private ObjectBlock _successHandler;
        private RQCredentials _credentials;
        private CPDictionary _additionalHeaders;
        private CPList _chainedSuccessHandlers;
        private RequestPreExecuteBlock _preExecuteBlock;
        private RequestSuccessBlock _requestSuccessBlock;
        private RequestErrorBlock _requestErrorBlock;
        private RequestErrorInterceptorBlock _requestErrorInterceptorBlock;
        private JsonPushEventHandler _jsonPushEventHandler;
        private SessionResponseType _responseType;
        
        private bool _disableCallbacksOnMainThread;
        private ProcessHeadersBlock _headersHandler;
        private CookieStorageMode _cookieStorageMode;
        private ProcessResponseStreamBlock _processResponseStreamBlock;
        private long? _maxDownloadSize;
        private ObjectBlock _postBuildBlock;
        private bool _retainRequest = true;

        public HttpRequestBuilder(OAuthProvider oauthProvider, TokenState tokenState) : this() {
            this._oauthProvider = oauthProvider;
            this._tokenState = tokenState;
        }

        /// <summary>
        /// Defaults: the session default timeout, JSON responses and GET. The other constructor
        /// chains here first, then adds the OAuth provider and token.
        /// </summary>
        public HttpRequestBuilder() {
            this._timeout = SessionRequestBase.DEFAULT_TIMEOUT;
            this._responseType = SessionResponseType.JSON;
            this._method = SessionHTTPMethod.GET;
        }

        public static HttpRequestBuilder Create(OAuthProvider oauthProvider, TokenState tokenState) {
            return new HttpRequestBuilder(oauthProvider, tokenState);
        }

        public static HttpRequestBuilder Create() {
            return new HttpRequestBuilder();
        }

        public HttpRequestBuilder SetHttpMethod(SessionHTTPMethod method) {
            _method = method;
            return this;
        }

        public HttpRequestBuilder SetURL(string url) {
            _url = url;
            return this;
        }

        /// <summary>
        /// Appends accumulate: calls with users and then /42 give users/42. Null is ignored, so the
        /// Action stays null until the first non-null append.
        /// </summary>
        public HttpRequestBuilder AppendStringToURL(string urlAppend) {
            if (urlAppend == null) {
                return this;
            }
            if (_urlAppend == null) {
                _urlAppend = "";
            }
            _urlAppend += urlAppend;
            return this;
        }

        /// <summary>
        /// Replaces the whole parameter set, dropping anything added earlier with
        /// AddQueryParameter. The dictionary passed in is stored as is, so later AddQueryParameter
        /// calls write into that same object.
        /// </summary>
        public HttpRequestBuilder SetQueryParametersToURL(CPDictionary parameters) {
            _urlParameters = parameters;
            return this;
        }

        public HttpRequestBuilder AddQueryParameter(string name, string value) {
            if (_urlParameters == null) {
                _urlParameters = new CPDictionary();
            }
            _urlParameters[name] = value;
            return this;
        }

        public HttpRequestBuilder SetCredentials(RQCredentials credentials) {
            _credentials = credentials;
            return this;
        }

        /// <summary>
        /// In preemptive mode an Authorization header is written now, Basic followed by the Base64
        /// of username:password, and a null credential removes that header instead. In
        /// non-preemptive mode the credentials are stored for GenericRequest's challenge callbacks.
        /// </summary>
        public HttpRequestBuilder SetBasicAuthCredentials(RQCredentials credentials, bool preemptive) {
            if (preemptive == true) {
                if (credentials == null) {
                    if (_additionalHeaders != null) {
                        _additionalHeaders.Remove("Authorization");
                    }
                } else {
                    AddHeader("Authorization", "Basic " + NativeRequestUtility.Utility().Base64Encode((credentials.Username + ":" + credentials.Password)));
                }
            } else {
                _credentials = credentials;
            }
            return this;
        }

        public HttpRequestBuilder SetContentType(string contentType) {
            _contentType = contentType;
            return this;
        }

        public HttpRequestBuilder SetAccept(string accept) {
            _accept = accept;
            return this;
        }

        public HttpRequestBuilder SetResponseType(SessionResponseType responseType) {
            _responseType = responseType;
            return this;
        }

        public HttpRequestBuilder AddHeader(string key, string value) {
            if (_additionalHeaders == null) {
                _additionalHeaders = new CPDictionary();
            }
            _additionalHeaders[key] = value;
            return this;
        }

        public HttpRequestBuilder AddHeaders(CPDictionary headers) {
            if (headers == null) {
                return this;
            }

            if (_additionalHeaders == null) {
                _additionalHeaders = new CPDictionary();
            }

            _additionalHeaders.AddAll(headers);
            return this;
        }

        public HttpRequestBuilder SetBody(string body) {
            _body = body;
            return this;
        }

        public HttpRequestBuilder SetBodyData(Array data) {
            _bodyData = data;
            return this;
        }

        /// <summary>
        /// Null values are skipped. Once any form value exists, Build encodes them as a query
        /// string, and that string replaces any SetBody text.
        /// </summary>
        public HttpRequestBuilder AddFormAttribute(string name, string value) {
            if (value == null) {
                return this;
            }
            if (_formValues == null) {
                _formValues = new CPDictionary();
            }
            _formValues[name] = value;
            return this;
        }

        public HttpRequestBuilder SetTimeout(int timeout) {
            _timeout = timeout;
            return this;
        }

        public HttpRequestBuilder SetCookieStorageMode(CookieStorageMode mode) {
            _cookieStorageMode = mode;
            return this;
        }

        public HttpRequestBuilder SetMaxDownloadSize(long? maxDownloadSize) {
            _maxDownloadSize = maxDownloadSize;
            return this;
        }

        public HttpRequestBuilder SetErrorHandler(CloudErrorBlock errorHandler) {
            _errorHandler = errorHandler;
            return this;
        }

        public HttpRequestBuilder SetProgressHandler(ProgressFileBlock handler) {
            _progressFileHandler = handler;
            return this;
        }

        public HttpRequestBuilder SetFileDownloadedHandler(FileDownloadedBlock handler) {
            _fileDownloadedHandler = handler;
            return this;
        }

        public HttpRequestBuilder SetSuccessHandler(ObjectBlock handler) {
            _successHandler = handler;
            return this;
        }

        /// <summary>
        /// Shares the success field with SetSuccessHandler, so whichever is called last wins. The
        /// wrapper casts the response to CPJSONObject, so a response of another type fails the cast
        /// when the callback runs.
        /// </summary>
        public HttpRequestBuilder SetJSONSuccessHandler(CPJSONObjectBlock handler) {
            _successHandler = (new ObjectBlock((o) =>{
                handler((CPJSONObject) o);
            }));
            return this;
        }

        public HttpRequestBuilder SetRequestSuccessBlock(RequestSuccessBlock block) {
            _requestSuccessBlock = block;
            return this;
        }

        /// <summary>
        /// The interceptor decides whether the normal error callback runs; Build shows how they are
        /// combined.
        /// </summary>
        public HttpRequestBuilder SetRequestErrorInterceptorBlock(RequestErrorInterceptorBlock block) {
            _requestErrorInterceptorBlock = block;
            return this;
        }

        public HttpRequestBuilder SetRequestErrorBlock(RequestErrorBlock block) {
            _requestErrorBlock = block;
            return this;
        }


        /// <summary>
        /// Handlers run in the order they were added, each receiving the previous one's return
        /// value.
        /// </summary>
        public HttpRequestBuilder ChainSuccessHandler(ProcessObjectBlock handler) {
            if (_chainedSuccessHandlers == null) {
                _chainedSuccessHandlers = new CPList();
            }
            _chainedSuccessHandlers.Add(handler);
            return this;
        }

        public HttpRequestBuilder SetPreExecuteBlock(RequestPreExecuteBlock block) {
            _preExecuteBlock = block;
            return this;
        }

        /// <summary>
        /// Build then sets ExecuteCallbacksOnMainThread to false; without this call the request
        /// keeps its own default.
        /// </summary>
        public HttpRequestBuilder DisableCallbacksOnMainThread() {
            _disableCallbacksOnMainThread = true;
            return this;
        }

        public HttpRequestBuilder SetHeadersHandler(ProcessHeadersBlock headersHandler) {
            _headersHandler = headersHandler;
            return this;
        }

        public HttpRequestBuilder SetPostBuildBlock(ObjectBlock postBuildBlock) {
            _postBuildBlock = postBuildBlock;
            return this;
        }

        public HttpRequestBuilder SetRetainRequest(bool v) {
            _retainRequest = v;
            return this;
        }

        /// <summary>
        /// Each captured delegate is copied to a local before the lambda, so changing the builder's
        /// callbacks after Build does not alter a request that was already built.
        /// </summary>
        public Request Build() {

            SessionRequestProgressUpdateBlock progressBlock = null;
            if (this._progressFileHandler != null) {
                ProgressFileBlock progressFileHandler = this._progressFileHandler;
                progressBlock = (RequestBase r, long b, long t) => {
                    progressFileHandler(b, t);
                };
            }

            SessionRequestFileDownloadedBlock downloadedBlock = null;
            if (this._fileDownloadedHandler != null) {
                FileDownloadedBlock fileDownloadedHandler = this._fileDownloadedHandler;
                downloadedBlock = (RequestBase r, string path) => {
                    fileDownloadedHandler(path);
                };
            }

            // Success precedence: SetSuccessHandler overrides SetRequestSuccessBlock, and chained
            // handlers override both. Example: with a success handler and chained handlers f then
            // g, only g(f(response)) is computed, the result is dropped, and the success handler
            // never runs.
            RequestSuccessBlock successBlock = this._requestSuccessBlock;
            if (this._successHandler != null) {
                ObjectBlock successHandler = this._successHandler;
                successBlock = (RequestBase r, object o) => {
                    successHandler(o);
                };

            }
            if (this._chainedSuccessHandlers != null) {
                CPList chainedSuccessHandlers = this._chainedSuccessHandlers;
                successBlock = (r,o) => {
                    object returnValue = o;
                    for (int i = 0, n = chainedSuccessHandlers.Count; i < n; i++) {
                        returnValue = (((ProcessObjectBlock)chainedSuccessHandlers[i])(returnValue));
                    }
                };
            }


            // The error handler overrides the RequestErrorBlock, and the interceptor then wraps
            // whichever of them was chosen.
            RequestErrorBlock errorBlock = this._requestErrorBlock;
            if(this._errorHandler != null) {
                CloudErrorBlock errorHandler = this._errorHandler;
                errorBlock = (r, e) => {
                    errorHandler(e);
                };
            }
            
            if (this._requestErrorInterceptorBlock != null) {
                RequestErrorInterceptorBlock requestErrorInterceptorBlock = this._requestErrorInterceptorBlock;
                RequestErrorBlock originalErrorHandler = errorBlock;
                errorBlock = (r, e) => {
                    // The original error callback runs only when the interceptor returns true and
                    // one exists. The cast to GenericRequest matches the type Build creates.
                    if(requestErrorInterceptorBlock((GenericRequest)r, e) && originalErrorHandler != null) {
                        originalErrorHandler(r, e);
                    }
                };
            }
            
            string postBody = this._body;
            // Form values win over the plain body; BuildQueryString is given true, the same flag
            // GenericRequest uses for URL-encoding its parameters.
            if (this._formValues != null) {
                postBody = RQHTTPUtils.BuildQueryString(this._formValues, true);
            }

            // The request gets a null name, and the token goes to the base class.
            GenericRequest session = new GenericRequest(_tokenState, null, successBlock, errorBlock, progressBlock, downloadedBlock, _headersHandler);
            session.OAuthProvider = this._oauthProvider;
            session.BaseURL = this._url;
            session.Params = this._urlParameters;
            session.Action = this._urlAppend;
            session.Method = this._method;
            session.ContentType = this._contentType;
            session.Accept = this._accept;
            session.Body = postBody;
            session.BodyData = this._bodyData;
            session.Timeout = this._timeout;
            session.Credentials = this._credentials;
            session.AdditionalRequestHeaders = this._additionalHeaders;
            session.PreExecuteBlock = this._preExecuteBlock;
            session.JsonPushEventHandler = this._jsonPushEventHandler;
            session.ResponseType = this._responseType;
            session.CookieStorageMode = _cookieStorageMode;
            session.MaxDownloadSize = _maxDownloadSize;
            session.ProcessResponseStreamBlock = this._processResponseStreamBlock;

            // HEAD requests always get ForceSessionContentTypeToNone, so their resolved content
            // type is None whatever content type was set.
            if(_method == SessionHTTPMethod.HEAD) {
                session.ForceSessionContentTypeToNone = true;
            }
            if (this._disableCallbacksOnMainThread) {
                session.ExecuteCallbacksOnMainThread = false;
            }
            // Runs last, so it sees the fully configured request and can adjust it before it is
            // returned.
            if(_postBuildBlock != null) {
                _postBuildBlock(session);
            }

            return session;
        }

        public HttpRequestBuilder ProcessResponseStream(ProcessResponseStreamBlock block) {
            _processResponseStreamBlock = block;
            return this;
        }

        public HttpRequestBuilder ExpectJSONAndStreamParse(JsonPushEventHandler jsonPushEventHandler) {
            _jsonPushEventHandler = jsonPushEventHandler;
            return this;
        }

        /// <summary>
        /// Returns the request already started, so the caller can still cancel it.
        /// </summary>
        public Request BuildAndExecute() {
            Request request = Build();
            request.Execute();
            return request;
        }
    }

    /// <summary>
    /// The header block is a Content-Disposition line, an optional Content-Type line and a blank
    /// line. The file bytes follow when FilePath is set, otherwise Value. No boundary lines are
    /// added here.
    /// </summary>
    public class MultipartFormDataPart {

        public const string CRLF = "\r\n";

        public string Name { get; set; }
        public string Value { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string ContentType { get; set; }

        /// <summary>
        /// Builds the whole part in memory as one byte array: the UTF-8 header block followed by
        /// the file contents or the UTF-8 Value.
        /// </summary>
        public Array ToData() {
            NativeRequestUtility nativeUtil = NativeRequestUtility.Utility();
            Array d = NativeStringUtility.UTF8EncodeString(this.GetContentDispositionString());
            if (this.FilePath != null) {
                Array fileBytes = NativeFileUtility.ReadFile(this.FilePath);
                d = nativeUtil.AppendNativeData(d, fileBytes);
            } else {
                d = nativeUtil.AppendStringToNativeData(d, this.Value);
            }
            return d;
        }

        /// <summary>
        /// Chains a header stream with a file or string stream and stores the total byte count in
        /// ContentLength as a side effect. Example: a 100-byte header block and a 2048-byte file
        /// give 2148.
        /// </summary>
        public Stream ToInputStream() {
            NativeRequestUtility nativeUtil = NativeRequestUtility.Utility();
            CPList streams = new CPList();
            long contentLength = 0;

            string contentDisposition = this.GetContentDispositionString();
            streams.Add(nativeUtil.GetStringInputStream(contentDisposition));
            contentLength += NativeStringUtility.LengthOfBytesUsingUTF8Encoding(contentDisposition);

            if (this.FilePath != null) {
                streams.Add(nativeUtil.GetFileInputStream(this.FilePath));
                contentLength += NativeFileUtility.GetFileSize(this.FilePath);
            } else {
                streams.Add(nativeUtil.GetStringInputStream(this.Value));
                contentLength += NativeStringUtility.LengthOfBytesUsingUTF8Encoding(this.Value);
            }
            this._contentLength = contentLength;
            return nativeUtil.GetSequenceInputStream(streams);
        }

        private long _contentLength = 0L;
        /// <summary>
        /// Stays 0 until ToInputStream has been called; ToData does not update it.
        /// </summary>
        public long ContentLength { get { return _contentLength; } }

        private string GetContentDispositionString() {
            // Example: Name file, FileName a.txt and ContentType text/plain give the disposition
            // line, then Content-Type: text/plain, then an empty line, each ending in CRLF. Quotes
            // inside Name or FileName are inserted unescaped.
            string contentDisposition = "Content-Disposition: form-data; name=\"" + this.Name + "\"";
            if (this.FileName != null) {
                contentDisposition += "; filename=\"" + this.FileName + "\"";
            }
            contentDisposition += CRLF;
            if (this.ContentType != null) {
                contentDisposition += "Content-Type: " + this.ContentType + CRLF;
            }
            contentDisposition += CRLF;

            return contentDisposition;
        }
    }
}
