/*
 * Maps generic cloud-file operations onto Dropbox request objects. Many public methods build one
 * request, set its path with DropboxFile.ExtractPath or ExtractId, and wrap the caller's callbacks
 * so that null handlers are skipped. They then return the request without running it. Multi-step
 * operations chain further requests inside success or error callbacks and run those follow-ups
 * through ExecuteAndManage themselves: shared links, the parent-link walk, permissions, folder
 * creation under a parent, and chunked upload. Uploads read the local file in CHUNK_SIZE pieces
 * through a start, append and finish session sequence, and one RequestWrapper is repointed at each
 * step. Requests run with this.TokenState, except MountFolder, which uses the grantee's token.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;


namespace Infragistics  {
    public class DropboxFileManager : CloudFileManager {
        
        /// <summary>
        /// Upload chunk length in bytes: 1048576 = 1024 * 1024, so 1 MiB. It is the read length for
        /// every upload chunk, and it is also the look-ahead that UploadContinue uses to choose
        /// between appending and finishing.
        /// </summary>
        private static ulong CHUNK_SIZE = 1048576;
        
        public DropboxFileManager(String contextId, TokenState state) : base(contextId,  state) {
        }
        
        /// <summary>
        /// Returns false for every sort option, whatever the argument. This matches the paged
        /// GetFilesInFolder overload, which ignores sortBy.
        /// </summary>
        public override Boolean SupportsSortBy(CloudFileSortBy sortBy) {
            return false;
        }
        
        /// <summary>
        /// A null file gives a null folder, which then goes through the same ExtractPath handling
        /// as any other folder string.
        /// </summary>
        public override Request GetFilesFromCloudFolder(CloudFile file, CloudFilesBlock handler, CloudErrorBlock errorHandler) {
            return GetFilesInFolder(file?.PathIdentifier, handler, errorHandler);
        }
        
        public override Request GetFilesInFolder(String folder, CloudFilesBlock handler, CloudErrorBlock errorHandler) {
            return GetFilesInFolder(false, folder, handler, errorHandler);
        }
        
        public override Request GetFilesInFolder(Boolean foldersOnly, String folder, CloudFilesBlock handler, CloudErrorBlock errorHandler) {
            return GetFilesInFolder(foldersOnly, folder, false, null, CloudFileSortBy.Default, handler, errorHandler);
        }
        
        /// <summary>
        /// isPagingEnabled, nextToken and sortBy are not passed on. Every GetFilesInFolder overload
        /// ends in GetFiles, so the caller gets a single listing with no paging token.
        /// </summary>
        public override Request GetFilesInFolder(Boolean foldersOnly, String folder, Boolean isPagingEnabled, String nextToken, CloudFileSortBy sortBy, CloudFilesBlock handler, CloudErrorBlock errorHandler) {
            return GetFiles(foldersOnly, folder, handler, errorHandler);
        }
        
        /// <summary>
        /// Builds, but does not run, the listing request. The success result is cast to CPList
        /// before it reaches the caller, so the request type must deliver a CPList. The caller is
        /// responsible for executing the returned request.
        /// </summary>
        private Request GetFiles(Boolean getFoldersOnly, String folder, CloudFilesBlock handler, CloudErrorBlock errorHandler) {
            DropboxGetFilesRequest request = new DropboxGetFilesRequest(this.TokenState, new RequestSuccessBlock((RequestBase r, Object o) => {
                if (handler != null)
                {
                    handler.Invoke((CPList)o);
                }
            }), new RequestErrorBlock((RequestBase r, CloudError error) => {
                if (errorHandler != null)
                {
                    errorHandler.Invoke(error);
                }
            }
            ));
            request.Path = DropboxFile.ExtractPath(folder);
            request.FoldersOnly = getFoldersOnly;

            return request;
        }
        
        /// <summary>
        /// Only Query is set, so the search runs with the request's default path.
        /// SearchFilesWithQuery is the variant that can narrow the search to a starting folder.
        /// </summary>
        public override Request SearchFiles(String searchText, CloudFilesBlock handler, CloudErrorBlock errorHandler) {
            DropboxSearchFilesRequest request = new DropboxSearchFilesRequest(this.TokenState, new RequestSuccessBlock((RequestBase r, Object o) => {
                if (handler != null)
                {
                    handler.Invoke((CPList)o);
                }
            }), new RequestErrorBlock((RequestBase r, CloudError error) => {
                if (errorHandler != null)
                {
                    errorHandler.Invoke(error);
                }
            }
            ));
            request.Query = searchText;
            return request;
        }
        
        /// <summary>
        /// Text search is the only capability reported. That matches SearchFilesWithQuery, which
        /// reads just Text and InitialPath from the query.
        /// </summary>
        public static SearchCapabilities[] GetSearchCapabilities() {
            return new SearchCapabilities[] { SearchCapabilities.SearchByText };
        }
        
        public static Boolean HasDropCapability() {
            return true;
        }
        
        public override Request SearchFilesWithQuery(SearchQuery searchQuery, CloudFilesBlock handler, CloudErrorBlock errorHandler) {
            DropboxSearchFilesRequest request = new DropboxSearchFilesRequest(this.TokenState, new RequestSuccessBlock((RequestBase r, Object o) => {
                if (handler != null)
                {
                    handler.Invoke((CPList)o);
                }
            }), new RequestErrorBlock((RequestBase r, CloudError error) => {
                if (errorHandler != null)
                {
                    errorHandler.Invoke(error);
                }
            }
            ));
            // InitialPath is assigned as given, without ExtractPath. When it is null, the request
            // keeps its default path.
            if (searchQuery.InitialPath != null)
            {
                request.Path = searchQuery.InitialPath;
            }
            request.Query = searchQuery.Text;
            return request;
        }

        /// <summary>
        /// Kept for the older signature. mimeType is dropped and the call is forwarded to the
        /// overload without it.
        /// </summary>
        [Obsolete]
        public override Request DownloadFile(String file, String mimeType, ProgressFileBlock handler, FileDownloadedBlock downloadHandler, CloudErrorBlock errorHandler) {
            return DownloadFile(file, handler, downloadHandler, errorHandler);
        }

        /// <summary>
        /// Forwards to the conditional overload with no lastVersion and no exportType. The adapter
        /// lambda discards the modified flag and the ETag, and passes the downloaded local path on
        /// to the caller. If the request reports NotModified, the caller's downloaded callback is
        /// not invoked.
        /// </summary>
        public override Request DownloadFile(string file, ProgressFileBlock progress, FileDownloadedBlock downloaded, CloudErrorBlock errorHandler)
        {
            return DownloadFile(file, null, null, progress, (m, f, v) => 
            {
                if (downloaded != null)
                    downloaded(f);
            },
            errorHandler);
        }

        /// <summary>
        /// Splits the outcome across two request callbacks. The plain success block reports only
        /// the not-modified case, as success(false, null, null). The file-downloaded block reports
        /// the modified case, with the local path and the new ETag. Because the two blocks test
        /// opposite values of NotModified, each outcome is reported by only one of them.
        /// </summary>
        public override Request DownloadFile(string file, string lastVersion, string exportType, ProgressFileBlock progress, FileDownloadedIfModifiedBlock success, CloudErrorBlock errorHandler)
        {
            DropboxDownloadFileRequest request = new DropboxDownloadFileRequest(this.TokenState, new RequestSuccessBlock((RequestBase r, Object s) =>
            {
                if (success == null)
                {
                    return;
                }
                DropboxDownloadFileRequest dbRequest = (DropboxDownloadFileRequest)r;
                if (dbRequest.NotModified)
                {
                    success(false, null, null);
                }
            }), new RequestErrorBlock((RequestBase r, CloudError error) => {
                if (errorHandler != null)
                {
                    errorHandler.Invoke(error);
                }
            }), new SessionRequestProgressUpdateBlock((RequestBase r, long bytes, long total) => {
                if (progress != null)
                {
                    progress.Invoke(bytes, total);
                }
            }), new SessionRequestFileDownloadedBlock((RequestBase r, String f) => {
                if (success == null)
                {
                    return;
                }
                DropboxDownloadFileRequest dbRequest = (DropboxDownloadFileRequest)r;
                if (!dbRequest.NotModified)
                {
                    success(true, f, dbRequest.ETag);
                }
            }));
            request.Path = DropboxFile.ExtractPath(file);
            // The ETag handed to success on an earlier download can be passed back here as
            // lastVersion, so that the request can report NotModified.
            request.LastETag = lastVersion;
            return request;
        }

        /// <summary>
        /// Unlike the other download path, successHandler is handed to the request unwrapped, with
        /// no null check here. GetFileData is set so the request is asked for the file's data.
        /// Progress and download-complete callbacks are wrapped so that null handlers are skipped.
        /// </summary>
        public override Request DownloadFileData(String file, ProgressFileBlock progressHandler, RequestSuccessBlock successHandler, FileDownloadedBlock downloadHandler, CloudErrorBlock errorHandler) {
            DropboxDownloadFileRequest request = new DropboxDownloadFileRequest(this.TokenState, successHandler, new RequestErrorBlock((RequestBase r, CloudError error) => {
                if (errorHandler != null)
                {
                    errorHandler.Invoke(error);
                }
            }), new SessionRequestProgressUpdateBlock((RequestBase r, long bytes, long total) => {
                if (progressHandler != null)
                {
                    progressHandler.Invoke(bytes, total);
                }
            }), new SessionRequestFileDownloadedBlock((RequestBase r, String f) => {
                if (downloadHandler != null)
                {
                    downloadHandler.Invoke(f);
                }
            })
            );
            request.GetFileData = true;
            request.Path = DropboxFile.ExtractPath(file);
            return request;
        }
        
        public override CloudProviderType GetProviderType() {
            return CloudProviderType.Dropbox;
        }
        
        /// <summary>
        /// A null or empty path means the root. No request is made: the handler receives a
        /// synthesized folder entry, whose .tag is folder and whose path_lower is empty,
        /// synchronously, and the method returns null. Callers must check for null before executing
        /// the result. GetParentForFile and the parent-link walk depend on this branch.
        /// </summary>
        public override Request GetMetadata(String path, CloudFileBlock handler, CloudErrorBlock errorHandler) {
            if (path == null || path.Length == 0)
            {
                if (handler != null)
                {
                    CPJSONObject metadata = new CPJSONObject();
                    metadata.SetValueForKey(".tag", "folder");
                    metadata.SetValueForKey("path_lower", "");
                    handler.Invoke(new DropboxFile(metadata, this.TokenState.AdditionalIdentifier));
                }
                return null;
            }
            DropboxGetMetadataRequest request = new DropboxGetMetadataRequest(this.TokenState, new RequestSuccessBlock((RequestBase r, Object o) => {
                if (handler != null)
                {
                    handler.Invoke((CloudFile)o);
                }
                return;
            }), new RequestErrorBlock((RequestBase r, CloudError error) => {
                if (errorHandler != null)
                {
                    errorHandler.Invoke(error);
                }
                return;
            }));
            // Non-empty paths go through ExtractPath before the lookup. The success result must be
            // a CloudFile, because it is cast before it reaches the handler.
            request.Path = DropboxFile.ExtractPath(path);

            return request;
        }
        
        /// <summary>
        /// Two steps: fetch the file's metadata, then list its existing links without creating one.
        /// The handler receives the edit link when it is non-empty, and otherwise the view link,
        /// which may itself be null or empty. The returned request is only the metadata lookup; the
        /// link lookup runs from its callback.
        /// </summary>
        public override Request GetSharedLink(String fileId, StringBlock successHandler, CloudErrorBlock errorHandler) {
            return GetMetadata(fileId, (CloudFile file) => {
                GetSharedLink(file, false, (CloudFile updatedFile) => {
                    if (successHandler != null)
                    {
                        successHandler(!String.IsNullOrEmpty(updatedFile.SharedEditLink) ? updatedFile.SharedEditLink : updatedFile.SharedViewLink);
                    }
                }, errorHandler);
            }, errorHandler);
        }
        
        /// <summary>
        /// Starts a walk up the folder tree. It fetches the file's parent and looks for an existing
        /// shared link there. If none is found, it moves on to that folder's parent, until a link
        /// is found or the root is reached.
        /// </summary>
        public override Request GetParentSharedLink(String fileId, StringBlock successHandler, CloudErrorBlock errorHandler) {
            return GetParentForFile(fileId, (CloudFile file) => {
                this.GetSharedLinkForParentFile(file, successHandler, errorHandler);
            }, errorHandler);
        }

        private void GetSharedLinkForParentFile(CloudFile file, StringBlock successHandler, CloudErrorBlock errorHandler)
        {
            if (file == null)
            {
                if (successHandler != null)
                {
                    successHandler(null);
                }
            }
            else
            {
                // The metadata is copied into a separate DropboxFile before the lookup.
                // GetSharedLink writes SharedEditLink onto the object it receives, so the next
                // step reads PathIdentifier and ParentPathIdentifier from an object that the
                // lookup does not modify.
                CPJSONObject copyFileMetadata = CPJSONObject.CreateFromJSONObject(((CPJSONObject)file).JSONObject);
                DropboxFile copyFile = new DropboxFile(copyFileMetadata, file.ProviderId);
                this.GetSharedLink((CloudFile)file, false, (CloudFile updatedFile) => {
                    this.GetSharedLinkForParentFile(copyFile, updatedFile, successHandler, errorHandler);
                }, (CloudError e) => {
                    // A failed link lookup is treated like a lookup that found no link. The walk
                    // therefore continues upward instead of reporting the error.
                    this.GetSharedLinkForParentFile(copyFile, null, successHandler, errorHandler);
                });
            }
        }
        
        /// <summary>
        /// Checks in this order: the edit link, then the view link, then whether a parent exists.
        /// Example: a folder with only a view link reports the view link. A folder with neither
        /// link, whose ParentPathIdentifier is empty, reports null and stops the walk. Anything
        /// else continues one level up.
        /// </summary>
        private void GetSharedLinkForParentFile(CloudFile file, CloudFile updatedFile, StringBlock successHandler, CloudErrorBlock errorHandler) {
            if (updatedFile != null && !String.IsNullOrEmpty(updatedFile.SharedEditLink)) {
                if (successHandler != null)
                {
                    successHandler(updatedFile.SharedEditLink);
                }
            } else if (updatedFile != null && !String.IsNullOrEmpty(updatedFile.SharedViewLink)) {
                if (successHandler != null)
                {
                    successHandler(updatedFile.SharedViewLink);
                }
            } else if (String.IsNullOrEmpty(((DropboxFile)file).ParentPathIdentifier)) {
                if (successHandler != null)
                {
                    successHandler(null);
                }
            } else {
                // Moves one level up by asking for this folder's own parent. The returned request
                // can be null when that parent is the root, because GetMetadata then calls back
                // synchronously. The null check avoids executing a request that was never made.
                Request request = this.GetParentSharedLink(file.PathIdentifier, successHandler, errorHandler);
                if (request != null)
                {
                    this.ExecuteAndManage(request);
                }
            }
        }
        
        /// <summary>
        /// Fetches metadata first, so that CreateSharedLinkForFile knows whether the target is a
        /// folder. The returned request is the metadata lookup; everything after it runs from its
        /// callback.
        /// </summary>
        public override Request CreateSharedLink(String fileId, CloudFileBlock successHandler, CloudErrorBlock errorHandler) {
            return GetMetadata(fileId, (CloudFile file) => {
                this.CreateSharedLinkForFile(file, successHandler, errorHandler);
            }, errorHandler);
        }
        
        private void CreateSharedLinkForFile(CloudFile file, CloudFileBlock successHandler, CloudErrorBlock errorHandler) {
            // For a folder, a share-folder request runs before the link step. Its success block
            // and its error block both continue to GetSharedLink with creation enabled, so a
            // failed share does not stop the link from being looked up or created.
            if (file.IsFolder) {
                DropboxSharingShareFolderRequest request = new DropboxSharingShareFolderRequest(this.TokenState, new RequestSuccessBlock((RequestBase r, Object o) => {
                    this.GetSharedLink(file, true, successHandler, errorHandler);
                }), new RequestErrorBlock((RequestBase r, CloudError e) => {
                    this.GetSharedLink(file, true, successHandler, errorHandler);
                }));
                request.Path = DropboxFile.ExtractPath(file.PathIdentifier);
                this.ExecuteAndManage(request);
            } else {
                this.GetSharedLink(file, true, successHandler, errorHandler);
            }
        }
        
        /// <summary>
        /// Lists the existing links for the item, addressed by ExtractId rather than ExtractPath.
        /// The response goes to CheckSharedLinkExists, together with the createSharedLink flag that
        /// decides whether a missing link gets created.
        /// </summary>
        private void GetSharedLink(CloudFile cloudFile, Boolean createSharedLink, CloudFileBlock successHandler, CloudErrorBlock errorHandler) {
            DropboxGetSharedLinksRequest request = new DropboxGetSharedLinksRequest(this.TokenState, new RequestSuccessBlock((RequestBase r, Object o) => {
                this.CheckSharedLinkExists((CPJSONObject)o, cloudFile, createSharedLink, successHandler, errorHandler);
            }), new RequestErrorBlock((RequestBase r, CloudError e) => {
                this.FailedSharedLink(e, errorHandler);
            }));
            request.Path = DropboxFile.ExtractId(cloudFile.PathIdentifier);
            this.ExecuteAndManage(request);
        }
        
        /// <summary>
        /// Scans the listed links. The first entry that has a non-empty url and the same
        /// PathIdentifier as the target is stored in SharedEditLink, whatever kind of link it is.
        /// Entries for other paths are skipped.
        /// </summary>
        private void CheckSharedLinkExists(CPJSONObject response, CloudFile cloudFile, Boolean createSharedLink, CloudFileBlock successHandler, CloudErrorBlock errorHandler) {
            CPList links = response.ResolveListForKey("links");
            Boolean linkExists = false;
            for (int i = 0; i < links.Count; ++i) {
                CPJSONObject link = CPJSONObject.CreateFromJSONObject(links[i]);
                DropboxFile dropboxFile = new DropboxFile(link, this.TokenState.AdditionalIdentifier);
                String url = link.ResolveStringForKey("url");
                if (!String.IsNullOrEmpty(url) && cloudFile.PathIdentifier == dropboxFile.PathIdentifier) {
                    cloudFile.SharedEditLink = url;
                    linkExists = true;
                    break;
                }
            }
            // A new link is created only when no matching link was found and creation was
            // requested. In every other case the file goes straight to successHandler. With
            // creation off and no match, the file arrives with its SharedEditLink unchanged.
            if ((!linkExists & createSharedLink)) {
                Request createSharedLinkRequest = CreateSharedLink(response, cloudFile, successHandler, errorHandler);
                this.ExecuteAndManage(createSharedLinkRequest);
            } else {
                successHandler(cloudFile);
            }
        }
        
        /// <summary>
        /// The same continuation block is used for a normal success and for a recovered conflict.
        /// Both paths therefore end in CheckSharedLinkCreated, reading the url from link metadata.
        /// </summary>
        private Request CreateSharedLink(CPJSONObject response, CloudFile cloudFile, CloudFileBlock successHandler, CloudErrorBlock errorHandler) {
            RequestSuccessBlock continuationBlock = new RequestSuccessBlock((RequestBase r, Object o) => {
                this.CheckSharedLinkCreated((CPJSONObject)o, cloudFile, successHandler, errorHandler);
            });
            DropboxCreateSharedLinkRequest request = new DropboxCreateSharedLinkRequest(this.TokenState, continuationBlock, new RequestErrorBlock((RequestBase r, CloudError e) => {
                // 409 is the conflict status. A conflict may mean the link already exists, so it
                // goes to HandleConflictError instead of being reported straight away.
                if (e.ErrorCode == 409)
                {
                    this.HandleConflictError(e, continuationBlock, r, errorHandler);
                }
                else
                {
                    this.FailedSharedLink(e, errorHandler);
                }
            }));
            request.Path = DropboxFile.ExtractId(cloudFile.PathIdentifier);
            return request;
        }
        
        /// <summary>
        /// Parses ErrorMessage as JSON and follows error → shared_link_already_exists → metadata.
        /// If that metadata has a url key, it is passed to the continuation as if creation had
        /// returned it, so the existing link is used. Any other error shape is reported through
        /// FailedSharedLink.
        /// </summary>
        private void HandleConflictError(CloudError error, RequestSuccessBlock continuationBlock, RequestBase request, CloudErrorBlock errorHandler) {
            CPJSONObject json = CPJSONObject.CreateFromString(error.ErrorMessage).ResolveJSONForKey("error");
            if (json != null) {
                CPJSONObject sharedLinkExists = json.ResolveJSONForKey("shared_link_already_exists");
                if (sharedLinkExists != null) {
                    CPJSONObject data = sharedLinkExists.ResolveJSONForKey("metadata");
                    if (data != null && data.ContainsKey("url")) {
                        continuationBlock(request, data);
                        return;
                    }
                }
            }
            this.FailedSharedLink(error, errorHandler);
        }
        
        /// <summary>
        /// Stores the created or existing link in SharedEditLink, then hands the same file object
        /// to successHandler.
        /// </summary>
        private void CheckSharedLinkCreated(CPJSONObject response, CloudFile cloudFile, CloudFileBlock successHandler, CloudErrorBlock errorHandler) {
            String url = response.ResolveStringForKey("url");
            if (url != null) {
                cloudFile.SharedEditLink = url;
                successHandler.Invoke(cloudFile);
            }
        }
        
        private void FailedSharedLink(CloudError error, CloudErrorBlock errorHandler) {
            if (errorHandler != null)
            {
                errorHandler.Invoke(error);
            }
        }
                
        /// <summary>
        /// With no parent id, the create-folder request is built directly, under the root path.
        /// Otherwise the parent's metadata is fetched first and the folder is created from that
        /// callback. The returned request is then the metadata lookup, not the folder creation.
        /// </summary>
        public override Request CreateFolder(String newFolderName, String remoteParentFolderId, CloudFileBlock successHandler, CloudErrorBlock errorHandler) {
            if (String.IsNullOrEmpty(remoteParentFolderId)) {
                return this.GetCreateFolderRequest(newFolderName, remoteParentFolderId, successHandler, errorHandler);
            }
            return this.GetMetadata(remoteParentFolderId, (CloudFile parentFile) => {
                this.CreateFolder(parentFile, newFolderName, successHandler, errorHandler);
            }, errorHandler);
        }
        
        private DropboxCreateFolderRequest GetCreateFolderRequest(String newFolderName, String parentPathIdentifier, CloudFileBlock successHandler, CloudErrorBlock errorHandler) {
            DropboxCreateFolderRequest request = new DropboxCreateFolderRequest(this.TokenState, new RequestSuccessBlock((RequestBase r, Object o) => {
                if (successHandler != null)
                {
                    successHandler.Invoke((CloudFile)o);
                }
            }), new RequestErrorBlock((RequestBase r, CloudError error) => {
                if (errorHandler != null)
                {
                    errorHandler.Invoke(error);
                }
            }));
            // Example: a parent that resolves to "/docs" with name "new" gives "/docs/new". A
            // parent that resolves to null or "/" gives "/new".
            request.Path = AppendPathComponent(DropboxFile.ExtractPath(parentPathIdentifier), newFolderName);
            return request;
        }
        
        private void CreateFolder(CloudFile parentFile, String newFolderName, CloudFileBlock successHandler, CloudErrorBlock errorHandler) {
            DropboxFile dparentFile = (DropboxFile) parentFile;
            // The path is built from the parent's InternalPathIdentifier rather than its
            // PathIdentifier, and this request is executed here, not returned.
            DropboxCreateFolderRequest request = this.GetCreateFolderRequest(newFolderName, dparentFile.InternalPathIdentifier, successHandler, errorHandler);
            this.ExecuteAndManage(request);
        }
        
        /// <summary>
        /// successHandler is passed to the request unwrapped. Only the error callback is wrapped
        /// with a null check.
        /// </summary>
        public override Request DeleteFile(String path, RequestSuccessBlock successHandler, CloudErrorBlock errorHandler) {
            DropboxDeleteRequest request = new DropboxDeleteRequest(this.TokenState, successHandler, new RequestErrorBlock((RequestBase r, CloudError error) => {
                if (errorHandler != null)
                {
                    errorHandler.Invoke(error);
                }
            }));
            request.Path = DropboxFile.ExtractPath(path);
            return request;
        }

        /// <summary>
        /// No permanent-delete request exists for this provider. The method returns null and calls
        /// neither handler, so callers must handle null.
        /// </summary>
        public override Request DeleteFilePermanent(string fileId, RequestSuccessBlock successHandler, CloudErrorBlock errorHandler)
        {
            return null;
        }
        
        /// <summary>
        /// The success result is cast to DropboxAccountUserInfo before it reaches the handler.
        /// </summary>
        public override Request GetAccountInfo(CloudAccountUserInfoBlock successHandler, CloudErrorBlock errorHandler) {
            DropboxGetAccountInfo request = new DropboxGetAccountInfo(this.TokenState, new RequestSuccessBlock((RequestBase r, Object o) => {
                if (successHandler != null)
                {
                    successHandler((DropboxAccountUserInfo)o);
                }
            }), new RequestErrorBlock((RequestBase r, CloudError error) => {
                if (errorHandler != null)
                {
                    errorHandler.Invoke(error);
                }
            }
            ));
            return request;
        }
        
        /// <summary>
        /// Returns true for every id, without contacting the service.
        /// </summary>
        public override Boolean CanAddFileInFolder(String fileId) {
            return true;
        }
        
        /// <summary>
        /// Returns true for every id, without contacting the service.
        /// </summary>
        public override Boolean CanDeleteFile(String fileId) {
            return true;
        }
        
        /// <summary>
        /// An empty id reports a null parent synchronously and returns null. Otherwise the last
        /// path component is removed. Example: "/a/b.txt" gives "/a", whose metadata is fetched. If
        /// the result is "/" or null, it becomes "" so that GetMetadata synthesizes the root folder
        /// instead of sending a request.
        /// </summary>
        public override Request GetParentForFile(String fileId, CloudFileBlock successHandler, CloudErrorBlock errorHandler) {
            if (fileId == null || fileId.Length == 0)
            {
                successHandler(null);
                return null;
            }
            String parentPath = NativeStringUtility.RemoveLastPathComponent(DropboxFile.ExtractPath(fileId));
            if (parentPath == null || parentPath.Equals("/"))
            {
                parentPath = "";
            }
            return GetMetadata(parentPath, successHandler, errorHandler);
        }

        /// <summary>
        /// AppendPathComponent always yields at least "/" plus the name, so GetMetadata never takes
        /// its root shortcut here and does return a request. A found item is delivered as a
        /// one-item list. A 404 is turned into an empty list instead of an error; other errors go
        /// to errorHandler.
        /// </summary>
        public override Request GetFileByName(String fileName, String remoteFolderId, CloudFilesBlock handler, CloudErrorBlock errorHandler)
        {
            String possibleFilePath = AppendPathComponent(DropboxFile.ExtractPath(remoteFolderId), fileName);

            RequestWrapper requestWrapper = new RequestWrapper();
            Request request = this.GetMetadata(possibleFilePath, (CloudFile o) =>
            {
                if(handler != null)
                {
                    CPList fileList = new CPList();
                    fileList.Add(o);
                    handler(fileList);
                }
            }, (CloudError error) =>
            {
                if(error.ErrorCode == 404)
                {
                    if(handler != null)
                    {
                        handler(new CPList());
                    }
                } else
                {
                    if(errorHandler != null)
                    {
                        errorHandler(error);
                    }
                }
            });
            requestWrapper.Request = request;
            return requestWrapper;
        }
        
        /// <summary>
        /// A null or "/" base becomes empty before the separator is added, which avoids a double
        /// slash at the root. Examples: (null, "x") gives "/x", ("/", "x") gives "/x", and ("/a",
        /// "x") gives "/a/x".
        /// </summary>
        private static String AppendPathComponent(String path, String pathComponent) {
            String updatedPath;
            if (path == null || path.Equals("/"))
            {
                updatedPath = "";
            }
            else
            {
                updatedPath = path;
            }	
            updatedPath = updatedPath + "/" + pathComponent;
            return updatedPath;
        }
        
        /// <summary>
        /// Both handlers are passed to the request unchanged.
        /// </summary>
        public override Request GetDownloadLink(String fileId, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler) {
            DropboxDownloadLinkRequest request = new DropboxDownloadLinkRequest(this.TokenState, successHandler, errorHandler);
            request.Path = DropboxFile.ExtractPath(fileId);
            return request;
        }
        
        /// <summary>
        /// Unlike most methods here, this one runs the request through ExecuteAndManage itself
        /// before returning it. On success the caller receives null rather than the copied file.
        /// The copy is driven by filePath and destinationPath.
        /// </summary>
        public override Request CopyFile(String fileId, String filePath, String destinationPath, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler) {
            DropboxCopyFileRequest request = new DropboxCopyFileRequest(this.TokenState, new RequestSuccessBlock((RequestBase rLists, Object lists) => {
                success(null);
            }), new RequestErrorBlock((RequestBase rLists, CloudError error1) => {
                if (errorHandler != null)
                {
                    errorHandler(error1);
                }
            }));
            request.FilePath = filePath;
            request.DestinationPath = destinationPath;
            this.ExecuteAndManage(request);
            return request;
        }
        
        /// <summary>
        /// Works like CopyFile: the request is executed here and also returned. success receives
        /// null, and the move uses filePath and destinationPath.
        /// </summary>
        public override Request MoveFile(String fileId, String filePath, String destinationPath, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler) {
            DropboxMoveFileRequest request = new DropboxMoveFileRequest(this.TokenState, new RequestSuccessBlock((RequestBase rLists, Object lists) => {
                success(null);
            }), new RequestErrorBlock((RequestBase rLists, CloudError error1) => {
                if (errorHandler != null)
                {
                    errorHandler(error1);
                }
            }));
            request.FilePath = filePath;
            request.DestinationPath = destinationPath;
            this.ExecuteAndManage(request);
            return request;
        }
        
        /// <summary>
        /// Asks for the file's sharing metadata together with three actions: edit contents, create
        /// edit link and create view link. If the error says the target is a folder, the same
        /// question is answered by GetFolderPermissions instead. Other errors go to errorHandler
        /// with the request.
        /// </summary>
        public override Request GetFilePermissions(String fileId, CloudFilePermissionsBlock successHandler, RequestErrorBlock errorHandler) {
            DropboxSharingGetFileMetadataRequest request = new DropboxSharingGetFileMetadataRequest(this.TokenState, new RequestSuccessBlock((RequestBase r, Object o) => {
                successHandler((CloudFilePermissions)o);
            }), new RequestErrorBlock((RequestBase r, CloudError e) => {
                if (DropboxSharingGetFileMetadataRequest.IsIsFolderError(e)) {
                    this.GetFolderPermissions(fileId, successHandler, errorHandler);
                } else {
                    errorHandler(r, e);
                }
            }));
            request.File = DropboxFile.ExtractId(fileId);
            request.AddAction(DropboxFileAction.EditContents);
            request.AddAction(DropboxFileAction.CreateEditLink);
            request.AddAction(DropboxFileAction.CreateViewLink);
            return request;
        }
        
        /// <summary>
        /// metadataRequest is declared before the assignment so that the error lambda can pass it
        /// to errorHandler.
        /// </summary>
        private void GetFolderPermissions(String pathIdentifier, CloudFilePermissionsBlock successHandler, RequestErrorBlock errorHandler) {
            Request metadataRequest = null;
            metadataRequest = this.GetMetadata(DropboxFile.ExtractPath(pathIdentifier), (CloudFile file) => {
                this.FinishGetFolderPermissions((DropboxFile) file, successHandler, errorHandler);
            }, (CloudError e) => {
                        errorHandler(metadataRequest, e);
            });
            this.ExecuteAndManage(metadataRequest);
        }
        
        /// <summary>
        /// A missing SharedFolderId means the folder is not shared, and an empty
        /// DropboxExplicitSharePermissions is reported without a further request. Otherwise the
        /// shared folder's metadata is fetched with the edit-contents and create-link actions.
        /// </summary>
        private void FinishGetFolderPermissions(DropboxFile file, CloudFilePermissionsBlock successHandler, RequestErrorBlock errorHandler) {
            String sharedFolderId = file.SharedFolderId;
            if (sharedFolderId == null)
            {
                successHandler(new DropboxExplicitSharePermissions());
                return;
            }
            DropboxSharingGetFolderMetadataRequest getFolderMetadata = new DropboxSharingGetFolderMetadataRequest(this.TokenState, new RequestSuccessBlock((RequestBase r, Object o) => {
                successHandler((CloudFilePermissions)o);
            }), errorHandler);
            getFolderMetadata.SharedFolderId = sharedFolderId;
            getFolderMetadata.AddAction(DropboxFolderAction.EditContents);
            getFolderMetadata.AddAction(DropboxFolderAction.CreateLink);
            this.ExecuteAndManage(getFolderMetadata);
        }
        
        /// <summary>
        /// First tries the id as a file. Any error from that attempt, not only a folder error,
        /// falls back to the folder member lookup. The caller's errorHandler is used only on the
        /// folder path.
        /// </summary>
        public override Request GetFileMembersPermissions(String fileId, CloudFilePermissionsBlock successHandler, RequestErrorBlock errorHandler) {
            return GetFileMembersPermissionsRequest(DropboxFile.ExtractId(fileId), false, successHandler, (RequestBase r, CloudError e) => {
                this.GetFolderMemberPermissions(fileId, successHandler, errorHandler);
            });
        }
        
        /// <summary>
        /// The isFolder flag is passed to the request constructor, so the same request type serves
        /// file members and shared-folder members.
        /// </summary>
        private DropboxSharingListFilePermissionsRequest GetFileMembersPermissionsRequest(String pathIdentifier, Boolean isFolder, CloudFilePermissionsBlock successHandler, RequestErrorBlock errorHandler) {
            return new DropboxSharingListFilePermissionsRequest(pathIdentifier, isFolder, this.TokenState, new RequestSuccessBlock((RequestBase r, Object o) => {
                successHandler((CloudFilePermissions)o);
            }), errorHandler);
        }
        /// <summary>
        /// Metadata errors are reported with a null request, since the failing request is not
        /// passed on here.
        /// </summary>
        private void GetFolderMemberPermissions(String pathIdentifier, CloudFilePermissionsBlock successHandler, RequestErrorBlock errorHandler) {
            Request metadataRequest = this.GetMetadata(DropboxFile.ExtractPath(pathIdentifier), (CloudFile file) => {
                this.FinishGetFolderMemberPermissions((DropboxFile) file, successHandler, errorHandler);
            }, (CloudError e) => {
                        errorHandler(null, e);
            });
            this.ExecuteAndManage(metadataRequest);
        }
        
        /// <summary>
        /// An unshared folder has no member list, so an empty DropboxExplicitSharePermissions is
        /// reported without a further request.
        /// </summary>
        private void FinishGetFolderMemberPermissions(DropboxFile file, CloudFilePermissionsBlock successHandler, RequestErrorBlock errorHandler) {
            if (String.IsNullOrEmpty(file.SharedFolderId)) {
                successHandler(new DropboxExplicitSharePermissions());
                return;
            }
            DropboxSharingListFilePermissionsRequest request = this.GetFileMembersPermissionsRequest(file.SharedFolderId, true, successHandler, errorHandler);
            this.ExecuteAndManage(request);
        }
        
        /// <summary>
        /// A missing member or PermissionKey returns null, calls no handler and sends no request.
        /// Otherwise removal is tried as a file member first, and any error falls back to removing
        /// the member from the folder's shared folder.
        /// </summary>
        public override Request DeleteFileMemberPermissions(String fileId, CloudFileMemberPermissions memberPermission, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler) {
            if (memberPermission == null || memberPermission.PermissionKey == null)
            {
                return null;
            }
            return this.GetDeleteFileMemberPermissionsRequest(DropboxFile.ExtractId(fileId), 
                memberPermission.PermissionKey, 
                false, 
                successHandler, 
                (RequestBase r, CloudError e) => {
                this.DeleteFolderMemberPermissions(fileId,
                    memberPermission.PermissionKey,
                    successHandler,
                    errorHandler
                );
            });
        }

        private DropboxSharingRemoveFileMemberRequest GetDeleteFileMemberPermissionsRequest(String pathIdentifier, String permissionKey, Boolean isFolderMember, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler) {
            return new DropboxSharingRemoveFileMemberRequest(DropboxFile.ExtractId(pathIdentifier),
                permissionKey,
                isFolderMember,
                this.TokenState,
                successHandler,
                errorHandler
            );
        }
        
        private void DeleteFolderMemberPermissions(String pathIdentifier, String permissionKey, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler) {
            Request metadataRequest = this.GetMetadata(DropboxFile.ExtractPath(pathIdentifier), (CloudFile file) => {
                this.FinishDeleteFolderMemberPermissions((DropboxFile)file, permissionKey, successHandler, errorHandler);
            }, (CloudError e) => {
                errorHandler(null, e);
            });
            this.ExecuteAndManage(metadataRequest);
        }
        
        /// <summary>
        /// When the folder is not shared there is nothing to remove from. errorHandler is called
        /// with both the request and the error null, so handlers must accept a null error.
        /// </summary>
        private void FinishDeleteFolderMemberPermissions(DropboxFile file, String permissionKey, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler) {
            if (String.IsNullOrEmpty(file.SharedFolderId)) {
                errorHandler(null, null);
                return;
            }
            DropboxSharingRemoveFileMemberRequest request = this.GetDeleteFileMemberPermissionsRequest(file.SharedFolderId, permissionKey, true, successHandler, errorHandler);
            this.ExecuteAndManage(request);
        }

        /// <summary>
        /// Returns null and calls neither handler.
        /// </summary>
        public override Request DeleteFilePermissions(String fileId, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler) {
            return null;
        }
        
        /// <summary>
        /// The grantee must have UserInfo with an email. Otherwise the error is reported
        /// synchronously and null is returned. A file grant adds the grantee as a Viewer. If the
        /// service replies that the target is a folder, the folder-sharing path runs instead, and
        /// it grants Editor access.
        /// </summary>
        public override Request GrantPermissionsForFile(String fileId, TokenState granteeTokenState, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler) {
            if (granteeTokenState.UserInfo == null || ((DropboxAccountUserInfo)granteeTokenState.UserInfo).GetEmail() == null)
            {
                errorHandler(null, new CloudError()
                {
                    ErrorMessage = "Missing user information from Dropbox."
                });
                return null;
            }
            DropboxSharingAddFileMemberRequest request = new DropboxSharingAddFileMemberRequest(this.TokenState, new RequestSuccessBlock((RequestBase r, Object o) => {
                CPJSONObject result = (CPJSONObject)o;
                // The permissions object combines the response with the grantee's email and user
                // id, which come from granteeTokenState rather than from the response.
                DropboxFilePermissions permissions = new DropboxFilePermissions(result, granteeTokenState.UserInfo.GetEmail(), granteeTokenState.UserInfo.GetUserId());
                successHandler(r, permissions);
            }), new RequestErrorBlock((RequestBase r, CloudError e) => {
                if (DropboxSharingAddFileMemberRequest.IsIsFolderError(e)) {
                    Request addFolderMemberRequest = this.GrantPermissionsForFolder(fileId, granteeTokenState, successHandler, errorHandler);
                    this.ExecuteAndManage(addFolderMemberRequest);
                } else {
                    if (errorHandler != null)
                    {
                        errorHandler(r, e);
                    }
                }
            }));
            request.File = DropboxFile.ExtractId(fileId);
            request.Email = ((DropboxAccountUserInfo)granteeTokenState.UserInfo).GetEmail();
            request.AccessLevel = DropboxAccessLevel.Viewer;
            return request;
        }
        
        /// <summary>
        /// Shares the folder, takes shared_folder_id from the result, adds the grantee as an
        /// Editor, and then mounts the folder in the grantee's account. If the folder is already
        /// shared, the existing id is read from the error JSON at error.bad_path.shared_folder_id,
        /// and the same add-and-mount chain follows.
        /// </summary>
        private Request GrantPermissionsForFolder(String pathIdentifier, TokenState granteeTokenState, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler) {
            DropboxSharingShareFolderRequest request = new DropboxSharingShareFolderRequest(this.TokenState, new RequestSuccessBlock((RequestBase r, Object o) => {
                CPJSONObject result = (CPJSONObject)o;
                String sharedFolderId = result.ResolveStringForKey("shared_folder_id");
                String email = ((DropboxAccountUserInfo)granteeTokenState.UserInfo).GetEmail();
                Request addFolderMemberRequest = this.AddFolderMember(sharedFolderId, email, DropboxAccessLevel.Editor, new RequestSuccessBlock((RequestBase r2, Object o2) => {
                    Request mountRequest = this.MountFolder(sharedFolderId, granteeTokenState, successHandler, errorHandler);
                    this.ExecuteAndManage(mountRequest);
                }), errorHandler);
                this.ExecuteAndManage(addFolderMemberRequest);
            }), new RequestErrorBlock((RequestBase r, CloudError e) => {
                if (DropboxSharingShareFolderRequest.IsAlreadySharedError(e)) 
                {
                    CPJSONObject error = (e.ErrorMessage != null ? CPJSONObject.CreateFromString(e.ErrorMessage) : (CPJSONObject)null);
                    String sharedFolderId = error.ResolveStringForKeyPath(new CPList(){"error", "bad_path", "shared_folder_id"});
                    String email = ((DropboxAccountUserInfo)granteeTokenState.UserInfo).GetEmail();
                    Request addFolderMemberRequest = this.AddFolderMember(sharedFolderId, email, DropboxAccessLevel.Editor, new RequestSuccessBlock((RequestBase r2, Object o2) => {
                        Request mountRequest = this.MountFolder(sharedFolderId, granteeTokenState, successHandler, errorHandler);
                        this.ExecuteAndManage(mountRequest);
                    }), errorHandler);
                    this.ExecuteAndManage(addFolderMemberRequest);
                } else {
                    if (errorHandler != null)
                    {
                        errorHandler(r, e);
                    }
                }
            }));
            request.Path = DropboxFile.ExtractPath(pathIdentifier);
            return request;
        }
        
        private Request AddFolderMember(String sharedFolderId, String memberEmail, DropboxAccessLevel accessLevel, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler) {
            DropboxSharingAddFolderMemberRequest request = new DropboxSharingAddFolderMemberRequest(this.TokenState, successHandler, errorHandler);
            request.SharedFolderId = sharedFolderId;
            request.MemberEmail = memberEmail;
            request.AccessLevel = accessLevel;
            return request;
        }
        
        /// <summary>
        /// Runs with granteeTokenState rather than this manager's token, so the mount happens in
        /// the grantee's account. An already-mounted folder counts as success but passes null
        /// permissions, so successHandler must accept null.
        /// </summary>
        private Request MountFolder(String sharedFolderId, TokenState granteeTokenState, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler) {
            DropboxSharingMountFolderRequest request = new DropboxSharingMountFolderRequest(granteeTokenState, new RequestSuccessBlock((RequestBase r, Object o) => {
                successHandler(r, new DropboxFilePermissions((CPJSONObject)o, granteeTokenState.UserInfo.GetEmail(), granteeTokenState.UserInfo.GetUserId()));
            }), new RequestErrorBlock((RequestBase r, CloudError e) => {
                if (DropboxSharingMountFolderRequest.IsAlreadyMountedError(e)) {
                    successHandler(r, null);
                } else {
                    errorHandler(r, e);
                }
            })
        );
            request.SharedFolderId = sharedFolderId;
            return request;
        }
        
        /// <summary>
        /// Lowercases the message and looks for either token error code as a substring. Example:
        /// "Error: EXPIRED_ACCESS_TOKEN" matches. A null error or an empty message becomes "" and
        /// gives false.
        /// </summary>
        public override Boolean HasExpiredToken(CloudError error) {
            String message = error != null && !String.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage.ToLower() : "";
            if (message.Contains("invalid_access_token") || message.Contains("expired_access_token"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this reads (error is non-null and has code 404) or
        /// (the message contains "not_found"). A null error becomes an empty message and gives
        /// false.
        /// </summary>
        public override Boolean HasItemNotFoundError(CloudError error)
        {
            String message = error != null && !String.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage.ToLower() : "";
            if(error != null && error.ErrorCode == 404 || message.Contains("not_found"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike the other requests, this one is also given ContextId.
        /// </summary>
        public override Request DownloadFileFromLink(String fileId, String downloadLink, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler) {
            return new DropboxDownloadFileFromLinkRequest(this.ContextId, downloadLink, this.TokenState, successHandler, errorHandler);
        }
        
        /// <summary>
        /// An empty or null name is rejected first. The pattern then needs one or more characters
        /// with no '/', '\' or '|'. Example: "report.txt" passes, while "a/b" and "a|b" fail.
        /// </summary>
        public override Boolean HasValidFileName(String fileName) {
            if (String.IsNullOrEmpty(fileName))
            {
                return false;
            }
            return NativeStringUtility.RegexMatch("^[^/\\\\|]+$", fileName);
        }
        
        /// <summary>
        /// The remote path is the existing file's own path, and Overwrite mode replaces its
        /// contents through the same chunked session as a new upload.
        /// </summary>
        public override Request OverwriteFile(String uploadFileId, String localFilePath, String remoteFileId, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler) {
            return this.UploadFile(uploadFileId, localFilePath, DropboxFile.ExtractPath(remoteFileId), DropboxWriteMode.Overwrite, progress, success, errorHandler);
        }
        
        /// <summary>
        /// fileName is used only to build the remote path under the folder. Add mode is used for
        /// new files.
        /// </summary>
        public override Request UploadFile(String uploadFileId, String fileName, String localFilePath, String remoteFolderId, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler) {
            String remoteFilePath = AppendPathComponent(DropboxFile.ExtractPath(remoteFolderId), fileName);
            return this.UploadFile(uploadFileId, localFilePath, remoteFilePath, DropboxWriteMode.Add, progress, success, errorHandler);
        }
        
        /// <summary>
        /// Reads the first chunk, starting at offset 0. Null data is reported through this.Error,
        /// and null is returned. isClosedSession is true when that first chunk already holds the
        /// whole file. The returned wrapper first holds the start-session request, and each later
        /// step replaces it.
        /// </summary>
        private Request UploadFile(String uploadFileId, String localFilePath, String remotePath, DropboxWriteMode mode, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler) {
            Array fileData = NativeFileUtility.ReadFile(localFilePath, 0, (long)CHUNK_SIZE);
            if (fileData == null)
            {
                this.Error("Null file data", errorHandler);
                return null;
            }
            long read = NativeRequestUtility.Utility().GetNativeDataSize(fileData);
            long fileSize = NativeFileUtility.GetFileSize(localFilePath);
            // Example: a 500 KB file reads completely in the first chunk, so read equals fileSize
            // and the session is started as closed. A 2.5 MiB file reads 1048576 bytes, so the
            // session stays open.
            Boolean isClosedSession = read == fileSize;
            RequestWrapper requestWrapper = new RequestWrapper();
            DropboxStartUploadSessionRequest request = new DropboxStartUploadSessionRequest(this.TokenState, isClosedSession, new RequestSuccessBlock((RequestBase r, Object o) => {
                    CPJSONObject result = (CPJSONObject)o;
                    String sessionId = result.ResolveStringForKey("session_id");
                    // The session id from the start response and the count of bytes already sent
                    // are threaded through every later step as arguments; this class keeps no
                    // shared upload state.
                    this.UploadContinue(uploadFileId, requestWrapper, localFilePath, remotePath, mode, 
                        (Request)r, sessionId, (ulong) read, (ulong)fileSize, progress, success, errorHandler);
                }), new RequestErrorBlock((RequestBase r, CloudError e) => {
                    errorHandler(e);
                })
                );
            request.Data = fileData;
            requestWrapper.Request = request;
            return requestWrapper;
        }
        
        private void UploadContinue(String uploadFileId, RequestWrapper requestWrapper, String localFilePath, String remotePath, DropboxWriteMode mode, Request originalRequest, String sessionId, ulong read, ulong fileSize, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler) {
            // Stops silently once HasFileUpload no longer knows uploadFileId, or once the start
            // request has been canceled, so no further chunk is read or sent. Progress is reported
            // with the bytes confirmed so far.
            if (!this.HasFileUpload(uploadFileId) || originalRequest.IsCanceled) {
                return;
            }
            if (progress != null)
            {
                progress((long)read, (long)fileSize);
            }
            // Example with a 2.5 MiB (2621440 byte) file: after the first 1048576 bytes, 2097152 <
            // 2621440, so one append follows. After that, 3145728 is not less, so the remaining
            // 524288 bytes go with finish. A file of exactly 2 MiB goes straight to finish,
            // because the test is strict.
            if (read + CHUNK_SIZE < fileSize)
            {
                this.UploadAppend(uploadFileId, requestWrapper, localFilePath, remotePath, mode, progress, success, errorHandler, originalRequest, sessionId, read, fileSize);
            }
            else
            {
                this.UploadFileFinish(uploadFileId, requestWrapper, localFilePath, remotePath, mode, progress, success, errorHandler, originalRequest, sessionId, read, fileSize);
            }
        }
        
        private void UploadAppend(String uploadFileId, RequestWrapper requestWrapper, String localFilePath, String remotePath, DropboxWriteMode mode, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler, Request originalRequest, String sessionId, ulong bytesSent, ulong fileSize) {
            if (!this.HasFileUpload(uploadFileId)) {
                return;
            }
            // Each append reads from offset bytesSent, and the request is told that same offset.
            // The new total, updatedBytesSent, is used only after the service accepts the chunk.
            Array fileData = NativeFileUtility.ReadFile(localFilePath, (long)bytesSent, (long)CHUNK_SIZE);
            if (fileData == null)
            {
                this.Error("Null file data", errorHandler);
                return;
            }
            long read = NativeRequestUtility.Utility().GetNativeDataSize(fileData);
            ulong updatedBytesSent = bytesSent + (ulong)read;
            DropboxAppendV2UploadSessionRequest request = new DropboxAppendV2UploadSessionRequest(this.TokenState, sessionId, bytesSent, new RequestSuccessBlock((RequestBase r, Object o) => {
                this.UploadContinue(uploadFileId, requestWrapper, localFilePath, remotePath, mode, originalRequest, sessionId, updatedBytesSent, fileSize, progress, success, errorHandler);
            }), new RequestErrorBlock((RequestBase r, CloudError e) => {
                if (errorHandler != null)
                {
                    errorHandler(e);
                }
            }));
            request.Data = fileData;
            // The wrapper is repointed at the chunk request now running, so that the object
            // returned by UploadFile refers to the current step.
            requestWrapper.Request = request;
            this.ExecuteAndManage(request);
        }
        
        private void UploadFileFinish(String uploadFileId, RequestWrapper requestWrapper, String localFilePath, String remoteFilePath, DropboxWriteMode mode, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler, Request originalRequest, String sessionId, ulong bytesSent, ulong fileSize) {
            if (!this.HasFileUpload(uploadFileId)) {
                return;
            }
            // Reads the last piece from offset bytesSent. Because of the test in UploadContinue,
            // fewer than CHUNK_SIZE bytes would leave nothing unread, so this read covers the rest
            // of the file.
            Array fileData = NativeFileUtility.ReadFile(localFilePath, (long)bytesSent, (long)CHUNK_SIZE);
            if (fileData == null)
            {
                this.Error("Null file data", errorHandler);
                return;
            }
            // The finish request carries the session id, the offset already sent, the remote path
            // and the write mode. Its success result is cast to the uploaded CloudFile.
            DropboxFinishUploadSessionRequest request = new DropboxFinishUploadSessionRequest(this.TokenState, sessionId, bytesSent, remoteFilePath, mode, new RequestSuccessBlock((RequestBase r, Object o) => {
                if (progress != null)
                {
                    // Reports full progress, fileSize of fileSize, before handing the uploaded
                    // file to success.
                    progress((long)fileSize, (long)fileSize);
                }
                if (success != null)
                {
                    success((CloudFile)o);
                }
            }), 
                new RequestErrorBlock((RequestBase r, CloudError e) => {
                    if (errorHandler != null)
                    {
                        errorHandler(e);
                    }
                })
            );
            request.Data = fileData;
            requestWrapper.Request = request;
            this.ExecuteAndManage(request);
        }
        
    }
    
}
