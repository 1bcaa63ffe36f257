/*
 * Runs the interactive authorization-code login. Execute builds the authorize request from
 * ResolveParams and opens it in one of two ways: it loads it in the supplied web view, or, when
 * the provider needs a loopback redirect, it opens the system browser while a one-shot TCP
 * listener on the loopback address waits for the redirect. Both paths end in
 * CheckURLForAccessCode, which matches the URL against the redirect URI and passes it to
 * ProcessOAuthCallback to check the state and extract the code. ProcessAccessCode then runs an
 * OAuthGetTokenRequest carrying the PKCE verifier. FoundToken turns the JSON into a Token and
 * reports it through Success, optionally after a browser logout. The expected state and the code
 * verifier are fields written by ResolveParams and read when the callback arrives.
 */
using System;
using System.Threading.Tasks;
using System.Diagnostics;

using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace Infragistics
{
    public class OAuthLoginRequest : SessionRequestBase, OAuthLoginWebRequestDelegate
    {
        private OAuthProvider _provider;
        /// <summary>
        /// Opaque web view handed to the native request utility for loading and logout; this class
        /// never inspects it.
        /// </summary>
        private object/*WebView*/ _browser;
        /// <summary>
        /// When true, a newly obtained token is held in _token and a provider logout runs before
        /// Success is reported.
        /// </summary>
        private bool _logoutFirst;
        private string _hintEmail;
        /// <summary>
        /// Set by ResolveParams when UsePKCE is on, and forwarded to the token request as
        /// code_verifier.
        /// </summary>
        private string _codeVerifier;
        /// <summary>
        /// State sent in the authorize URL, which the callback must echo back (see
        /// IsExpectedState).
        /// </summary>
        private string _expectedState;

        /// <summary>
        /// Non-null while a code exchange is in flight, so a second callback cannot start another
        /// exchange.
        /// </summary>
        private OAuthGetTokenRequest _getTokenRequest;
        /// <summary>
        /// Filled only on the logout-first path, so that LogoutFinished can report it.
        /// </summary>
        private Token _token;

        /// <summary>
        /// Called with true when the external browser is launched and with false once the loopback
        /// redirect arrives, letting a UI show a waiting state.
        /// </summary>
        public ExecutionBoolBlock ToggleEmptyStateBlock { get; set; }

        public OAuthLoginRequest(string key, object webview, OAuthProvider provider, RequestSuccessBlock success, RequestErrorBlock error) :
            base(key, success, error)
        {
            _browser = webview;
            _provider = provider;
            _logoutFirst = false;
        }

        public OAuthLoginRequest(string key, object webview, string hintEmail, OAuthProvider provider, RequestSuccessBlock success, RequestErrorBlock error) :
            base(key, success, error)
        {
            _browser = webview;
            _provider = provider;
            _hintEmail = hintEmail;
            _logoutFirst = false;
        }

        public OAuthLoginRequest(string contextId, string key, object webview, string hintEmail, OAuthProvider provider, RequestSuccessBlock success, RequestErrorBlock error) :
            base(contextId, key, success, error)
        {
            _browser = webview;
            _provider = provider;
            _hintEmail = hintEmail;
            _logoutFirst = false;
        }

        /// <summary>
        /// Notified on the main thread with every non-sentinel URL passed to CheckURLForAccessCode,
        /// not only the redirect.
        /// </summary>
        public StringBlock UrlChanged { get; set; }
        public ExecutionBoolBlock NavigationFailed { get; set; }

        protected object/*WebView*/ Browser { get { return _browser; } }

        public bool LogoutFirst { get { return _logoutFirst; } set { _logoutFirst = value; } }

        public OAuthProvider AuthProvider { get { return _provider; } }

        /// <summary>
        /// Sentinel passed as the request URL to CheckURLForAccessCode. In that case the code
        /// itself travels in the redirectUri argument and goes to CodeForAppleReady.
        /// </summary>
        public static string AppleProvidingCodeKey = "apple";

        /// <summary>
        /// When set, ResolveParams adds an S256 code challenge and keeps the verifier for the token
        /// exchange.
        /// </summary>
        public bool UsePKCE { get; set; }

        public bool UseNativeBrowser { get; set; }

        /// <summary>
        /// Only reflects UseNativeBrowser. Login chooses between the web view and the system
        /// browser by IsLoopbackRedirectRequired, not by this.
        /// </summary>
        public bool ShouldUseNativeBrowser() 
        {
            return UseNativeBrowser;
        }

        public override string ResolveBaseURL()
        {
            return _provider.GetAuthURL();
        }

        public override string ResolveAction()
        {
            return _provider.GetAuthAction();
        }

        public override bool URLEncodeParams()
        {
            return _provider.ShouldURLEncodeParams();
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override SessionResponseType ResolveResponseType()
        {
            return SessionResponseType.STRING;
        }

        /// <summary>
        /// Has side effects on every call. It may start a loopback listener (through
        /// GetRedirectURI), it records a new expected state, and with PKCE it makes a new verifier,
        /// replacing the ones a pending callback is checked against.
        /// </summary>
        public override CPDictionary ResolveParams()
        {
            CPDictionary paramList = new CPDictionary();
            OAuthProvider provider = _provider;
            paramList["response_type"] = "code";
            paramList["client_id"] = provider.GetClientID();
            // For loopback providers this starts a TCP listener and returns its URI, so the port
            // is known only after this call.
            paramList["redirect_uri"] = GetRedirectURI();

            string scope = provider.GetScope();
            if (scope != null)
            {
                paramList["scope"] = scope;
            }

            string response_mode = provider.GetResponseMode();
            if(response_mode != null)
            {
                paramList["response_mode"] = response_mode;
            }

            string state = provider.GetState();
            if (state == null)
            {
                // With no configured state, 32 random bytes become a 64-character uppercase hex
                // string.
                state = Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(32));
            }
            // Remembered so that ProcessOAuthCallback can reject a redirect whose state differs.
            _expectedState = state;
            paramList["state"] = state;

            // login_hint is skipped when the email is null or empty.
            if (_hintEmail != null && _hintEmail.Length > 0)
            {
                paramList["login_hint"] = _hintEmail;
            }

            if (UsePKCE)
            {
                // Each call makes a new verifier. Only its challenge goes into the URL; the
                // verifier stays here for ProcessAccessCode.
                _codeVerifier = NativePKCEUtility.GenerateCodeVerifier();
                paramList["code_challenge"] = NativePKCEUtility.GetCodeChallenge(_codeVerifier);
                paramList["code_challenge_method"] = "S256";
            }

            // Runs last, so a provider can add keys after the standard ones are in place.
            provider.AddAdditionalAccessCodeParams(paramList);

            return paramList;
        }

        /// <summary>
        /// Virtual so subclasses can force or suppress the loopback flow. With a null provider
        /// there is no loopback.
        /// </summary>
        protected virtual bool IsLoopbackRedirectRequired()
        {
            return _provider != null && _provider.IsLoopbackRedirectRequired();
        }

        private string GetRedirectURI()
        {
            if(IsLoopbackRedirectRequired())
            {
                return StartLoopbackRedirect();
            }
            else
            {
                return _provider.GetRedirectURI();
            }
        }

        /// <summary>
        /// Does not call the base Execute: the login is driven by the browser and finishes through
        /// callbacks.
        /// </summary>
        public override void Execute()
        {
            Login();
        }

        virtual protected void Logout()
        {
            // The token is passed so a provider can build a logout URL for that session. The base
            // provider ignores it and returns null.
            string url = _provider.GetLogoutUrl(_token);
            Logout(url);
        }

        /// <summary>
        /// A null URL skips the browser and finishes at once. Otherwise the native utility loads
        /// the URL and gets this request as its delegate.
        /// </summary>
        virtual protected void Logout(string url)
        {
            if (url != null)
            {
                NativeRequestUtility.Utility().LogoutInBrowser(url, _browser, this);
            }
            else
            {
                LogoutFinished();
            }
        }

        virtual public void LogoutFinished()
        {
            // Reports the token saved by SuccessWithToken, so the logout-first path still delivers
            // the login result.
            base.Success(_token);
        }

        /// <summary>
        /// Only the first code starts an exchange. Later codes are dropped until FoundToken or the
        /// error callback clears _getTokenRequest.
        /// </summary>
        virtual public void ProcessAccessCode(string accessCode, string redirectUri)
        {
            // avoid concurrency issue
            if (_getTokenRequest == null)
            {

                _getTokenRequest = new OAuthGetTokenRequest(
                    "GetToken",
                    _provider,
                    redirectUri,
                    (RequestBase r, object o) =>
                    {
                        FoundToken((OAuthGetTokenRequest)r, (CPJSONObject)o);
                    },
                    (RequestBase r, CloudError error) =>
                    {
                        // Cleared before reporting, so another code can start a new exchange.
                        _getTokenRequest = null;
                        Error(error);
                    });
                _getTokenRequest.Code = accessCode;
                // Null when PKCE was off, in which case the token request leaves code_verifier
                // out.
                _getTokenRequest.CodeVerifier = _codeVerifier;
                _getTokenRequest.Execute();
            }
        }

        virtual public void FoundToken(OAuthGetTokenRequest request, CPJSONObject response)
        {
            _getTokenRequest = null;
            SuccessWithToken(CreateToken(response));
        }

        virtual public void SuccessWithToken(Token token)
        {
            // With LogoutFirst, Success is deferred until LogoutFinished.
            if (_logoutFirst)
            {
                _token = token;
                Logout();
            }
            else
            {
                base.Success(token);
            }
        }

        /// <summary>
        /// Virtual so providers whose token JSON differs can build their own Token.
        /// </summary>
        virtual protected Token CreateToken(CPJSONObject json)
        {
            return new Token(json);
        }

        /// <summary>
        /// Returns true only when a code passed the state check and was handed to
        /// ProcessAccessCode. A state mismatch and an error redirect are both reported on the main
        /// thread and return false.
        /// </summary>
        virtual public bool ProcessOAuthCallback(string requestUrl, string redirectUrl)
        {
            CPDictionary redirectUrlParams = CPStringUtility.GetQueryParametersDictionary(requestUrl);

            string code = (string)redirectUrlParams.Get("code");
            // State is checked only when a code is present; a redirect without a code goes
            // straight to the error branch.
            if (code != null && !IsExpectedState((string)redirectUrlParams.Get("state")))
            {
                NativeThreadUtility.ExecuteOnMainThread(
                    () =>
                    {
                        Error(new CloudError("Authentication failed. OAuth state mismatch.", null));
                    });
                return false;
            }
            if (code != null)
            {
                ProcessAccessCode(code, redirectUrl);
                return true;
            }
            else
            {
                NativeThreadUtility.ExecuteOnMainThread(
                    () =>
                    {
                        Error(new CloudError(CloudErrorMessage(redirectUrlParams), null));
                    });
                return false;
            }
        }

        /// <summary>
        /// Compares ordinally, and again after URL-unescaping, so that an escaped echo such as
        /// a%2Fb still matches a recorded state a/b.
        /// </summary>
        private bool IsExpectedState(string returnedState)
        {
            // With no recorded state there is nothing to compare, so the check passes.
            if (_expectedState == null)
            {
                return true;
            }
            if (returnedState == null)
            {
                return false;
            }
            return string.Equals(returnedState, _expectedState, StringComparison.Ordinal)
                || string.Equals(Uri.UnescapeDataString(returnedState), _expectedState, StringComparison.Ordinal);
        }

        /// <summary>
        /// For example, error=access_denied with error_description=User%20cancelled gives
        /// "Authentication failed. OAuth error: access_denied. Detail: User cancelled". Only %20 is
        /// decoded; other escapes stay as received.
        /// </summary>
        static private string CloudErrorMessage(CPDictionary redirectUrlParams)
        {
            string error = (string)redirectUrlParams.Get("error");
            if (error != null)
            {
                string err_description = (string)redirectUrlParams.Get("error_description");
                if(CPStringUtility.IsNullOrEmpty(err_description))
                {
                    err_description = "n/a";
                }
                else
                {
                    err_description = NativeStringUtility.Replace(err_description, "%20", " ");
                }
                return "Authentication failed. OAuth error: " + error + ". Detail: " + err_description;
            }
            else
            {
                return "unknown error";
            }
        }

        /// <summary>
        /// Hook for subclasses. It receives the code delivered through the AppleProvidingCodeKey
        /// sentinel.
        /// </summary>
        virtual protected void CodeForAppleReady(string code)
        {
            // do nothing if base class
        }

        /// <summary>
        /// Returns whether the URL was consumed. That is the case for the Apple sentinel, or for a
        /// URL that starts with the redirect URI and is accepted by ProcessOAuthCallback.
        /// </summary>
        virtual public bool CheckURLForAccessCode(string requestUrl, string redirectUri)
        {
            bool didProcess = false;
            if (requestUrl != null)
            {
                if (CPStringUtility.AreStringsEqual(OAuthLoginRequest.AppleProvidingCodeKey, requestUrl))
                {
                    CodeForAppleReady(redirectUri);
                    return true;
                }

                if (UrlChanged != null)
                {
                    NativeThreadUtility.ExecuteOnMainThread(
                        () =>
                        {
                            UrlChanged(requestUrl);
                        });
                }

                // A null argument falls back to the configured redirect URI.
                if (redirectUri == null)
                {
                    redirectUri = _provider.GetRedirectURI();
                }
                if (redirectUri != null && NativeStringUtility.IndexOf(requestUrl.ToLower(), redirectUri.ToLower()) == 0)
                {
                    didProcess = ProcessOAuthCallback(requestUrl, redirectUri);
                }
            }
            return didProcess;
        }

        /// <summary>
        /// Unlike UrlChanged, this block is invoked on the caller's thread.
        /// </summary>
        public void FailedToNavigate(bool isRecoverable)
        {
            if (NavigationFailed != null)
            {
                NavigationFailed(isRecoverable);
            }
        }

        /// <summary>
        /// The URI of the request built by CreateSession is what either browser opens.
        /// </summary>
        virtual protected void Login()
        {
            SessionTask task = CreateSession();
            if (IsLoopbackRedirectRequired())
            {
                if (ToggleEmptyStateBlock != null)
                {
                    ToggleEmptyStateBlock(/*isVisible:*/ true);
                }

                // The URL is launched off the main thread through the shell's default handler. A
                // failure is only logged, and the login is then left waiting without a callback.
                NativeThreadUtility.ExecuteOnBackgroundThread(
                    "OAuth Login external browser",
                    () => {
                        try
                        {
                            Process.Start(new ProcessStartInfo(task.request.webRequest.RequestUri.AbsoluteUri) { UseShellExecute = true });
                        }
                        catch(Exception e)
                        {
                            wLogger.Debug("Failed to start browser for OAuth login: {}", e);
                        }
                    });
            }
            else
            {
                NativeRequestUtility.Utility().LoadURLInBrowser(task.request.webRequest, _browser, this);
            }
        }

        /// <summary>
        /// Listens on an OS-chosen port of the IPv4 loopback address for one connection, and
        /// returns the redirect URI and the listener, or null if listening failed. The path of the
        /// first GET line is appended to the URI and passed to pCheckURLForAccessCode on the main
        /// thread. The browser then gets a done page, and the listener stops about two seconds
        /// later.
        /// </summary>
        public static System.Tuple<string, TcpListener> StartLoopbackRedirect(
            ExecutionBoolBlock pToggleEmptyStateBlock,
            Action<string, string> pCheckURLForAccessCode)
        {
            TcpListener listener;
            string redirectURI;

            
            try
            {
                // Port 0 lets the OS pick a free port, which is read back below.
                listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();

                int port = ((IPEndPoint)listener.LocalEndpoint).Port;

                redirectURI = String.Format("http://{0}:{1}", IPAddress.Loopback, port);
                wLogger.Info("Loopback Redirect URI: " + redirectURI);

                // AcceptTcpClientAsync is called only once, so only the first connection is
                // served.
                listener.AcceptTcpClientAsync().ContinueWith(clientTask =>
                {
                    try
                    {
                        // Result rethrows if accepting failed, and the catch below only logs it.
                        TcpClient client = clientTask.Result;

                        String url = ReadUrlFromTcpClient(client, redirectURI);
                        // Only the part before '?' is logged, so the code and state do not appear
                        // in the log.
                        wLogger.Debug("Redirect received: {}", url == null ? null : url.Split('?')[0]);

                        // Redirect handling moves to the main thread. The HTTP reply below is
                        // written from this background thread without waiting for it.
                        NativeThreadUtility.ExecuteOnMainThread(() =>
                        {
                            if (pToggleEmptyStateBlock != null) { pToggleEmptyStateBlock(/*isVisible:*/ false); }
                            pCheckURLForAccessCode(url, redirectURI);
                        });

                        String doneHtml = GetDoneHtmlString();
                        byte[] doneBuffer = Encoding.UTF8.GetBytes(doneHtml);
                        WriteTcpResponse(client, doneBuffer);
                        client.Close();

                        Task.Delay(2_000).ContinueWith(t =>
                        {
                            listener.Stop();
                            Console.WriteLine("HTTP server stopped.");
                        });
                    }
                    catch (Exception e)
                    {
                        wLogger.Error("Failed to process incoming loopback request: {}", e);
                    }
                });

                return new System.Tuple<string, TcpListener>(redirectURI, listener);
            }
            catch( Exception e)
            {
                wLogger.Error("Unable to listen for loopback connections: {}", e);
                // Failure is logged and reported to the caller as null.
                return null;
            }
        }

        private static string ReadUrlFromTcpClient(TcpClient client, string baseUrl)
        {
            using StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8, true, 1024, leaveOpen: true);

            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line.ToLowerInvariant().StartsWith("get"))
                {
                    string[] parts = line.Split(' ');
                    // Without a space, the text after the three letters of GET is used.
                    string relative = (parts.Length > 1) ? parts[1].Trim() : line.Substring(3).Trim();
                    return baseUrl + relative;
                }
            }

            return null;
        }

        /// <summary>
        /// Writes a minimal HTTP/1.0 header in ASCII and flushes it before the UTF-8 body goes
        /// straight to the same stream. Content-Length is the byte count, not the character count.
        /// </summary>
        private static void WriteTcpResponse(TcpClient client, byte[] buffer)
        {
            NetworkStream clientStream = client.GetStream();

            using StreamWriter writer = new StreamWriter(clientStream, Encoding.ASCII);
            writer.Write("HTTP/1.0 200 OK");
            writer.Write(Environment.NewLine);
            writer.Write("Content-Type: text/html; charset=UTF-8");
            writer.Write(Environment.NewLine);
            writer.Write("Content-Length: " + buffer.Length.ToString());
            writer.Write(Environment.NewLine);
            writer.Write(Environment.NewLine);
            writer.Flush();

            clientStream.Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Uses the embedded page when the assembly carries it, and otherwise the inline HTML.
        /// </summary>
        private static string GetDoneHtmlString()
        {
            var assembly = typeof(OAuthLoginRequest).Assembly;
            var resourceName = "Infragistics.Requests.Resources.Assets.authdone.html";

            const string default_html = "<html><body>\n<p>All done!</p>\n<p>You can close this window now and go back to the app</p>\n</body></html>\n";
            using var stream = assembly.GetManifestResourceStream(resourceName);
            if(stream != null)
            {
                using var reader = new StreamReader(stream);

                return reader.ReadToEnd();
            }
            else
            {
                return default_html;
            }
        }

        /// <summary>
        /// Instance form that binds this request's empty-state block and CheckURLForAccessCode. It
        /// keeps only the URI and leaves the listener running on its own.
        /// </summary>
        protected string StartLoopbackRedirect()
        {
            return 
                StartLoopbackRedirect(
                ToggleEmptyStateBlock, 
                (string a, string b) => { CheckURLForAccessCode(a,b); }).Item1;
        }

        /// <summary>
        /// Shared by all instances and used from the static loopback helpers.
        /// </summary>
        private static ILogger wLogger = LoggerFactory.Instance.GetLogger("OAuthLoginRequestWPF");
    }
}
