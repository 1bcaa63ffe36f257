/*
 * Builds Dropbox API calls as request objects. DropboxOAuthProvider supplies the OAuth endpoints
 * and extra access-code parameters, and DropboxRequestBase points every subclass at the API v2
 * base URL with JSON content, creating that provider from the token's keys. Each concrete request
 * names its endpoint in ResolveAction and serializes its properties in ResolvePostContent. Where
 * it overrides ProcessJSONResponse, it turns the reply into DropboxFile objects or a list of them.
 * Path properties must be set before the request runs, because the body is built from them. Folder
 * listing is the one request that loops, re-running itself until the server reports no more pages.
 */
using Infragistics;
using System.IO;

namespace Infragistics
{
    /// <summary>
    /// Auth and token requests use different Dropbox hosts, www for authorization and api for
    /// tokens, and redirect-based refresh is turned off.
    /// </summary>
    public class DropboxOAuthProvider : OAuthProvider
    {
        #region Constructors
        public DropboxOAuthProvider(string contextId, OAuthKeys keys) : base(contextId, keys)
        {
        }

        public DropboxOAuthProvider(OAuthKeys keys) : base(keys)
        { }

        #endregion

        public override string GetAuthURL()
        {
            return "https://www.dropbox.com/oauth2/";
        }

        public override string GetTokenURL()
        {
            return "https://api.dropbox.com/oauth2/";
        }

        public override string GetLogoutUrl() => "https://www.dropbox.com/logout";

        public override bool SupportsRedirectForRefreshToken => false;

        /// <summary>
        /// Adds two fixed parameters to the access-code request: one forces the user to sign in
        /// again, and "offline" asks for offline access.
        /// </summary>
        public override void AddAdditionalAccessCodeParams(CPDictionary json)
        {
            json["force_reauthentication"] = "true";
            json["token_access_type"] = "offline";
        }

        public override CloudProviderType CloudProvider => CloudProviderType.Dropbox;
    }

    /// <summary>
    /// Common base for Dropbox API calls, giving every subclass the same base URL, JSON content
    /// type and provider.
    /// </summary>
    public abstract class DropboxRequestBase : OAuthRequestBase
    {


        public DropboxRequestBase(string key, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(key, token, success, error)
        {
        }

        public DropboxRequestBase(string key, TokenState token, RequestSuccessBlock success, RequestErrorBlock error, SessionRequestProgressUpdateBlock progress, SessionRequestFileDownloadedBlock downloaded) : base(key, token, success, error, progress, downloaded)
        {
        }


        public override string ResolveBaseURL()
        {
            return "https://api.dropboxapi.com/2/";
        }

        public override SessionContentType ResolveContentType()
        {
            return SessionContentType.JSON;
        }

        /// <summary>
        /// A new provider is built for each call from the keys held on the token, so the provider
        /// matches whatever keys the token carries.
        /// </summary>
        protected override OAuthProvider ResolveProvider(string contextId, TokenState token)
        {
            return new DropboxOAuthProvider(contextId, token.ProviderKeys);
        }
    }

    /// <summary>
    /// Lists a folder, following Dropbox paging. Each response page is added to one list, and the
    /// request re-executes with the returned cursor until has_more is false.
    /// </summary>
    public class DropboxGetFilesRequest : DropboxRequestBase
    {

        /// <summary>
        /// Set from each response; it switches both the endpoint and the body to continuation mode.
        /// </summary>
        bool _hasMore;
        string _cursor;
        /// <summary>
        /// Created on the first response and kept on this request object, so every page is added to
        /// the same list.
        /// </summary>
        CPList _files;

        public DropboxGetFilesRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base("DropBox_GetFiles", token, success, error)
        {

        }

        public string Path { get; set; }

        public bool FoldersOnly { get; set; }

        /// <summary>
        /// The first call lists by path; later calls, made while _hasMore is true, use the continue
        /// endpoint.
        /// </summary>
        public override string ResolveAction()
        {
            if (_hasMore)
                return "files/list_folder/continue";
            return "files/list_folder";
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }


        /// <summary>
        /// A continuation body holds only the cursor. Otherwise the path is sent, with a null Path
        /// sent as an empty string instead of null.
        /// </summary>
        public override string ResolvePostContent()
        {
            CPJSONObject req = new CPJSONObject();
            if (_hasMore) req.SetValueForKey("cursor", _cursor);
            else req.SetValueForKey("path", (Path == null ? "" : Path));
            return req.ConvertToString();
        }

        /// <summary>
        /// For example, if the first page has 3 entries and has_more is true, the cursor is stored
        /// and Success re-executes. A second page of 2 entries with has_more false then leaves 5
        /// files in the list.
        /// </summary>
        public override object ProcessJSONResponse(CPJSONObject response)
        {
            if (_files == null)
                _files = new CPList();
            var e = response.ResolveListForKey("entries");
            _hasMore = response.ResolveBoolForKey("has_more");
            var count = e.Count;
            for (int i = 0; i < count; i++)
            {
                var ai =  new DropboxFile(CPJSONObject.CreateFromJSONObject(e[i]), TokenState.AdditionalIdentifier);
                // Equivalent to !FoldersOnly || ai.IsFolder: with FoldersOnly set, files are
                // dropped and only folders are kept.
                if((FoldersOnly && ai.IsFolder)||!FoldersOnly)
                    _files.Add(ai);
            }
            // The cursor is updated only while more pages remain; on the last page the old value
            // stays but is no longer used.
            if (_hasMore)
            {
                _cursor = response.ResolveStringForKey("cursor");
            }

            return _files;
        }

        /// <summary>
        /// While pages remain, this runs the request again and returns without calling
        /// base.Success, so the caller's success handling runs once, with the full list, after the
        /// last page.
        /// </summary>
        public override void Success(object obj)
        {
            if(_hasMore)
            {
                Execute();
                return;
            }
            base.Success(_files);
        }
    }

    /// <summary>
    /// Shared base for copy and move: it sends source and destination paths, fails instead of
    /// auto-renaming on conflict, allows shared folders and forbids ownership transfer.
    /// </summary>
    public class DropboxFileRequest : DropboxRequestBase
    {

        public DropboxFileRequest(string key, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(key, token, success, error)
        {

        }

        public string FilePath { get; set; }
        public string DestinationPath { get; set; }

        public override string ResolveAction()
        {
            return "files/copy_v2";
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;            
        }

        /// <summary>
        /// FilePath and DestinationPath are sent as set, and no null check is made here.
        /// </summary>
        public override string ResolvePostContent()
        {
            var json = new CPJSONObject();
            json.SetValueForKey("from_path", FilePath);
            json.SetValueForKey("to_path", DestinationPath);
            json.SetValueForKey("allow_shared_folder", true);
            json.SetValueForKey("autorename", false);
            json.SetValueForKey("allow_ownership_transfer", false);
            return json.ConvertToString();
        }
    }

    public class DropboxCopyFileRequest : DropboxFileRequest
    {
        public DropboxCopyFileRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base("DropBox_CopyFile", token, success, error)
        {
        }

        public override string ResolveAction()
        {
            return "files/copy_v2";
        }

    }

    /// <summary>
    /// Reuses the copy body from DropboxFileRequest and changes only the endpoint to move_v2.
    /// </summary>
    public class DropboxMoveFileRequest : DropboxFileRequest
    {
        public DropboxMoveFileRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base("DropBox_CopyFile", token, success, error)
        {
        }

        public override string ResolveAction()
        {
            return "files/move_v2";
        }

    }

    /// <summary>
    /// Creates a shared link for Path and wraps the JSON reply in a DropboxFile tagged with the
    /// token's additional identifier.
    /// </summary>
    public class DropboxCreateSharedLinkRequest : DropboxRequestBase
    {
        public DropboxCreateSharedLinkRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base("DropBox_CreateSharedLink", token, success, error)
        {
        }

        public string Path { get; set; }

        public override string ResolveBaseURL()
        {
            return "https://api.dropboxapi.com/2/";
        }

        public override string ResolveAction()
        {
            return "sharing/create_shared_link_with_settings";
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }

        public override string ResolvePostContent()
        {
            var json = new CPJSONObject();
            json.SetValueForKey("path", Path);
            return json.ConvertToString();
        }

        /// <summary>
        /// The whole response object is passed to DropboxFile, not a nested entry.
        /// </summary>
        public override object ProcessJSONResponse(CPJSONObject response)
        {
           return new DropboxFile(response, TokenState.AdditionalIdentifier);
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }
    }

    /// <summary>
    /// Lists the shared links for Path; the reply is wrapped as a single DropboxFile and not split
    /// into a list.
    /// </summary>
    public class DropboxGetSharedLinksRequest : DropboxRequestBase
    {
        public DropboxGetSharedLinksRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base("DropBox_GetSharedLinks", token, success, error)
        {
        }

        public string Path { get; set; }

        public override string ResolveBaseURL()
        {
            return "https://api.dropboxapi.com/2/";
        }

        public override string ResolveAction()
        {
            return "sharing/list_shared_links";
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }

        public override string ResolvePostContent()
        {
            var json = new CPJSONObject();
            json.SetValueForKey("path", Path);
            return json.ConvertToString();
        }

        /// <summary>
        /// The complete response JSON becomes one DropboxFile, whatever links it contains.
        /// </summary>
        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return new DropboxFile(response, TokenState.AdditionalIdentifier);
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }
    }

    /// <summary>
    /// Creates a folder at Path and returns the reply as a DropboxFile, using the token's
    /// additional identifier as with the other requests.
    /// </summary>
    public class DropboxCreateFolderRequest : DropboxRequestBase
    {
        public DropboxCreateFolderRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base("DropBox_CreateFolder", token, success, error)
        {
        }

        public string Path { get; set; }

        public override string ResolveAction()
        {
            return "files/create_folder";
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }

        public override string ResolvePostContent()
        {
            var json = new CPJSONObject();
            json.SetValueForKey("path", Path);
            return json.ConvertToString();
        }

        /// <summary>
        /// The response JSON is handed to DropboxFile directly, with no cloning or entry lookup.
        /// </summary>
        public override object ProcessJSONResponse(CPJSONObject response)
        {
           return new DropboxFile(response, TokenState.AdditionalIdentifier);
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }
    }
}
