/*
 * Base for Microsoft Graph requests: builds the Graph address for the signed-in user or a named
 * user, builds the provider from the token state, and turns failures into authorization errors
 * when the token's scopes fall short. Scopes come from the "scp" claim of the access token payload
 * and are compared against the file read and read-write scopes. A 404 or 403 response is
 * re-checked against those scopes, so a missing permission surfaces as a needs-authorize error
 * instead of the raw HTTP error. SetUserIfNeeded retargets a request at a file owner's drive.
 */
using System;
using System.Linq;

namespace Infragistics
{
    public abstract class MicrosoftRequestBase : OAuthRequestBase
    {
        public const string FilesReadWrite = "Files.ReadWrite";
        public const string FilesRead = "Files.Read";

        public const string AuthorizationRequiredErrorMessage = "Authorization needed";

        private string _user;

        public MicrosoftRequestBase(string contextId, string key, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, key, token, success, error)
        {
        }
        public MicrosoftRequestBase(string contextId, string key, TokenState token, RequestSuccessBlock success, RequestErrorBlock error, SessionRequestProgressUpdateBlock progress, SessionRequestFileDownloadedBlock downloaded) : base(contextId, key, token, success, error, progress, downloaded)
        {
        }

        /// <summary>
        /// Uses the v2.0 endpoint style (useAzure false) with the token's own provider type, so the
        /// reported provider matches the token.
        /// </summary>
        protected override OAuthProvider ResolveProvider(string contextId, TokenState token)
        {
            return new MicrosoftOAuthProvider(contextId, token.ProviderKeys, false, token.Provider);
        }

        public override string ResolveBaseURL()
        {
            // IsBeta is true unless a subclass overrides it, so by default Version is ignored and
            // the base becomes GraphURL + "BETA" + "/me/".
            string versionString = IsBeta ? BETA : Version;
            string url = MicrosoftRequestBase.GraphURL + versionString;

            // A null User targets the signed-in account; otherwise the path is "/users/" plus the
            // id plus "/".
            if (User == null)
            {
                url += "/me/";
            }
            else
            {
                url = url + "/users/" + User + "/";
            }

            return url;
        }

        public string User
        {
            get { return _user; }
            set { _user = value; }
        }

        public string Version
        {
            get { return "v1.0"; }
        }

        public virtual bool IsBeta
        {
            get { return true; }
        }
        /// <summary>
        /// Both group and directory read scopes must appear in the lowercased claim; Contains is a
        /// substring test, so longer scope names containing them also match. A missing scp claim
        /// counts as no consent.
        /// </summary>
        public override bool HasAdminConsent()
        {
            var payload = TokenState.ConvertPayloadToJSON(TokenState.Token.GetAccessToken());
            var scope = payload.ResolveStringForKey("scp");
            if (scope != null)
            {
                scope = scope.ToLower();
                return scope.Contains("group.read.all") && scope.Contains("directory.read.all");
            }
            return false;
        }

        /// <summary>
        /// The explicit User when set, otherwise the signed-in account's id;
        /// MicrosoftGetFilesRequest passes it as each file's owner.
        /// </summary>
        public string OwnerUserId
        {
            get
            {
                if (User != null)
                {
                    return User;
                }

                return this.TokenState.UserInfo.GetUserId();
            }
        }

        /// <summary>
        /// Each missing piece (state, token, access token, payload, scp claim) returns
        /// valueIfMissingProperty instead of failing. The claim is split on spaces, and containsAll
        /// picks ArrayUtility.ContainsAll over ContainsAny between validScopes and that list.
        /// </summary>
        private static bool CheckScope(TokenState tokenState, CPList validScopes, bool valueIfMissingProperty, bool containsAll)
        {
            if (tokenState == null)
            {
                return valueIfMissingProperty;
            }

            if (tokenState.Token == null)
            {
                return valueIfMissingProperty;
            }

            var accessToken = tokenState.Token.GetAccessToken();
            if (accessToken == null)
            {
                return valueIfMissingProperty;
            }

            var payload = TokenState.ConvertPayloadToJSON(accessToken);

            if (payload == null)
            {
                return valueIfMissingProperty;
            }

            var scope = payload.ResolveStringForKey("scp");
            if (scope == null)
            {
                return valueIfMissingProperty;
            }

            var scopes = NativeStringUtility.Split(scope, " ");
            if (!containsAll)
            {
                return ArrayUtility.ContainsAny(validScopes, ArrayUtility.ToList(scopes));
            }
            return ArrayUtility.ContainsAll(validScopes, ArrayUtility.ToList(scopes));
        }

        /// <summary>
        /// Checks the token's scopes against the passed in scopes, requiring any or all of them
        /// </summary>
        /// <param name="scopes">The scopes to check</param>
        /// <param name="containsAll">Whether all of the scopes are required</param>
        /// <returns>null if access is granted, otherwise an authorization error</returns>
        protected CloudError CheckFileAccessForScopes(CPList scopes, bool containsAll)
        {
         
            // Passing true means a token without a readable scope claim is treated as having
            // access.
            if (CheckScope(this.TokenState, scopes, true, containsAll))
            {
                return null;
            }
            return ResolveNeedsOAuthorizeCloudError();
        }

        protected CloudError CheckFileReadAccess()
        {
            // Either the read or the read-write scope is enough here.
            return CheckFileAccessForScopes(new CPList { FilesRead, FilesReadWrite }, false);
        }

        protected CloudError ResolveNeedsOAuthorizeCloudError()
        {
            // A 403 code tagged NeedsOAuthorize, the type the 404 and 403 checks report.
            return new CloudError(AuthorizationRequiredErrorMessage, null)
            {
                ErrorCode = 403,
                ErrorType = CloudErrorType.NeedsOAuthorize
            };
        }

        /// <summary>
        /// Takes the owner id from a file reference and sets User only when it differs from the
        /// signed-in id; an empty owner or missing user info leaves User unchanged.
        /// </summary>
        public void SetUserIfNeeded(string file)
        {
            string user = MicrosoftFile.ExtractOwnerUserId(file);
            if (String.IsNullOrEmpty(user))
            {
                return;
            }

            if (this.TokenState.UserInfo == null)
            {
                return;
            }

            if (user != this.TokenState.UserInfo.GetUserId())
            {
                this.User = user;
            }
        }

        private static OAuthProvider CreateOAuthProvider(string contextId, TokenState token)
        {
            return new MicrosoftOAuthProvider(contextId, token.ProviderKeys, false, token.Provider);
        }

        /// <summary>
        /// A builder pointed at the Graph beta root, with a provider built the same way as in
        /// ResolveProvider.
        /// </summary>
        public static HttpRequestBuilder CreateBuilder(string contextId, TokenState tokenState)
        {
            return HttpRequestBuilder.Create(CreateOAuthProvider(contextId, tokenState), tokenState).SetURL(GraphURL + BETA);
        }

        static readonly string BETA = "BETA";
        public static readonly string GraphURL = "https://graph.microsoft.com/";

        public override void Error(CloudError error)
        {
            // A 404 becomes an authorization error when neither read scope is present.
            if (error.ErrorCode == 404)
            {
                //verify access
                CloudError accessError = this.CheckFileReadAccess();
                if (accessError != null)
                {
                    base.Error(accessError);
                    return;
                }
            }
            else if (error.ErrorCode == 403)
            {
                // Checked with containsAll true, so this test is stricter than the one used for
                // 404.
                var scopes = new CPList() { FilesRead, FilesReadWrite };
                CloudError accessError = this.CheckFileAccessForScopes(scopes, true);
                if (accessError != null)
                {
                    base.Error(accessError);
                    return;
                }
            }

            // When the scope checks pass, the original error is reported unchanged.
            base.Error(error);
        }
    }
}
