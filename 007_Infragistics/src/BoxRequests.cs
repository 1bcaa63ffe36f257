/*
 * Defines the Box API calls used to browse, share, transfer and manage files, each as a subclass
 * of BoxRequestBase that overrides resolver hooks. These hooks give the HTTP method and the action
 * path relative to the base URL, and where needed query parameters, headers, a body and a
 * conversion of the reply. Replies become BoxFile objects tagged with the token's
 * AdditionalIdentifier, lists of them, a link string, or the raw JSON or bytes. Inputs are public
 * properties that must be set before the request runs, because the resolvers read them at that
 * point. Large uploads run in order: create an upload session, send each part, then commit the
 * collected parts or cancel the session.
 */
using System;
using System.IO;
namespace Infragistics {
    /// <summary>
    /// Fetches a file's content as an in-memory byte array, passing the given download link in a
    /// BoxApi header rather than in the URL.
    /// </summary>
    public class BoxDownloadFileFromLinkRequest:BoxRequestBase
    {
        private string _path;
        private string _downloadLink;
       
        public BoxDownloadFileFromLinkRequest(string path, string downloadLink, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base("Box_DownloadFile", token, success, error)
        {
            _path = path;
            _downloadLink = downloadLink;
        }       
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }        
        public override SessionTaskType ResolveTaskType()
        {
            return SessionTaskType.Data;
        }        
        public override SessionResponseType ResolveResponseType()
        {
            return SessionResponseType.DATA;
        }        
        public override string ResolveAction()
        {
            // _path is used as the file id segment, so a path of 123 gives files/123/content.
            return "files/" + _path + "/content";
        }
        public override CPDictionary ResolveAdditionalHeaderFields()
        {
            var headers = new CPDictionary();
            headers["BoxApi"] = _downloadLink;
            return headers;
        }     
        public override object ProcessDataResponse(Array response)
        {
            return response;
        }        
        public override void Error(CloudError message)
        {
            base.Error(message);
        }
    }
    public class BoxDownloadFileRequest : BoxRequestBase
    {      
        public BoxDownloadFileRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error, SessionRequestProgressUpdateBlock progress, SessionRequestFileDownloadedBlock downloaded) : base("Box_DownloadFile", token, success, error, progress, downloaded)
        {

        }  
        public string Path {get;set;}
        public bool GetFileData {get;set;}
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }        
        public override SessionTaskType ResolveTaskType()
        {
            // GetFileData chooses between keeping the content in memory as a data task and running
            // a download task. The response type follows the same switch and falls back to the
            // base default for downloads.
            return (GetFileData) ? SessionTaskType.Data : SessionTaskType.Download;
        }        
        public override SessionResponseType ResolveResponseType()
        {
            return (GetFileData) ? SessionResponseType.DATA : base.ResolveResponseType();
        }        
        public override string ResolveAction()
        {
            return "files/" + Path + "/content";
        }        
        public override object ProcessDataResponse(Array response)
        {
            return response;
        }        
        public override void Error(CloudError message)
        {
            base.Error(message);
        }
    }
    /// <summary>
    /// Asks for a file's metadata only to read the download URL of its shared link.
    /// </summary>
    public class BoxDownloadLinkRequest : BoxRequestBase
    {       
        public BoxDownloadLinkRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base("Box_DownloadLink", token, success, error)
        {

        }
        public string Path {get;set;}        
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }        
        public override string ResolveAction()
        {
            return "files/" + Path;
        }        
        public override SessionResponseType ResolveResponseType()
        {
            return SessionResponseType.JSON;
        }        
        /// <summary>
        /// Redirects are not followed, so the reply handled is the one returned for the files
        /// action itself.
        /// </summary>
        public override bool ResolveAllowAutoRedirect()
        {
            return false;
        }        
        public override object ProcessJSONResponse(CPJSONObject response)
        {
            // Returns null when the reply has no shared_link object; otherwise it returns the
            // download_url value as ResolveStringForKey gives it.
            var sharedLinkJSON = response.ResolveJSONForKey("shared_link");
            if (sharedLinkJSON != null)
            {
                return sharedLinkJSON.ResolveStringForKey("download_url");
            }
            return null;
        }
    }
    public class BoxGetFolderInfoRequest : BoxRequestBase
    {        
        public BoxGetFolderInfoRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base("Box_GetFolderInfo", token, success, error)
        {

        }
        public string FolderId {get;set;}        
        public override string ResolveAction()
        {
            // A null FolderId yields the bare action folders/ with no id, so FolderId must be set
            // before the request runs.
            return "folders/" + FolderId;
        }        
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }       
        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return new BoxFile(response, this.TokenState.AdditionalIdentifier);
        }
    }
    /// <summary>
    /// Reads the metadata of a file or a folder, choosing the endpoint from FileType, and wraps the
    /// reply as a BoxFile.
    /// </summary>
    public class BoxGetMetadataRequest : BoxRequestBase
    {        
        public BoxGetMetadataRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base("Box_GetMetadata", token, success, error)
        {

        }
        public string FileId {get;set;}
        public string FileType {get;set;}        
        public override string ResolveAction()
        {
            // Only the exact string folder selects the folders endpoint; any other FileType, null
            // included, is treated as a file. For example, FileType folder with FileId 42 gives
            // folders/42, and FileType file gives files/42.
            return ("folder".Equals(FileType)) ? "folders/" + FileId : "files/" + FileId;
        }        
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }        
        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return new BoxFile(response, this.TokenState.AdditionalIdentifier);
        }
    }
    /// <summary>
    /// Runs a Box search and returns a CPList holding one BoxFile per entry of the reply.
    /// </summary>
    public class BoxSearchFilesRequest : BoxRequestBase
    {
        public BoxSearchFilesRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error):base("Box_SearchFiles", token, success, error)
        {}
        public string Query{get;set;}
        public string FileExtensions{get;set;}
        public DateTime?UpdatedAtFromDate{get;set;}
        public DateTime?UpdatedAtToDate{get;set;}
        public string AncestorFolderIds{get;set;}
        public int Limit{get;set;}
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }
        public override string ResolveAction()
        {
            return "search";
        }
        public override CPDictionary ResolveParams()
        {
            var p = new CPDictionary();
            // query is always sent, even when Query is null; the other filters are added only when
            // they are set.
            p["query"] = Query;
            if (FileExtensions != null)
            {
                p["file_extensions"]  = FileExtensions;
            }
            // The range is written as from,to, with either side left empty when its date counts as
            // null. Only a start date gives "<from>,", only an end date gives ",<to>", and neither
            // gives ",", which has length 1 and is left out.
            var dateRange = "";
            if (!NativeDateUtility.DateIsNull(UpdatedAtFromDate))
            {
                dateRange = DateUtility.ConvertDateToRFC3339(UpdatedAtFromDate.Value);
            }
            dateRange = dateRange + ",";
            if (!NativeDateUtility.DateIsNull(UpdatedAtToDate))
            {
                dateRange = dateRange + DateUtility.ConvertDateToRFC3339(UpdatedAtToDate.Value);
            }
            if (dateRange.Length > 1)
            {
                p["updated_at_range"]  = dateRange;
            }
            if (AncestorFolderIds != null)
            {
                p["ancestor_folder_ids"]  = AncestorFolderIds;
            }
            if (Limit > 0)
            {
                // A Limit of zero or below sends no limit parameter.
                p["limit"]  = Limit.ToString();
            }
            return p;
        }
        public override object ProcessJSONResponse(CPJSONObject response)
        {
            var files = new CPList();
            // The entries list is read once, and each item is made into a CPJSONObject before
            // wrapping, since BoxFile is built from that type.
            var entries = response.ResolveListForKey("entries");
            var count = entries.Count;
            for (var i = 0; i < count; i++)
            {
                files.Add(new BoxFile(CPJSONObject.CreateFromJSONObject(entries[i]), this.TokenState.AdditionalIdentifier));
            }
            return files;
        }
        public override void Error(CloudError error)
        {
            base.Error(error);
        }
    }
    /// <summary>
    /// Fetches only the shared_link field of a file or folder and returns the raw JSON. The fields
    /// query is written into the action text itself.
    /// </summary>
    public class BoxGetSharedLinkRequest : BoxRequestBase
    {
        private bool _isFolder;
        public BoxGetSharedLinkRequest(bool isFolder, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base("Box_GetSharedLink", token, success, error)
        {
            // The item kind is fixed at construction here, whereas BoxCreateSharedLinkRequest
            // takes it from its IsFolder property.
            _isFolder = isFolder;
        }
        public string FileId {get;set;}        
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }        
        public override string ResolveAction()
        {
            return (_isFolder ? "folders/" : "files/") + FileId + "?fields=shared_link";
        }
        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return response;
        }
    }
    /// <summary>
    /// Creates or changes an item's shared link with a PUT whose body sets its access level to
    /// AccessType. It returns the raw JSON asked for through the shared_link field.
    /// </summary>
    public class BoxCreateSharedLinkRequest : BoxRequestBase
    {     
        public BoxCreateSharedLinkRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base("Box_CreateSharedLink", token, success, error)
        {

        }
        public string FileId {get;set;}
        public string AccessType {get;set;}
        public bool IsFolder {get;set;}        
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.PUT;
        }        
        public override string ResolveAction()
        {
            return (IsFolder ? "folders/" : "files/") + FileId + "?fields=shared_link";
        }        
        public override string ResolvePostContent(){
            // AccessType is inserted verbatim between quotes, so it must already be an access
            // value Box accepts.
            return "{\"shared_link\": {\"access\": \"" + AccessType + "\"}}"; 
        }        
        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return response;
        }
    }
    /// <summary>
    /// Requests the signed-in user's account through users/me and wraps the reply in
    /// BoxAccountUserInfo.
    /// </summary>
    public class BoxGetAccountInfo:BoxRequestBase
    {       
        public BoxGetAccountInfo(TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base("Box_GetAccountInfo", token, success, error)
        {
            
        }        
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }        
        public override string ResolveAction()
        {
            return "users/me";
        }        
        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return new BoxAccountUserInfo(response);
        }
        public override void Error(CloudError message)
        {
            base.Error(message);
        }
    }
    /// <summary>
    /// Uploads a whole local file in one multipart POST to the upload base URL. The file goes into
    /// ParentId as a new file or, when FileId is set, becomes new content for that file, and the
    /// reply becomes a BoxFile.
    /// </summary>
    public class BoxUploadFileRequest : BoxRequestBase
    {
        /// <summary>
        /// _contentStream and _contentLength are filled by PreExecute and stay null and 0 until
        /// then.
        /// </summary>
        private Stream _contentStream;
        private long _contentLength;        
        public BoxUploadFileRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error, SessionRequestProgressUpdateBlock progress) : base("Box_UploadFile", token, success, error, progress, null)
        {

        }
        public string Name {get;set;}
        public string FileId {get;set;}
        public string ParentId {get;set;}
        public DateTime ContentCreatedAt {get;set;}
        public DateTime ContentModifiedAt {get;set;}
        public string FilePath {get;set;}       
        public override void Execute()
        {
            // The multipart body must be built before base.Execute, because the Content-Length
            // header and the body stream it resolves come from fields set here.
            PreExecute();
            base.Execute();
        }        
        private void PreExecute()
        {
            var dataDictionary = new CPDictionary();
            // The parent_id and name form fields are added only when set.
            if (ParentId != null)
            {
                dataDictionary["parent_id"]  = ParentId;
            }
            if (Name != null)
            {
                dataDictionary["name"]  = Name;
            }
            // When Name is null, the placeholder dummy is passed to the builder in its place,
            // while no name form field is sent.
            var name = (Name == null) ? "dummy" : Name;
            var data = MultipartFormDataBuilder.Build(GetMultipartFormDataBoundary(), dataDictionary, FilePath, null, name);
            _contentStream = data.ToInputStream();
            _contentLength = data.ContentLength;
        }        
        public override string ResolveBaseURL()
        {
            return "https://upload.box.com/api/2.0/";
        }        
        public override string ResolveAction()
        {
            // With FileId null this gives files/content; with FileId 42 it gives files/42/content.
            return (FileId == null) ? "files/content" : "files/" + FileId + "/content";
        }        
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }        
        public override SessionContentType ResolveContentType()
        {
            return SessionContentType.MultipartFormData;
        }        
        public override CPDictionary ResolveAdditionalHeaderFields()
        {
            var h = new CPDictionary();
            // The value is the length of the whole multipart body built in PreExecute, which holds
            // the form fields as well as the file.
            h["Content-Length"]  = _contentLength.ToString();
            return h;
        }        
        public override Stream ResolvePostContentDataStream()
        {
            return _contentStream;
        }        
        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return new BoxFile(response, this.TokenState.AdditionalIdentifier);
        }
    }
    /// <summary>
    /// Creates a folder named Name under ParentId and returns the new folder as a BoxFile. The body
    /// is built with CPJSONObject as a parent object holding the id, plus the name.
    /// </summary>
    public class BoxCreateFolderRequest : BoxRequestBase
    {        
        public BoxCreateFolderRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base("Box_CreateFolder", token, success, error)
        {

        }
        public string Name {get;set;}
        public string ParentId {get;set;}        
        public override string ResolveAction()
        {
            return "folders";
        }        
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }        
        public override string ResolvePostContent()
        {
            var parent = new CPJSONObject();
            parent.SetValueForKey("id", ParentId);
            var body = new CPJSONObject();
            body.SetJSONForKey("parent", parent);
            body.SetValueForKey("name", Name);
            return body.ConvertToString();
        }        
        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return new BoxFile(response, this.TokenState.AdditionalIdentifier);
        }
    }
    /// <summary>
    /// Common base for copy and move. Both send a JSON body whose parent id is DestinationPath, so
    /// that property holds the target folder's id, and both wrap the reply as a BoxFile. isFolder
    /// starts false, so items are treated as files unless it is set.
    /// </summary>
    public abstract class BoxFileRequest : BoxRequestBase
    {
       
        public BoxFileRequest(string key, TokenState token, RequestSuccessBlock success, RequestErrorBlock error):base(key, token, success, error)
        {
            isFolder = false;
        }
        public string FileId {get;set;}
        public bool isFolder;
        public string DestinationPath {get;set;}        
        public override bool ParamsInRequestURL()
        {
            return false;
        }        
        public override string ResolvePostContent()
        {
            // The tags list is always sent empty.
            return "{\"parent\": {\"id\": \"" + DestinationPath + "\"}, \"tags\" : []}";
        }        
        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return new BoxFile(response, this.TokenState.AdditionalIdentifier);
        }
        public override SessionContentType ResolveContentType()
        {
            return SessionContentType.JSON;
        }
    }
    public class BoxCopyFileRequest : BoxFileRequest
    {
        public BoxCopyFileRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base("Box_CopyFile", token, success, error)
        {

        }        
        public override string ResolveAction()
        {
            // For example, isFolder true with FileId 42 gives folders/42/copy, and isFolder false
            // gives files/42/copy.
            return (isFolder ? "folders" : "files") + "/" + FileId + "/copy";
        }        
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }
    }
    public class BoxMoveFileRequest : BoxFileRequest
    {       
        public BoxMoveFileRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base("Box_MoveFile", token, success, error)
        {

        }        
        public override string ResolveAction()
        {
            // A move is a PUT on the item itself carrying the inherited body with the new parent,
            // for example on files/42.
            return (isFolder ? "folders" : "files") + "/" + FileId;
        }        
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.PUT;
        }
    }
    /// <summary>
    /// Deletes a file by its id; no reply conversion is defined here.
    /// </summary>
    public class BoxDeleteFileRequest : BoxRequestBase
    {        
        public BoxDeleteFileRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base("Box_DeleteFile", token, success, error)
        {

        }
        public string FileId {get;set;}        
        public override string ResolveAction()
        {
            return "files/" + FileId;
        }        
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.DELETE;
        }
    }
    public class BoxDeleteFolderRequest : BoxRequestBase
    {        
        public BoxDeleteFolderRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base("Box_DeleteFolder", token, success, error)
        {

        }
        public string FolderId {get;set;}
        public bool Recursive {get;set;}        
        public override string ResolveAction()
        {
            return "folders/" + FolderId;
        }        
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.DELETE;
        }        
        public override CPDictionary ResolveParams()
        {
            var p = new CPDictionary();
            // recursive is always sent, as the text true or false.
            p["recursive"]  = (Recursive) ? "true" : "false";
            return p;
        }
    }
    /// <summary>
    /// First step of a chunked upload. It opens an upload session for a new file in FolderId or,
    /// when FileId is set, for new content of that file, and returns the raw JSON describing the
    /// session.
    /// </summary>
    public class BoxCreateUploadSessionRequest:BoxRequestBase
    {
        
        public BoxCreateUploadSessionRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base("Box_CreateUploadSession", token, success, error)
        {

        }
        public string FileName{get;set;}
        public string FolderId{get;set;}
        public string FileId{get;set;}
        public ulong FileSize{get;set;}        
        public override string ResolveBaseURL()
        {
            return "https://upload.box.com/api/2.0/";
        }        
        public override string ResolveAction()
        {
            // With FileId 42 this gives files/42/upload_sessions; without it,
            // files/upload_sessions.
            return FileId != null ? "files/" + FileId + "/upload_sessions" : "files/upload_sessions";
        }        
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }        
        public override SessionContentType ResolveContentType()
        {
            return SessionContentType.JSON;
        }        
        public override string ResolvePostContent()
        {
            var body = new CPJSONObject();
            if(FolderId != null)
            {
                body.SetValueForKey("folder_id",FolderId);
            }
            if(FileName != null)
            {
                body.SetValueForKey("file_name",FileName);
            }
            // file_size is always sent, 0 included, whereas folder_id and file_name are sent only
            // when set.
            body.SetValueForKey("file_size",FileSize);
            return body.ConvertToString();
        }
        
        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return response;
        }
    }
    /// <summary>
    /// Sends one part of a chunked upload session as raw bytes with a PUT. The caller supplies the
    /// byte range and total size, and the optional cancel callback runs after the base cancel.
    /// </summary>
    public class BoxPartUploadSessionRequest:BoxRequestBase
    {
        private ExecutionBlock _cancel;
        
        public BoxPartUploadSessionRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error, ExecutionBlock cancel) : base("Box_PartUploadSession", token, success, error)
        {
            _cancel = cancel;
        }
        public string SessionId{get;set;}
        public ulong RangeStart{get;set;}
        public ulong RangeEnd{get;set;}
        public ulong TotalSize{get;set;}
        public Array Data{get;set;}
        public override string ResolveBaseURL()
        {
            return "https://upload.box.com/api/2.0/";
        }        
        public override string ResolveAction()
        {
            // SessionId names the upload session being filled, and it is the same id the commit
            // and cancel requests use.
            return "files/upload_sessions/" + SessionId;
        }        
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.PUT;
        }        
        public override SessionContentType ResolveContentType()
        {
            return SessionContentType.None;
        }
        /// <summary>
        /// This method can be used to provide the HTTP header fields of the HTTP request. These fields will be processed as <see cref="string"/>.
        /// </summary>
        /// <returns>The <see cref="CPDictionary"/> containing the additional HTTP header fields.</returns>
        public override CPDictionary ResolveAdditionalHeaderFields()
        {
            var dic = new CPDictionary();
            var nativeRequestUtility = NativeRequestUtility.Utility();
            // Digest carries the Base64 SHA-1 of exactly this part's bytes, so Data must be set
            // before headers are resolved and must match the declared range.
            var result = nativeRequestUtility.HashSHA1(Data);
            var base64String = nativeRequestUtility.ToBase64String(result);
            dic["Digest"]= ("sha=" + base64String);
            // ResolveContentType returns None, so the octet-stream type is given as a header here.
            dic["Content-Type"]  = "application/octet-stream";
            // Range ends are inclusive, as in HTTP Content-Range. For example, the first 1000
            // bytes of a 5000 byte file give RangeStart 0, RangeEnd 999 and TotalSize 5000,
            // written as bytes 0-999/5000.
            dic["Content-Range"]  = "bytes " + (RangeStart.ToString() + "-" + RangeEnd).ToString() + "/" + TotalSize.ToString();
            return dic;
        }
        /// <summary>
        /// This method can be used to provide the HTTP `POST` request body that will be appended as data. This method is triggered after <see cref="ResolvePostContent"/>.
        /// </summary>
        /// <returns>
        /// The data that should be sent along the HTTP request. This will be processed through the <see cref="SessionContentType"/> and
        /// might affect what is being sent in the HTTP request
        /// </returns>
        public override Array ResolvePostContentData()
        {
            return Data;
        }        
        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return response;
        }
        
        public override void Cancel()
        {
            base.Cancel();
            if(_cancel != null)
            {
                _cancel();
            }
        }
    }
    /// <summary>
    /// Last step of a chunked upload. It commits the session with the list of uploaded parts and a
    /// digest of the whole local file, then returns the created file, taken from the first reply
    /// entry, as a BoxFile.
    /// </summary>
    public class BoxCommitUploadSessionRequest:BoxRequestBase
    {
        private ExecutionBlock _cancel;
        
        public BoxCommitUploadSessionRequest(TokenState token, RequestSuccessBlock success, RequestErrorBlock error, ExecutionBlock cancel) : base("Box_CommitUploadSession", token, success, error)
        {           
            _cancel = cancel;
        }
        public string SessionId{get;set;}
        public string LocalFilePath{get;set;}
        public CPList UploadedParts{get;set;}        
        public override string ResolveBaseURL()
        {
            return "https://upload.box.com/api/2.0/";
        }        
        public override string ResolveAction()
        {
            return "files/upload_sessions/" + SessionId + "/commit";
        }        
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }        
        public override SessionContentType ResolveContentType()
        {
            return SessionContentType.JSON;
        }   
        public override CPDictionary ResolveAdditionalHeaderFields()
        {
            var dic = new CPDictionary();
            // The whole file at LocalFilePath is read into memory to hash it; if ReadFile returns
            // null, the request goes out with no Digest header.
            var length = NativeFileUtility.GetFileSize(LocalFilePath);
            var data = NativeFileUtility.ReadFile(LocalFilePath, 0, length);
            if(data != null)
            {
                var nativeRequestUtility = NativeRequestUtility.Utility();
                var result = nativeRequestUtility.HashSHA1(data);
                var base64String = nativeRequestUtility.ToBase64String(result);
                dic["Digest"]= ("sha=" + base64String);
            }
            return dic;
        }
        public override string ResolvePostContent()
        {
            var partsList = new CPList();
            // UploadedParts must be set and every item must be an UploadedPart, or the cast fails;
            // parts are sent in list order.
            for(var i = 0; i < UploadedParts.Count; i++)
            {
                partsList.Add(((UploadedPart)UploadedParts[i]).JSONObject);
            }
            var body = new CPJSONObject();
            body.SetValueForKey("parts",partsList);
            return body.ConvertToString();
        }
        
        public override object ProcessJSONResponse(CPJSONObject response)
        {         
            var entries = response.ResolveListForKey("entries");           
            // Only the first entry is used, and an empty entries list makes this index fail.
            return new BoxFile(CPJSONObject.CreateFromJSONObject(entries[0]), this.TokenState.AdditionalIdentifier);
        }
        
        public override void Cancel()
        {
            base.Cancel();
            if(_cancel != null)
            {
                _cancel();
            }
        }
    }    
    /// <summary>
    /// One uploaded part in the shape the commit body lists. part_id, offset, size and sha1 are
    /// stored under those keys, and the getters read them back.
    /// </summary>
    public class UploadedPart:CPJSONObject
    {
        public UploadedPart(string partId, ulong offset, ulong size, string sha1)
        {
            SetValueForKey("part_id", partId);
            SetValueForKey("offset", offset);
            SetValueForKey("size", size);
            SetValueForKey("sha1", sha1);
        }
        
        public string PartId{
            get{
                return ResolveStringForKey("part_id");                
            }
        }        
        public string Offset{
            get{
                return ResolveStringForKey("offset");                
            }
        }        
        public ulong Size{
            get{
                // Size is read back as an unsigned number, whereas PartId, Offset and SHA1 come
                // back through the string lookup.
                return ResolveULongForKey("size");                
            }
        }        
        public string SHA1{
            get{
               return ResolveStringForKey("sha1");                
            }
        }
    }
    /// <summary>
    /// Cancels a chunked upload by deleting its session on the upload base URL.
    /// </summary>
    public class BoxCancelFileUploadRequest : BoxRequestBase
    {
        private string _sessionId;
        public BoxCancelFileUploadRequest(string sessionId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error):base("BoxCancelFileUpload", token, success,error)
        {
            _sessionId = sessionId;
        }
        /// <summary>
        /// This method can be used to provide the HTTP method used for the request.<br />
        /// </summary>
        /// <remarks>
        /// This is a required method and MUST be provided for all requests.
        /// </remarks>
        /// <returns>The <see cref="SessionHTTPMethod" /> that will be used for the HTTP request.</returns>
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.DELETE;
        }
        public override string ResolveBaseURL()
        {
            return "https://upload.box.com/api/2.0/";
        }
        public override string ResolveAction()
        {
            return "files/upload_sessions/" + _sessionId;
        }
    }
}
