/*
 * Request types for uploading a new SharePoint file, overwriting an existing file's content,
 * reading effective permissions, fetching the current user and downloading files. Each subclass
 * fixes the HTTP method, headers, base URL and action, and converts the reply into a result. The
 * uploads send raw octet-stream bytes taken from FilePath or, for creation, from a stream object.
 * The permission requests read the High and Low mask values into SPPermissions. Downloads either
 * return the raw byte array or run as a download task, and SharePointDownloadLinkRequest makes no
 * call at all, handing its resolved URL straight to the success callback.
 */
using System;

namespace Infragistics
{
    public class SharePointCreateFileRequest : SharePointRequestBase
    {
        public SharePointCreateFileRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error, SessionRequestProgressUpdateBlock progress) :
            base(contextId, "SharePointCreateFile", token, success, error, progress, null)
        {
            this.SitePath = token.Token.GetEndPoint();
        }

        public String FilePath { get; set; }

        public String Parent { get; set; }

        public String Url { get; set; }

        /// <summary>
        /// Becomes overwrite=true or overwrite=false inside the /Files/add action.
        /// </summary>
        public Boolean Overwrite { get; set; }
        
        /// <summary>
        /// Must be a PCL Stream.
        /// </summary>
        public Object File { get; set; }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }

        public override SessionContentType ResolveContentType()
        {
            // No session-level content type is chosen; the octet-stream Content-Type header below
            // describes the raw file bytes.
            return SessionContentType.None;
        }

        public override CPDictionary ResolveAdditionalHeaderFields()
        {
            CPDictionary headerFields = new CPDictionary();
            headerFields["Accept"] = "application/json";
            headerFields["Content-Type"] = "application/octet-stream";

            return headerFields;
        }

        public override string ResolvePostContentFilePath()
        {
            return FilePath;
        }

        public override object ResolvePostContentAsObject()
        {
            return File;
        }

        public override String ResolveBaseURL()
        {
            // Parent is used whole as the base URL, so it must be the REST address of the target
            // folder that /Files/add is appended to.
            return Parent;
        }

        public override String ResolveAction()
        {
            // Url is placed inside single quotes with each apostrophe doubled, so a name containing an apostrophe
            // stays inside the literal. Example: url='a.txt',overwrite=true.
            return "/Files/add(url='" + (Url ?? "").Replace("'", "''") + "',overwrite=" + (Overwrite ? "true" : "false") + ")";
        }

        public override Object ProcessJSONResponse(CPJSONObject response)
        {
            // The created file's JSON is wrapped in a SharePointFile carrying this request's
            // AdditionalIdentifier.
            return new SharePointFile(response, this.AdditionalIdentifier);
        }
    }

    public class SharePointUpdateFileRequest : SharePointRequestBase
    {
        public SharePointUpdateFileRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error, SessionRequestProgressUpdateBlock progress) :
            base(contextId, "SharePointUpdateFile", token, success, error, progress, null)
        {
            this.SitePath = token.Token.GetEndPoint();
        }

        public String FilePath { get; set; }

        public String Url { get; set; }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            // A PUT to the file's /$value address replaces the content of the existing file at Url
            // instead of creating a new one.
            return SessionHTTPMethod.PUT;
        }

        public override SessionContentType ResolveContentType()
        {
            return SessionContentType.None;
        }

        public override CPDictionary ResolveAdditionalHeaderFields()
        {
            CPDictionary headerFields = new CPDictionary();
            headerFields["Accept"] = "application/json";
            headerFields["Content-Type"] = "application/octet-stream";

            return headerFields;
        }

        public override string ResolvePostContentFilePath()
        {
            return FilePath;
        }

        public override String ResolveBaseURL()
        {
            return Url + "/$value";
        }

        public override String ResolveAction()
        {
            // Url plus /$value already forms the full address, so no action is appended.
            return null;
        }

        public override Object ProcessJSONResponse(CPJSONObject response)
        {
            // The reply carries nothing to convert, so the result is null.
            return null;
        }
    }

    public class SharePointGetFilePermissions : SharePointRequestBase
    {
        public String BaseURL { get; set; }

        public SharePointGetFilePermissions(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : 
            base(contextId, nameof(SharePointGetFilePermissions), token, success, error)
        {
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }
        
        public override CPDictionary ResolveAdditionalHeaderFields()
        {
            CPDictionary headerFields = new CPDictionary();
            headerFields["Accept"] = "application/json";

            return headerFields;
        }

        public override String ResolveBaseURL()
        {
            return BaseURL;
        }

        public override String ResolveAction()
        {
            // Asks only for the list item's EffectiveBasePermissions and expands ListItemAllFields
            // so that nested object is returned inline with the file.
            return "?$select=ListItemAllFields/EffectiveBasePermissions&$expand=ListItemAllFields";
        }

        public override Object ProcessJSONResponse(CPJSONObject response)
        {
            CPList path = new CPList();
            path.Add("ListItemAllFields");
            path.Add("EffectiveBasePermissions");
            path.Add("High");
            // The mask sits two levels deep, so the value is read through the key path
            // ListItemAllFields, EffectiveBasePermissions, High; Low is read the same way below.
            int high = response.ResolveIntegerForKeyPath(path);

            path = new CPList();
            path.Add("ListItemAllFields");
            path.Add("EffectiveBasePermissions");
            path.Add("Low");
            int low = response.ResolveIntegerForKeyPath(path);

            // Both halves go to SPPermissions, which answers the Share, View and Edit questions.
            return new SPPermissions(high, low);
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }
    }

    public class SharePointGetListPermissions : SharePointRequestBase
    {
        public String BaseURL { get; set; }

        public SharePointGetListPermissions(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : 
            base(contextId, nameof(SharePointGetListPermissions), token, success, error)
        {
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }
        
        public override CPDictionary ResolveAdditionalHeaderFields()
        {
            CPDictionary headerFields = new CPDictionary();
            headerFields["Accept"] = "application/json";

            return headerFields;
        }

        public override String ResolveBaseURL()
        {
            return BaseURL;
        }

        public override String ResolveAction()
        {
            // For a list the permissions are a direct sub-resource of BaseURL, so High and Low are
            // read from the top of the reply.
            return "/EffectiveBasePermissions";
        }

        public override Object ProcessJSONResponse(CPJSONObject response)
        {
            int high = response.ResolveIntegerForKey("High");
            int low = response.ResolveIntegerForKey("Low");

            return new SPPermissions(high, low);            
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }
    }

    public class SharePointGetCurrentUser : SharePointRequestBase
    {
        public SharePointGetCurrentUser(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : 
            base(contextId, nameof(SharePointGetCurrentUser), token, success, error)
        {
            this.SitePath = token.Token.GetEndPoint();
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }
        
        public override CPDictionary ResolveAdditionalHeaderFields()
        {
            CPDictionary headerFields = new CPDictionary();
            headerFields["Accept"] = "application/json";

            return headerFields;
        }

        public override String ResolveAction()
        {
            // Asks for the signed-in user of the site's web; SitePath is set from the token
            // endpoint in the constructor.
            return "/web/CurrentUser";
        }

        public override Object ProcessJSONResponse(CPJSONObject response)
        {
            // The user JSON is wrapped in a SharePointUser.
            return new SharePointUser(response);
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }
    }

    public class SharePointDownloadLinkRequest : SharePointRequestBase
    {
        public SharePointDownloadLinkRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : 
            base(contextId, nameof(SharePointDownloadLinkRequest), token, success, error)
        {
        }

        public String Path { get; set; }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override String ResolveBaseURL()
        {
            // Strips Path down to its path part with ExtractPath and percent-encodes it; /$value
            // is then appended to address the file's raw content.
            return NativeRequestUtility.Utility().URLStringByAddingPercentEncoding(SharePointFileBase.ExtractPath(Path));
        }

        public override String ResolveAction()
        {
            return "/$value";
        }

        public override void Execute()
        {
            // No request is sent: the fully resolved URL is itself the result given to the success
            // callback.
            Success(this.ResolveURL());
        }
    }
    
    public class SharePointDownloadFileFromLinkRequest : SharePointRequestBase
    {
        String _downloadLink;
        public SharePointDownloadFileFromLinkRequest(string contextId, String downloadLink, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) :
            base(contextId, "SharePointDownloadLinkRequest", token, success, error)
        {
            _downloadLink = downloadLink;
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override String ResolveBaseURL()
        {
            // The link is used exactly as given, and the empty action adds nothing to it.
            return _downloadLink;
        }

        public override String ResolveAction()
        {
            return "";
        }

        public override SessionTaskType ResolveTaskType()
        {
            // A data task with a DATA response delivers the bytes in memory, and
            // ProcessDataResponse returns the array unchanged.
            return SessionTaskType.Data;
        }

        public override SessionResponseType ResolveResponseType()
        {
            return SessionResponseType.DATA;
        }

        public override Object ProcessDataResponse(Array response)
        {
            return response;
        }
    }

    public class SharePointDownloadFileRequest : SharePointRequestBase
    {
        public SharePointDownloadFileRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error, SessionRequestProgressUpdateBlock progress, SessionRequestFileDownloadedBlock downloaded) :
            base(contextId, nameof(SharePointDownloadFileRequest), token, success, error, progress, downloaded)
        {
        }

        public String Path { get; set; }

        public Boolean GetFileData { get; set; }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override String ResolveBaseURL()
        {
            // The base URL is empty, so the whole address comes from the action: the encoded file
            // path followed by /$value.
            return "";
        }

        public override string ResolveAction()
        {
            return SharePointFileManager.EncodeSharePointFileOrFolderUrl(SharePointFileBase.ExtractPath(this.Path)) + "/$value";
        }

        public override SessionTaskType ResolveTaskType()
        {
            // GetFileData true fetches the bytes into memory and returns them as an array; false
            // runs a download task, which goes with the progress and downloaded callbacks passed
            // to the base constructor.
            if (GetFileData)
            {
                return SessionTaskType.Data;
            }
            else
            {
                return SessionTaskType.Download;
            }
        }

        public override SessionResponseType ResolveResponseType()
        {
            if (GetFileData)
            {
                return SessionResponseType.DATA;
            }
            else
            {
                // For downloads the base class's response type is kept.
                return base.ResolveResponseType();
            }
        }

        public override Object ProcessDataResponse(Array response)
        {
            return response;
        }
    }
}
