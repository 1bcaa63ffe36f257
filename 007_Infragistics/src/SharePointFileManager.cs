using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Newtonsoft.Json;
using System.IO;
using System.Text.Encodings.Web;

#if Unity

using UnityEngine.Networking;
using UnityEngine;

#endif

// ReSharper disable once CheckNamespace
namespace Infragistics
{
    public class SharePointFileManager : CloudFileManager
    {
        private string _onPremisesSiteUrl;
        private bool _foldersOnly;

        public SharePointFileManager(string contextId, TokenState token) : base(contextId, token)
        {
        }

        public SharePointFileManager(string contextId, string siteUrl, ProvideCredentialsBlock credentialsProvider)
            : base(contextId, null, credentialsProvider)
        {
            _onPremisesSiteUrl = siteUrl;
        }

        public bool IsOnPrem
        {
            get { return _onPremisesSiteUrl != null; }
        }

        protected string AdditionalIdentifier
        {
            get
            {
                if (TokenState == null)
                {
                    return null;
                }

                return TokenState.AdditionalIdentifier;
            }
        }

        public string SessionKey
        {
            get
            {
                if (!IsOnPrem)
                {
                    return null;
                }

                var username = CredentialsProvider != null
                    ? CredentialsProvider().Username
                    : null;
                return username + "___" + _onPremisesSiteUrl;
            }
        }

        public bool IsValidSession(object sessionDataO)
        {
            if (sessionDataO == null)
            {
                return false;
            }

            var sessionData = (SharePointOnPremSessionInfo) sessionDataO;
            var utcNowInSeconds = NativeDateUtility.GetCurrentTimeInSeconds();
            if (sessionData.IsExpired(utcNowInSeconds, 10)) // account for clock skew
            {
                return false;
            }

            return true;
        }

        public IRequest RefreshSession(ObjectBlock sessionReadyBlock, CloudErrorBlock sfb)
        {
            return CreateRequestBuilderWithAcceptJson()
                .SetURL(_onPremisesSiteUrl + "/_api/contextinfo")
                .SetHttpMethod(SessionHTTPMethod.POST)
                .SetSuccessHandler(
                    o =>
                    {
                        var response = o;
                        ProcessRefreshSessionResponse(sessionReadyBlock, sfb, response);
                    })
                .SetErrorHandler(sfb)
                .BuildAndExecute();
        }

        private static void ProcessRefreshSessionResponse(ObjectBlock sessionReadyBlock, CloudErrorBlock sfb,
            object response)
        {
            var sessionData = new SharePointOnPremSessionInfo((CPJSONObject) response,
                NativeDateUtility.GetCurrentTimeInSeconds());
            if (sessionData.RequestDigestHeaderValue == null)
            {
                sfb(new CloudError("Unable to read the request digest", null));
                return;
            }

            sessionReadyBlock(sessionData);
        }


        public override bool SupportsSortBy(CloudFileSortBy sortBy)
        {
            return false;
        }

        public override Request GetFilesFromCloudFolder(CloudFile file, CloudFilesBlock handler,
            CloudErrorBlock errorHandler)
        {
            return GetFilesInFolder(file?.PathIdentifier, handler, errorHandler);
        }

        public override Request GetFilesInFolder(string folder, CloudFilesBlock handler, CloudErrorBlock errorHandler)
        {
            return GetFilesInFolder(false, folder, handler, errorHandler);
        }

        public override Request GetFilesInFolder(bool foldersOnly, string folder, CloudFilesBlock handler,
            CloudErrorBlock errorHandler)
        {
            return GetFilesInFolder(foldersOnly, folder, false, null, CloudFileSortBy.Default, handler, errorHandler);
        }

        public override Request GetFilesInFolder(bool foldersOnly, string folder, bool isPagingEnabled, string nextToken,
            CloudFileSortBy sortBy, CloudFilesBlock handler, CloudErrorBlock errorHandler)
        {
            _foldersOnly = foldersOnly;

            if (folder == null)
            {
                if (TokenState != null)
                {
                    folder = TokenState.Token.GetEndPoint();
                }
                else
                {
                    folder = _onPremisesSiteUrl;
                }

                if (folder.EndsWith("/")) // Strip tailing '/'
                {
                    folder = folder.Substring(0, folder.Length - 1);
                }
            }

            if (folder.StartsWith("People:"))
            {
                return LoadPeople(folder, handler, errorHandler);
            }

            if (SharePointLibrary.IsLibraryPath(folder))
            {
                return LoadLibrary(SharePointLibrary.ExtractPath(folder), handler, errorHandler, this);
            }

            if (SharePointFolder.IsFolderPath(folder))
            {
                return LoadLibrary(SharePointFileBase.ExtractPath(folder), handler, errorHandler, this);
            }

            if (folder.Contains("ListFolder:"))
            {
                return LoadListItems(folder, handler, errorHandler, this);
            }

            if (!folder.Contains("Lists(guid")) // Invalid path to load sites with (Web object)
            {
                return LoadSitesAndLists(folder, handler, errorHandler, this);
            }

            return null;
        }

        private Request LoadPeople(string folder, CloudFilesBlock handler, CloudErrorBlock errorHandler)
        {
            return new SharePointGetPeopleRequest(ContextId, TokenState,
                (rLists, lists) =>
                {
                    if (handler != null)
                    {
                        handler((CPList) lists);
                    }
                },
                (rLists, error1) =>
                {
                    if (errorHandler != null)
                    {
                        errorHandler(error1);
                    }
                })
            {
                SitePath = NativeRequestUtility.Utility()
                    .URLStringByAddingPercentEncoding(folder.Replace("People:", ""))
            };
        }

        private Request LoadSitesAndLists(string folder, CloudFilesBlock handler, CloudErrorBlock errorHandler,
            SharePointFileManager manager)
        {
            return LoadSites(folder,
                sites => { LoadLists(folder, handler, errorHandler, (CPList) sites, manager); }, errorHandler, manager);
        }

        private Request LoadSites(string folder, CloudFilesBlock handler, CloudErrorBlock errorHandler,
            SharePointFileManager manager)
        {
            return CreateRequestBuilderWithAcceptJson()
                .SetURL(EncodeSharePointWebUrl(folder) +
                        "/_api/web/webs?$select=Title,Id,Url&$orderby=Title")
                .SetHttpMethod(SessionHTTPMethod.GET)
                .SetSuccessHandler(o => manager.LoadSitesSuccess((CPJSONObject) o, handler))
                .SetErrorHandler(e => manager.LoadSitesError(e, handler, errorHandler))
                .Build();
        }

        private void LoadSitesSuccess(CPJSONObject response, CloudFilesBlock successHandler)
        {
            if (successHandler != null)
            {
                var sites = response != null ? ProcessSites(response) : new CPList();
                successHandler(sites);
            }
        }

        private void LoadSitesError(CloudError error, CloudFilesBlock successHandler, CloudErrorBlock errorHandler)
        {
            if (errorHandler != null)
            {
                if (error.ErrorCode == 403 ||
                    (IsOnPrem && error.ErrorCode == 401)) // No permission on this group site or sub sites
                {
                    successHandler(new CPList()); // Return it with one root dir instead
                }
                else
                {
                    errorHandler(error);
                }
            }
        }

        private CPList ProcessSites(CPJSONObject response)
        {
            var sites = new CPList();
            var result = ResolveODataRootCollectionOf(response);
            for (int i = 0, cnt = result.Count; i < cnt; i++)
            {
                sites.Add(new SharePointSite(CPJSONObject.CreateFromJSONObject(result[i]), AdditionalIdentifier));
            }

            return sites;
        }

        private void LoadLists(string folder, CloudFilesBlock handler, CloudErrorBlock errorHandler, CPList sites,
            SharePointFileManager manager)
        {
            var request = LoadLists(folder,
                lists =>
                {
                    ArrayUtility.AddToCPReadOnlyList(sites, lists);
                    handler(sites);
                },
                errorHandler, manager);
            ExecuteAndManage(request);
        }

        private Request LoadLists(string folder, CloudFilesBlock handler, CloudErrorBlock errorHandler,
            SharePointFileManager manager)
        {
            return CreateRequestBuilderWithAcceptJson()
                .SetURL(EncodeSharePointWebUrl(folder) +
                        "/_api/web/lists?$select=Title,Id,BaseType,ItemCount,BaseTemplate&$filter=Hidden%20eq%20false&$orderby=BaseType%20desc,Title&$expand=RootFolder")
                .SetHttpMethod(SessionHTTPMethod.GET)
                .SetSuccessHandler(o => manager.LoadListsSuccess((CPJSONObject) o, handler))
                .SetErrorHandler(errorHandler)
                .Build();
        }

        private void LoadListsSuccess(CPJSONObject response, CloudFilesBlock successHandler)
        {
            if (successHandler != null)
            {
                var files = response != null ? ProcessLists(response) : new CPList();
                successHandler(files);
            }
        }

        private CPList ProcessLists(CPJSONObject result)
        {
            var files = new CPList();
            var lists = ResolveODataRootCollectionOf(result);
            for (int i = 0, cnt = lists.Count; i < cnt; i++)
            {
                var obj = CPJSONObject.CreateFromJSONObject(lists[i]);
                // Base types:
                //BaseType - 0 - SPList
                //BaseType - 1 - SPDocumentLibrary
                //BaseType - 2 - DiscussionBoard
                //BaseType - 3 - Survey
                //BaseType - 4 - Issue Tracker
                //BaseType - 5 - External List
                var baseType = obj.ResolveStringForKey("BaseType");
                if (baseType.Equals("0")) // SharePointList
                {
                    if (TokenState != null)
                    {
                        var rootFolderObj = obj.ResolveJSONForKey("RootFolder");
                        var root = TokenState.Token.GetResource() +
                                   rootFolderObj.ResolveStringForKey("ServerRelativeUrl");
                        obj.SetValueForKey("ServerRelativeUrl", root);
                        obj.SetValueForKey("ServerRawRelativeUrl", rootFolderObj.ResolveStringForKey("ServerRelativeUrl"));
                        obj.RemoveForKey("RootFolder");
                    }

                    files.Add(new SharePointList(obj, AdditionalIdentifier));
                }
                else if (baseType.Equals("1")) // SharePointLibrary
                {
                    var rootFolderObj = obj.ResolveJSONForKey("RootFolder");
                    obj.SetValueForKey("ServerRawRelativeUrl", rootFolderObj.ResolveStringForKey("ServerRelativeUrl"));
                    files.Add(new SharePointLibrary(obj, AdditionalIdentifier));
                }
            }

            return files;
        }

        private Request LoadListItems(string folder, CloudFilesBlock handler, CloudErrorBlock errorHandler,
            SharePointFileManager manager)
        {
            var listUrl = NativeRequestUtility.Utility()
                .URLStringByAddingPercentEncoding(folder.Replace("ListFolder:", ""));
            var prefix = "/items?" +
                         "$select=Title,DisplayName,ContentType/Name,Id,ParentList/RootFolder/ServerRelativeUrl" +
                         "&$expand=ContentType,ParentList/RootFolder";
            var parts = listUrl + prefix;
            return CreateRequestBuilderWithAcceptJson()
                .SetURL(parts)
                .SetHttpMethod(SessionHTTPMethod.GET)
                .SetSuccessHandler(o => manager.LoadListItemsSuccess((CPJSONObject) o, listUrl, handler))
                .SetErrorHandler(errorHandler)
                .Build();
        }

        private void LoadListItemsSuccess(CPJSONObject response, string listUrl, CloudFilesBlock successHandler)
        {
            if (successHandler != null)
            {
                var entries = ResolveODataRootCollectionOf(response);
                var processed = ProcessListItems(entries, listUrl);
                successHandler(processed);
            }
        }

        private CPList ProcessListItems(CPList entries, string listUrl)
        {
            var files = new CPList();
            if (!_foldersOnly)
            {
                for (int i = 0, cnt = entries.Count; i < cnt; i++)
                {
                    var jo = CPJSONObject.CreateFromJSONObject(entries[i]);
                    var contentTypeKeyPath = new CPList();
                    contentTypeKeyPath.Add("ContentType");
                    contentTypeKeyPath.Add("Name");
                    var contentType = jo.ResolveStringForKeyPath(contentTypeKeyPath);
                    jo.SetValueForKey("ContentType", contentType);
                    files.Add(new SharePointListItem(jo, AdditionalIdentifier));
                }
            }

            return files;
        }

        private Request LoadLibrary(string folder, CloudFilesBlock handler, CloudErrorBlock errorHandler,
            SharePointFileManager manager)
        {
            #region Select definitions

            // Properties on Files Collection
            // e.ListItem is internal
            // e.Name
            // e.ServerRelativeUrl
            // e.Length
            // e.InternetMediaType - File type
            // e.ListItemAllFields - Need this to get: ServerRedirectedEmbedUrl, Id, ParentList.Id, and UniqueId
            // e.DisplayName

            // Properties on Folders Collection
            // e.ListItem is internal
            // e.ParentFolder
            // e.Name
            // e.ServerRelativeUrl
            // e.ItemCount
            // e.ListItemAllFields - Need this to get: FileSystemObjectType (1 == folder), Id, UniqueId
            // e.Files
            // e.Exists            

            #endregion

            var prefix =
                "?$select=Files/Length,Files/Name,Files/ServerRelativeUrl,Files/ListItemAllFields/ServerRedirectedEmbedUrl,Files/ListItemAllFields/EncodedAbsUrl,Folders/Name,Folders/ItemCount,Folders/ServerRelativeUrl,Folders/ListItemAllFields/FileSystemObjectType,Files/ListItemAllFields/Id,Files/ListItemAllFields/ParentList/Id,Folders/ListItemAllFields/Id,Folders/ListItemAllFields/ParentList/Id,Files/ListItemAllFields/UniqueId,Folders/ListItemAllFields/UniqueId" +
                "&$expand=Folders,Files,Folders/ListItemAllFields,Folders/ListItemAllFields/ParentList,Files/ListItemAllFields,Files/ListItemAllFields/ParentList";

            return CreateRequestBuilderWithAcceptJson()
                .SetURL(NativeRequestUtility.Utility().URLStringByAddingPercentEncoding(folder) + prefix)
                .SetHttpMethod(SessionHTTPMethod.GET)
                .SetSuccessHandler(o => manager.LoadLibrarySuccess((CPJSONObject) o, handler))
                .SetErrorHandler(errorHandler)
                .Build();
        }

        private void LoadLibrarySuccess(CPJSONObject response, CloudFilesBlock successHandler)
        {
            if (successHandler != null)
            {
                var oDataRoot = ResolveODataRoot(response);

                var files = ProcessLibraryItems(oDataRoot);
                successHandler(files);
            }
        }

        private CPList ProcessLibraryItems(CPJSONObject response)
        {
            var files = new CPList();
            var folders = ResolveODataCollectionOf(response, "Folders");
            int cnt = folders.Count;
            for (int i = 0; i < cnt; i++)
            {
                var jo = CPJSONObject.CreateFromJSONObject(folders[i]);
                var listItemAllFields = jo.ResolveJSONForKey("ListItemAllFields");
                if (listItemAllFields != null)
                {
                    var fileSystemObjectType = listItemAllFields.ResolveStringForKey("FileSystemObjectType");
                    if (fileSystemObjectType != null && fileSystemObjectType.Equals("1")) // 1 is Folder
                    {
                        files.Add(new SharePointFolder(jo, AdditionalIdentifier));
                    }
                }
            }

            if (!_foldersOnly)
            {
                var filesJSON = ResolveODataCollectionOf(response, "Files");
                cnt = filesJSON.Count;
                for (int i = 0; i < cnt; i++)
                {
                    var jo = CPJSONObject.CreateFromJSONObject(filesJSON[i]);
                    var listItemAllFields = jo.ResolveJSONForKey("ListItemAllFields");
                    if (listItemAllFields != null)
                    {
                        jo.SetValueForKey("ServerRedirectedEmbedUrl",
                            listItemAllFields.ResolveStringForKey("ServerRedirectedEmbedUrl"));
                        jo.SetValueForKey("EncodedAbsUrl", listItemAllFields.ResolveStringForKey("EncodedAbsUrl"));
                        // make it a SharePointFile
                        files.Add(new SharePointFile(jo, AdditionalIdentifier));
                    }
                }
            }

            return files;
        }

        public Request LoadListFields(string listUrl, ItemsBlock handler, CloudErrorBlock errorHandler)
        {
            ObjectBlock successBlock = (o) =>
            {
                var list = new CPList();
                var results = ((CPJSONObject) o).ResolveJSONForKey("d").ResolveListForKey("results");
                for (int i = 0, cnt = results.Count; i < cnt; i++)
                {
                    var jo = CPJSONObject.CreateFromJSONObject(results[i]);
                    list.Add(new SharePointField(jo));
                }

                handler(list);
            };

            if (TokenState == null && CredentialsProvider == null)
            {
                Error("Cannot create a request since it is missing the TokenState.", errorHandler);
                return null;
            }

            return CreateRequestBuilder()
                .SetHttpMethod(SessionHTTPMethod.GET)
                .SetURL(EncodeSharePointListUrl(listUrl) + "/fields")
                .SetAccept("application/json; odata=verbose")
                .SetSuccessHandler(successBlock)
                .SetErrorHandler(errorHandler)
                .Build();
        }

        public Request LoadListViews(string listUrl, ItemsBlock handler, CloudErrorBlock errorHandler)
        {
            ObjectBlock successBlock = (o) =>
            {
                var list = new CPList();
                var results = ((CPJSONObject) o).ResolveJSONForKey("d").ResolveListForKey("results");
                for (int i = 0, cnt = results.Count; i < cnt; i++)
                {
                    var jo = CPJSONObject.CreateFromJSONObject(results[i]);
                    list.Add(new SharePointView(jo));
                }

                handler(list);
            };

            return CreateRequestBuilder()
                .SetHttpMethod(SessionHTTPMethod.GET)
                .SetURL(EncodeSharePointListUrl(listUrl) + "/views")
                .SetAccept("application/json; odata=verbose")
                .SetSuccessHandler(successBlock)
                .SetErrorHandler(errorHandler)
                .Build();
        }

        public static string EncodeSharePointListUrl(string url)
        {
            url = FixSingleQuoteInPath(url);
            return NativeStringUtility.EncodeURIPath(url);
        }

        private static string EncodeSharePointWebUrl(string webUrl)
        {
            return NativeStringUtility.EncodeURIPath(webUrl);
        }

        public static string EncodeSharePointFileOrFolderUrl(string url)
        {
            url = FixSingleQuoteInPath(url);
            // These should be sufficient to correct the UrlPath
            url = UnescapeSharpAndPercent(url);
            return NativeStringUtility.EncodeURIPath(url);
        }

        private static string FixSingleQuoteInPath(string uri)
        {
            int pos;
            if ((pos = uri.ToLower().IndexOf("/_api/", StringComparison.Ordinal)) >= 0)
            {
                int posFirst, posLast;
                if ((posFirst = uri.IndexOf("'", pos, StringComparison.Ordinal)) >= 0 &&
                    (posLast = uri.LastIndexOf("'", StringComparison.Ordinal)) > posFirst)
                {
                    var urlPath = uri.Substring(posFirst + 1, posLast - posFirst - 1);
                    return uri.Substring(0, posFirst + 1) + urlPath.Replace("'", "''") +
                           uri.Substring(posLast, uri.Length - posLast);
                }
            }

            return uri;
        }

        private static string UnescapeSharpAndPercent(string filePath)
        {
            // SharePoint will fail to create a file if it contains either # or % so unescape them
            return filePath.Replace("%23", "#").Replace("%25", "%");
        }

        private SharePointFileRequest CreateFileRequest(string filePath, string destinationPath,
            ProgressFileBlock progress, CloudFileBlock successHandler, CloudErrorBlock errorHandler, bool copyFile)
        {
            SharePointFileRequest request;

            RequestSuccessBlock sb = (rLists, lists) => successHandler(null);
            RequestErrorBlock eb = (rLists, error1) =>
            {
                if (errorHandler != null)
                {
                    errorHandler(error1);
                }
            };

            if (copyFile)
            {
                request = new SharePointCopyFileRequest(ContextId, TokenState, sb, eb) {OverWriteFile = false};
            }
            else
            {
                request = new SharePointMoveFileRequest(ContextId, TokenState, sb, eb);
            }

            request.FilePath = filePath;
            request.DestinationPath = destinationPath;

            ExecuteAndManage(request);
            return request;
        }

        public override Request CopyFile(string fileId, string filePath, string destinationPath,
            ProgressFileBlock progress,
            CloudFileBlock successHandler, CloudErrorBlock errorHandler)
        {
            return (SharePointCopyFileRequest) CreateFileRequest(filePath, destinationPath, progress, successHandler,
                errorHandler, true);
        }

        public override Request MoveFile(string fileId, string filePath, string destinationPath,
            ProgressFileBlock progress,
            CloudFileBlock success, CloudErrorBlock errorHandler)
        {
            return (SharePointMoveFileRequest) CreateFileRequest(filePath, destinationPath, progress, success,
                errorHandler, false);
        }

        public override Request DownloadFile(string file, string mimeType, ProgressFileBlock handler,
            FileDownloadedBlock downloadHandler,
            CloudErrorBlock errorHandler)
        {
            return DownloadFile(file, handler, downloadHandler, errorHandler);
        }

        HttpRequestBuilder CreateRequestBuilder()
        {
            return CreateRequestBuilder(false);
        }

        public HttpRequestBuilder CreateRequestBuilderWithAcceptJson()
        {
            return CreateRequestBuilder(true);
        }

        HttpRequestBuilder CreateRequestBuilder(bool acceptOdataJson)
        {
            var builder = TokenState != null
                ? HttpRequestBuilder.Create(SharePointRequestBase.CreateProvider(ContextId, TokenState), TokenState)
                : HttpRequestBuilder.Create();
            if (CredentialsProvider != null)
            {
                builder.SetCredentials(CredentialsProvider());
            }

            if (acceptOdataJson)
            {
                var accept = MustUseJSONVerbose() ? "application/json;odata=verbose" : "application/json";
                builder.SetAccept(accept);
            }

            return builder;
        }

        private Boolean MustUseJSONVerbose()
        {
	        return _onPremisesSiteUrl != null;
        }

        private CPJSONObject ResolveODataRoot(CPJSONObject obj)
        {
            if (!MustUseJSONVerbose())
            {
                return obj;
            }
            else
            {
                return obj.ResolveJSONForKey("d");
            }
        }

        private CPList ResolveODataRootCollectionOf(CPJSONObject obj)
        {
            if (MustUseJSONVerbose())
            {
                return obj.ResolveJSONForKey("d").ResolveListForKey("results");
            }
            else
            {
                return obj.ResolveListForKey("value");
            }
        }

        private CPList ResolveODataCollectionOf(CPJSONObject obj, String key)
        {
            if (!MustUseJSONVerbose())
            {
                return obj.ResolveListForKey(key);
            }
            else
            {
                return obj.ResolveJSONForKey(key).ResolveListForKey("results");
            }
        }

        public override Request DownloadFile(string file, ProgressFileBlock progress, FileDownloadedBlock success,
            CloudErrorBlock errorHandler)
        {
            var urlPath = SharePointFileBase.ExtractPath(file);
            var parts = EncodeSharePointFileOrFolderUrl(urlPath) + "/$value";

            return CreateRequestBuilder()
                .SetHttpMethod(SessionHTTPMethod.GET)
                .SetURL(parts)
                .SetProgressHandler(progress)
                .SetFileDownloadedHandler(success)
                .SetErrorHandler(errorHandler)
                .Build();
        }

        private void RequestDownloadFile(string file, ProgressFileBlock progress, FileDownloadedBlock success,
            CloudErrorBlock errorHandler)
        {
            var urlPath = SharePointFileBase.ExtractPath(file);
            var parts = EncodeSharePointFileOrFolderUrl(urlPath) + "/$value";

            var request = CreateRequestBuilder()
                .SetHttpMethod(SessionHTTPMethod.GET)
                .SetURL(parts)
                .SetProgressHandler(progress)
                .SetFileDownloadedHandler(success)
                .SetErrorHandler(errorHandler)
                .Build();

            ExecuteAndManage(request);
        }

        public override Request DownloadFileData(string file, ProgressFileBlock progressHandler,
            RequestSuccessBlock successHandler, FileDownloadedBlock downloadHandler, CloudErrorBlock errorHandler)
        {
            return RequestDownloadFileData(file, progressHandler, successHandler, downloadHandler,
                e => { DownloadFileDataWithUpdatedPath(file, progressHandler, successHandler, downloadHandler, errorHandler); });
        }

        private void DownloadFileDataWithUpdatedPath(string file, ProgressFileBlock progressHandler,
            RequestSuccessBlock successHandler, FileDownloadedBlock downloadHandler, CloudErrorBlock errorHandler)
        {
            var request = GetFileMetaData(file,
                f =>
                {
                    var inner = RequestDownloadFileData(f.PathIdentifier, progressHandler, successHandler,
                        downloadHandler, errorHandler);
                    ExecuteAndManage(inner);
                }, errorHandler);
            ExecuteAndManage(request);
        }

        private Request RequestDownloadFileData(string file, ProgressFileBlock progressHandler,
            RequestSuccessBlock successHandler, FileDownloadedBlock downloadHandler, CloudErrorBlock errorHandler)
        {
            return new SharePointDownloadFileRequest(ContextId, TokenState, successHandler,
                (r, error) =>
                {
                    if (errorHandler != null)
                    {
                        errorHandler(error);
                    }
                },
                (r, bytes, total) =>
                {
                    if (progressHandler != null)
                    {
                        progressHandler(bytes, total);
                    }
                },
                (r, f) =>
                {
                    if (downloadHandler != null)
                    {
                        downloadHandler(f);
                    }
                })
            {
                GetFileData = true,
                Path = file
            };
        }

        public override CloudProviderType GetProviderType()
        {
            return CloudProviderType.SharePoint;
        }

        public override Request GetMetadata(string path, CloudFileBlock handler, CloudErrorBlock errorHandler)
        {
            var parts = EncodeSharePointFileOrFolderUrl(GetUrlFromPathIdentifier(path)) +
                        "?$select=*&$expand=ListItemAllFields/ParentList";

            return CreateRequestBuilderWithAcceptJson()
                .SetURL(parts)
                .SetHttpMethod(SessionHTTPMethod.GET)
                .SetSuccessHandler(o =>
                {
                    var oDataRoot = ResolveODataRoot((CPJSONObject) o);

                    handler(new SharePointFile(oDataRoot, AdditionalIdentifier));
                })
                .SetErrorHandler(errorHandler)
                .Build();
        }

        public override Request GetFileMetaData(string path, CloudFileBlock handler, CloudErrorBlock errorHandler)
        {
            if (!IsFileTypeBasedOnPath(path))
            {
                return base.GetFileMetaData(path, handler, errorHandler);
            }

            var parts = EncodeSharePointFileOrFolderUrl(SharePointFileBase.GetItemByIdUrl(path)) +
                        "/File?$select=*&$expand=ListItemAllFields/ParentList";

            return CreateRequestBuilderWithAcceptJson()
                .SetURL(parts)
                .SetHttpMethod(SessionHTTPMethod.GET)
                .SetSuccessHandler(o =>
                {
                    var oDataRoot = ResolveODataRoot((CPJSONObject) o);

                    handler(new SharePointFile(oDataRoot, AdditionalIdentifier));
                })
                .SetErrorHandler(errorHandler)
                .Build();
        }

        public override Request SearchFiles(string searchText, CloudFilesBlock handler, CloudErrorBlock errorHandler)
        {
            return null; // This functionality has been deprecated for SharePoint
        }

        public static SearchCapabilities[] GetSearchCapabilities()
        {
            return new[]
            {
                SearchCapabilities.SearchByText,
                SearchCapabilities.SearchByAuthor,
                SearchCapabilities.SearchByFileExtensions,
                SearchCapabilities.SearchByModifiedDateTime
            };
        }

        public static bool HasDropCapability()
        {
            return false;
        }

        public override Request SearchFilesWithQuery(SearchQuery searchQuery, CloudFilesBlock handler,
            CloudErrorBlock errorHandler)
        {
            return new SharePointSearchFilesRequest(ContextId, TokenState,
                (r, o) => { handler?.Invoke((CPList) o); },
                (r, error) =>
                {
                    if (errorHandler != null)
                    {
                        errorHandler(error);
                    }
                })
            {
                SearchQuery = searchQuery
            };
        }

        public override Request CreateFolder(string newFolderName, string remoteParentFolderId,
            CloudFileBlock successHandler,
            CloudErrorBlock errorHandler)
        {
            string folderPath;
            const string libraryPrefix = "LibFolder:";
            if (SharePointLibrary.IsLibraryPath(remoteParentFolderId))
            {
                folderPath = remoteParentFolderId.Substring(libraryPrefix.Length,
                    remoteParentFolderId.Length - libraryPrefix.Length);
            }
            else if (SharePointFolder.IsFolderPath(remoteParentFolderId))
            {
                folderPath = SharePointFileBase.ExtractPath(remoteParentFolderId);
            }
            else
            {
                return null;
            }

            var parts = folderPath + "/folders/add(url='" +
                        NativeRequestUtility.Utility().URLStringByAddingPercentEncoding(newFolderName).Replace("'", "''") + "')";
            return CreateRequestBuilderWithAcceptJson()
                .SetURL(parts)
                .SetHttpMethod(SessionHTTPMethod.POST)
                .SetSuccessHandler(o =>
                {
                    successHandler(new SharePointFolder(ResolveODataRoot((CPJSONObject) o), AdditionalIdentifier));
                })
                .SetErrorHandler(errorHandler)
                .Build();
        }

        public override Request DeleteFile(string path, RequestSuccessBlock successHandler,
            CloudErrorBlock errorHandler)
        {
            var request = new SharePointDeleteRequest(ContextId, TokenState, successHandler,
                (r, e) =>
                {
                    if (errorHandler != null)
                    {
                        errorHandler(e);
                    }
                }) {PathIdentifier = SharePointFileBase.ExtractPath(path)};
            return request;
        }

        public override Request DeleteFilePermanent(string fileId, RequestSuccessBlock successHandler,
            CloudErrorBlock errorHandler)
        {
            // not supported
            return null;
        }

        #region Account User Info

        public override Request GetAccountInfo(CloudAccountUserInfoBlock successHandler, CloudErrorBlock errorHandler)
        {
            // This implementation is not feasible for SharePoint.
            return null;
        }

        #endregion

        #region Move Support

        public override bool CanAddFileInFolder(string fileId)
        {
            if ((fileId != null) && (SharePointFolder.IsFolderPath(fileId) || SharePointLibrary.IsLibraryPath(fileId)))
            {
                return true;
            }

            return false;
        }

        public override bool CanDeleteFile(string fileId)
        {
            return true;
        }

        public override Request GetParentForFile(string fileId, CloudFileBlock successHandler,
            CloudErrorBlock errorHandler)
        {
            return GetMetadata(fileId, file => { ResolveParentFile(file, successHandler, errorHandler); },
                errorHandler);
        }

        private void ResolveParentFile(CloudFile file, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
        {
            var parentPath = SharePointFileBase.ResolveParentPathFromPathIdentifier(file.PathIdentifier);

            if (CPStringUtility.IsNullOrEmpty(parentPath))
            {
                successHandler(null);
                return;
            }

            var request = GetMetadata(parentPath, successHandler, errorHandler);
            ExecuteAndManage(request);
        }

        #endregion

        public override Request GetFileByName(string fileName, string remoteFolderId, CloudFilesBlock handler,
            CloudErrorBlock errorHandler)
        {
            var request = GetFilesInFolder(remoteFolderId,
                o =>
                {
                    if (handler != null)
                    {
                        var matches = new CPList();
                        for (int i = 0, cnt = o.Count; i < cnt; i++)
                        {
                            if (o[i] is SharePointFile spFile)
                            {
                                if (CPStringUtility.AreStringsEqual(spFile.Name.ToLower(), fileName.ToLower()))
                                {
                                    matches.Add(spFile);
                                }
                            }
                            else if (o[i] is SharePointFolder spFolder)
                            {
                                if (CPStringUtility.AreStringsEqual(spFolder.Name.ToLower(), fileName.ToLower()))
                                {
                                    matches.Add(spFolder);
                                }
                            }
                        }

                        handler(matches);
                    }
                }, e => { errorHandler(e); });

            return new RequestWrapper {Request = request};
        }

        public override Request GetDownloadLink(string fileId, RequestSuccessBlock successHandler,
            RequestErrorBlock errorHandler)
        {
            return new SharePointDownloadLinkRequest(ContextId, TokenState, successHandler, errorHandler)
                {Path = fileId};
        }

        public override Request GetFilePermissions(string fileId, CloudFilePermissionsBlock requestSuccessBlock,
            RequestErrorBlock requestErrorBlock)
        {
            return RequestFilePermissions(fileId, requestSuccessBlock,
                (r, e) => { GetFilePermissionsWithUpdatedPath(fileId, requestSuccessBlock, requestErrorBlock); });
        }

        private void GetFilePermissionsWithUpdatedPath(string fileId, CloudFilePermissionsBlock requestSuccessBlock,
            RequestErrorBlock requestErrorBlock)
        {
            var request = GetFileMetaData(fileId, file =>
            {
                var inner = RequestFilePermissions(file.PathIdentifier, requestSuccessBlock, requestErrorBlock);
                ExecuteAndManage(inner);
            }, error =>
            {
                if (requestErrorBlock != null)
                {
                    requestErrorBlock(null, error);
                }
            });
            ExecuteAndManage(request);
        }

        private Request RequestFilePermissions(string fileId, CloudFilePermissionsBlock requestSuccessBlock,
            RequestErrorBlock requestErrorBlock)
        {
            var request = new SharePointGetFilePermissions(ContextId, TokenState,
                (r, o) => { requestSuccessBlock((SPPermissions) o); }, requestErrorBlock);
            if (SharePointFolder.IsFolderPath(fileId))
            {
                request.BaseURL = SharePointFileBase.ExtractPath(fileId);
            }
            else if (SharePointFile.IsFilePath(fileId))
            {
                request.BaseURL = SharePointFileBase.ExtractPath(fileId);
            }

            return request;
        }

        /**
         * This function requires making a request to `_api/web/lists/getByTitle('Documents')/GetItemById(' + itemId + ')/GetSharingInformation`
         * but this endpoint is only findable through the sharing UI or other public APIs (https://developer.microsoft.com/en-us/office/blogs/new-public-rest-api-for-programmatically-setting-external-sharing-on-sharepoint-online/).
         * After replication the http calls we are able to correctly make those calls but the endpoint responds with an `Unexpected route` error.
         * Without the endpoint we cannot fetch roles and permissions so we can only get sharing links.
         */
        public override Request GetFileMembersPermissions(string fileId, CloudFilePermissionsBlock successHandler,
            RequestErrorBlock errorHandler)
        {
            var email = TokenState.UserInfo.GetEmail();
            var name = TokenState.UserInfo.GetDisplayName();
            var userId = TokenState.UserInfo.GetUserId();

            return new SharePointGetSharingInformation(ContextId, fileId, TokenState,
                (r, o) => { successHandler(new SPSharingInfoPermissions((CPJSONObject) o, email, name, userId)); },
                errorHandler);
        }

        public override Request DeleteFileMemberPermissions(string fileId, CloudFileMemberPermissions memberPermission,
            RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
        {
            return RequestDeleteFileMemberPermissions(fileId, memberPermission, successHandler,
                (r, e) => DeleteFileMemberPermissionsWithUpdatedPath(e, fileId, memberPermission, successHandler, errorHandler)
            );
        }

        private void DeleteFileMemberPermissionsWithUpdatedPath(CloudError error, string fileId, CloudFileMemberPermissions memberPermission,
            RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
        {
            var request = GetFileMetaData(fileId, file =>
            {
                var inner = RequestDeleteFileMemberPermissions(file.PathIdentifier, memberPermission, successHandler, errorHandler);
                if(inner != null)
                {
                    ExecuteAndManage(inner);
                }
                else 
                {
                    if (errorHandler != null)
                    {
                        errorHandler(null, error);
                    }
                }
            }, e =>
            {
                if (errorHandler != null)
                {
                    errorHandler(null, e);
                }
            });
            ExecuteAndManage(request);
        }

        private Request RequestDeleteFileMemberPermissions(string fileId, CloudFileMemberPermissions memberPermission,
            RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
        {
            if (memberPermission != null)
            {
                var permission = (SPCloudFileMemberPermissions) memberPermission;
                if (permission.IsExternal)
                {
                    return new SharePointRemoveShareLinkObject(ContextId, fileId, TokenState, successHandler,
                        errorHandler)
                    {
                        LinkKind = permission.LinkKind,
                        Role = permission.Role,
                        ShareId = permission.ShareId,
                        Id = permission.Id,
                        LoginName = permission.LoginName,
                        Name = permission.Name,
                        IsExternal = permission.IsExternal,
                        PrincipalType = permission.PrincipalType,
                        Email = permission.Email
                    };
                }
                else
                {
                    return new SharePointRemoveShareObject(ContextId, fileId, TokenState, successHandler, errorHandler)
                    {
                        LoginName = permission.LoginName,
                        Role = permission.Role
                    };
                }
            }

            return null;
        }

        public override Request DeleteFilePermissions(string fileId, RequestSuccessBlock successHandler,
            RequestErrorBlock errorHandler)
        {
            return null;
        }

        public override Request GrantPermissionsForFile(string fileId, TokenState granteeTokenState,
            RequestSuccessBlock requestSuccessBlock,
            RequestErrorBlock requestErrorBlock)
        {
            if (granteeTokenState.UserInfo == null ||
                ((SharePointAccountUserInfo) granteeTokenState.UserInfo).SharePointUser.LoginName == null)
            {
                requestErrorBlock(null,
                    new CloudError {ErrorMessage = "Missing customer information from SharePoint. Try adding your SharePoint provider"});
                return null;
            }

            return new SharePointShareObject(ContextId, fileId,
                ((SharePointAccountUserInfo) granteeTokenState.UserInfo).SharePointUser, TokenState,
                (r1, o1) => requestSuccessBlock(r1,
                    new SPSharingInfoPermissions((CPJSONObject) o1, granteeTokenState.UserInfo.GetEmail(),
                        granteeTokenState.UserInfo.GetDisplayName(), TokenState.UserInfo.GetUserId())),
                requestErrorBlock);
        }

        protected override string GetEndpoint()
        {
            return TokenState.Token.GetEndPoint();
        }

        private string GetUrlFromPathIdentifier(string pathIdentifier)
        {
            if (SharePointLibrary.IsLibraryPath(pathIdentifier))
            {
                return SharePointLibrary.ExtractPath(pathIdentifier);
            }

            if (SharePointList.IsListFolder(pathIdentifier))
            {
                return SharePointList.ExtractPath(pathIdentifier);
            }

            if (pathIdentifier.StartsWith("http:") || pathIdentifier.StartsWith("https:"))
            {
                return pathIdentifier + "/_api/web";
            }

            return SharePointFileBase.ExtractPath(pathIdentifier);
        }

        private string GetBaseUrlFromPathIdentifier(string pathIdentifier)
        {
            if (SharePointLibrary.IsLibraryPath(pathIdentifier))
            {
                return SharePointLibrary.ExtractBasePath(pathIdentifier);
            }

            return GetUrlFromPathIdentifier(pathIdentifier);
        }

        private bool IsFileTypeBasedOnPath(string pathIdentifier)
        {
            if (!SharePointLibrary.IsLibraryPath(pathIdentifier) && !SharePointList.IsListFolder(pathIdentifier) &&
                !SharePointFolder.IsFolderPath(pathIdentifier) && !pathIdentifier.StartsWith("http:") &&
                !pathIdentifier.StartsWith("https:"))
            {
                return true;
            }

            return false;
        }

        public override Request GetSharedLink(string fileId, StringBlock successHandler, CloudErrorBlock errorHandler)
        {
            return GetMetadata(fileId, file =>
            {
                GetSharedLink(file, false,
                    updatedFile =>
                    {
                        successHandler?.Invoke(!CPStringUtility.IsNullOrEmpty(updatedFile.SharedEditLink)
                            ? updatedFile.SharedEditLink
                            : updatedFile.SharedViewLink);
                    }, errorHandler);
            }, errorHandler);
        }

        public override Request GetParentSharedLink(string fileId, StringBlock successHandler,
            CloudErrorBlock errorHandler)
        {
            return GetParentForFile(fileId, file => { GetSharedLinkForParentFile(file, successHandler, errorHandler); },
                errorHandler);
        }

        private void GetSharedLinkForParentFile(CloudFile file, StringBlock successHandler, CloudErrorBlock errorHandler)
        {
            if (file == null)
            {
                successHandler?.Invoke(null);
            }
            else
            {
                var copyFile =
                    new SharePointFile(CPJSONObject.CreateFromJSONObject(file.JSONObject), file.ProviderId);
                GetSharedLink(file, false,
                    updatedFile => { GetSharedLinkForParentFile(copyFile, updatedFile, successHandler, errorHandler); },
                    e => { GetSharedLinkForParentFile(copyFile, null, successHandler, errorHandler); });
            }
        }

        private void GetSharedLinkForParentFile(CloudFile file, CloudFile updatedFile, StringBlock successHandler,
            CloudErrorBlock errorHandler)
        {
            if ((updatedFile != null) && !CPStringUtility.IsNullOrEmpty(updatedFile.SharedEditLink))
            {
                successHandler?.Invoke(updatedFile.SharedEditLink);
            }
            else if ((updatedFile != null) && !CPStringUtility.IsNullOrEmpty(updatedFile.SharedViewLink))
            {
                successHandler?.Invoke(updatedFile.SharedViewLink);
            }
            else if (CPStringUtility.IsNullOrEmpty(SharePointFileBase.ResolveParentPathFromPathIdentifier(file.PathIdentifier)))
            {
                successHandler?.Invoke((string) null);
            }
            else
            {
                var request = GetParentSharedLink(file.PathIdentifier, successHandler, errorHandler);
                if (request != null)
                {
                    ExecuteAndManage(request);
                }
            }
        }

        public override Request CreateSharedLink(string fileId, CloudFileBlock successHandler,
            CloudErrorBlock errorHandler)
        {
            return GetFileMetaData(fileId, file => { GetSharedLink(file, true, successHandler, errorHandler); },
                errorHandler);
        }


        private Request GetSharedLinkRequest(CloudFile cloudFile, bool createSharedLink,
            CloudFileBlock successHandler, CloudErrorBlock errorHandler)
        {
            var baseUrl = SharePointFileBase.ResolveBaseUrlByFile(cloudFile);

            var action =
                "/GetSharingInformation?@a1=" + SharePointFileBase.ExtractListId(cloudFile.PathIdentifier) + "&@a2=" +
                SharePointFileBase.ExtractListItemId(cloudFile.PathIdentifier) +
                "&$Expand=permissionsInformation,pickerSettings";
            var url = baseUrl + action;

            return CreateRequestBuilderWithAcceptJson()
                .SetURL(url)
                .SetHttpMethod(SessionHTTPMethod.POST)
                .SetSuccessHandler(o => { SuccessfulSharedLink((CPJSONObject) o, cloudFile, createSharedLink, successHandler, errorHandler); })
                .SetErrorHandler(e => { errorHandler(e); })
                .Build();
        }

        private void GetSharedLink(CloudFile cloudFile, bool createSharedLink, CloudFileBlock successHandler,
            CloudErrorBlock errorHandler)
        {
            var request = GetSharedLinkRequest(cloudFile, createSharedLink, successHandler, errorHandler);
            ExecuteAndManage(request);
        }

        private void SuccessfulSharedLink(CPJSONObject response, CloudFile cloudFile, bool createSharedLink,
            CloudFileBlock successHandler, CloudErrorBlock errorHandler)
        {
            if (successHandler != null)
            {
                var foundSharedLink = false;
                var linksKeyPath = new CPList();
                linksKeyPath.Add("permissionsInformation");
                linksKeyPath.Add("links");
                var links = response.ResolveListForKeyPath(linksKeyPath);
                if (links != null)
                {
                    for (int i = 0; i < links.Count; i++)
                    {
                        var link = CPJSONObject.CreateFromJSONObject(links[i]);
                        var linkDetails = link.ResolveJSONForKey("linkDetails");
                        if (linkDetails != null)
                        {
                            var url = linkDetails.ResolveStringForKey("Url");
                            var linkKind = linkDetails.ResolveStringForKey("LinkKind");
                            if (!CPStringUtility.IsNullOrEmpty(url) && !CPStringUtility.IsNullOrEmpty(linkKind))
                            {
                                if (linkKind.Equals("2") || linkKind.Equals("4")) // read link
                                {
                                    cloudFile.SharedViewLink = url;
                                    foundSharedLink = true;
                                }
                                else if (linkKind.Equals("3") || linkKind.Equals("5"))
                                {
                                    cloudFile.SharedEditLink = url;
                                    foundSharedLink = true;
                                }
                            }
                        }
                    }
                }

                if (foundSharedLink || !createSharedLink)
                {
                    successHandler(cloudFile);
                    return;
                }

                var sharingAbilities = response.ResolveJSONForKey("sharingAbilities");
                if (sharingAbilities != null)
                {
                    if (CanCreateLink(sharingAbilities, "anonymousLinkAbilities", "canGetEditLink"))
                    {
                        CreateSharedLink("5", "2", cloudFile, successHandler, errorHandler);
                    }
                    else if (CanCreateLink(sharingAbilities, "anonymousLinkAbilities", "canGetReadLink"))
                    {
                        CreateSharedLink("4", "1", cloudFile, successHandler, errorHandler);
                    }
                    else if (CanCreateLink(sharingAbilities, "organizationLinkAbilities", "canGetEditLink"))
                    {
                        CreateSharedLink("3", "2", cloudFile, successHandler, errorHandler);
                    }
                    else if (CanCreateLink(sharingAbilities, "organizationLinkAbilities", "canGetReadLink"))
                    {
                        CreateSharedLink("2", "1", cloudFile, successHandler, errorHandler);
                    }
                    else
                    {
                        successHandler(cloudFile);
                    }
                }
            }
        }

        private bool CanCreateLink(CPJSONObject sharingAbilities, string sharingAbilitykey, string linkTypeKey)
        {
            var abilities = sharingAbilities.ResolveJSONForKey(sharingAbilitykey);
            if (abilities != null)
            {
                var editLink = abilities.ResolveJSONForKey(linkTypeKey);
                if ((editLink != null) && editLink.ResolveBoolForKey("enabled"))
                {
                    return true;
                }
            }

            return false;
        }

        private void CreateSharedLink(string linkKind, string role, CloudFile cloudFile, CloudFileBlock successHandler,
            CloudErrorBlock errorHandler)
        {
            var request = new SharePointCreateSharedLinkRequest(ContextId, TokenState,
                (r, o) =>
                {
                    if (o != null)
                    {
                        if (role == "2")
                        {
                            cloudFile.SharedEditLink = (string) o;
                        }
                        else
                        {
                            cloudFile.SharedViewLink = (string) o;
                        }
                    }

                    successHandler(cloudFile);
                },
                (r, e) =>
                {
                    if (errorHandler != null)
                    {
                        errorHandler(e);
                    }
                })
            {
                LinkKind = linkKind,
                BaseUrl = SharePointFileBase.ResolveBaseUrlByFile(cloudFile),
                Role = role
            };
            ExecuteAndManage(request);
        }

        public override Request ValidateUrl(string siteUrl, string fullPath,
            DoubleStringBlock successHandler, CloudErrorBlock errorHandler)
        {
            var url = siteUrl + "/_api/sp.web.getweburlfrompageurl(@v)?@v='" +
                      fullPath + "'";

            return CreateRequestBuilderWithAcceptJson()
                .SetURL(url)
                .SetHttpMethod(SessionHTTPMethod.GET)
                .SetSuccessHandler(o => { GetSiteTitle(ResolveODataRoot((CPJSONObject) o).ResolveStringForKey(MustUseJSONVerbose() ? "GetWebUrlFromPageUrl" : "value"), successHandler, errorHandler); })
                .SetErrorHandler(errorHandler)
                .Build();
        }

        public void GetSiteTitle(string finalUrl, DoubleStringBlock successHandler, CloudErrorBlock errorHandler)
        {
            string titleUrl = finalUrl;
            if (!titleUrl.EndsWith("/"))
            {
                titleUrl += "/_api/web/title";
            }
            else
            {
                titleUrl += "_api/web/title";
            }

            var request = CreateRequestBuilderWithAcceptJson()
                .SetURL(titleUrl)
                .SetHttpMethod(SessionHTTPMethod.POST)
                .SetSuccessHandler(o =>
                {
                    if (successHandler != null)
                    {
                        successHandler(finalUrl, ResolveODataRoot((CPJSONObject) o).ResolveStringForKey(MustUseJSONVerbose() ? "Title" : "value"));
                    }
                })
                .SetErrorHandler(errorHandler)
                .Build();
            ExecuteAndManage(request);
        }

        public override Request GetFilePathName(string path, StringBlock handler, CloudErrorBlock errorHandler)
        {
            var fileManager = new SharePointFileManager(ContextId, TokenState);
            var parts = EncodeSharePointFileOrFolderUrl(GetBaseUrlFromPathIdentifier(path)) + "?$select=*";

            return CreateRequestBuilderWithAcceptJson()
                .SetURL(parts)
                .SetHttpMethod(SessionHTTPMethod.GET)
                .SetSuccessHandler(o => { handler(fileManager.GetFilePathNameSuccess((CPJSONObject) o)); })
                .SetErrorHandler(errorHandler)
                .Build();
        }

        private String GetFilePathNameSuccess(CPJSONObject json)
        {
            return CreateCloudFile(ResolveODataRoot(json), AdditionalIdentifier).Name;
        }

        public static CloudFile CreateCloudFile(CPJSONObject jsonData, string providerId)
        {
            // Need to determine which type to create here
            var odataType = jsonData.ResolveStringForKey("odata.type");
            const string sharePointFile = "SP.List";
            if (sharePointFile == odataType)
            {
                return new SharePointList(jsonData, providerId);
            }

            const string sharePointFolder = "SP.Web";
            if (sharePointFolder == odataType)
            {
                return new SharePointSite(jsonData, providerId);
            }

            return new SharePointFile(jsonData, providerId);
        }

        public override bool HasItemNotFoundError(CloudError error)
        {
            var text = (error != null && !CPStringUtility.IsNullOrEmpty(error.ErrorMessage)) ? error.ErrorMessage.ToLower() : "";
            if ((error != null && error.ErrorCode == 404) || text.Contains("-2130575338"))
            {
                return true;
            }

            return false;
        }

        public override Request DownloadFileFromLink(string fileId, string downloadLink, RequestSuccessBlock successHandler,
            RequestErrorBlock errorHandler)
        {
            return new SharePointDownloadFileFromLinkRequest(ContextId, downloadLink, TokenState, successHandler,
                errorHandler);
        }

        public override bool HasValidFileName(string fileName)
        {
            if (CPStringUtility.IsNullOrEmpty(fileName))
            {
                return false;
            }

            return NativeStringUtility.RegexMatch("^[^\"*:<>?/\\\\|]+$", fileName);
        }

        public override Request OverwriteFile(string uploadFileId, string localFilePath, string remoteFileId,
            ProgressFileBlock progress, CloudFileBlock success,
            CloudErrorBlock errorHandler)
        {
            var fileUrl = NativeRequestUtility.Utility().URLStringByAddingPercentEncoding(
                SharePointFileBase.ExtractPath(remoteFileId));

            return new SharePointUpdateFileRequest(ContextId, TokenState,
                (r, f) =>
                {
                    if (success == null)
                    {
                        return;
                    }

                    CreateRequestBuilder()
                        .SetHttpMethod(SessionHTTPMethod.GET)
                        .SetURL(fileUrl)
                        .SetAccept("application/json")
                        .SetSuccessHandler(o => { success(new SharePointFile((CPJSONObject) o, Identifier)); })
                        .SetErrorHandler(errorHandler)
                        .BuildAndExecute();
                },
                (r, e) =>
                {
                    if (errorHandler != null)
                    {
                        errorHandler(e);
                    }
                },
                (r, b, t) =>
                {
                    if (progress != null)
                    {
                        progress(b, t);
                    }
                })
            {
                FilePath = localFilePath,
                Url = fileUrl
            };
        }

        public override Request UploadFile(string uploadFileId, string fileName, string localFilePath,
            string remoteFolderId,
            ProgressFileBlock progress, CloudFileBlock success,
            CloudErrorBlock errorHandler)
        {
            var request = new SharePointCreateFileRequest(ContextId, TokenState,
                    (r, o) =>
                    {
                        if (success != null)
                        {
                            success((CloudFile) o);
                        }
                    },
                    (r, e) =>
                    {
                        if (errorHandler != null)
                        {
                            errorHandler(e);
                        }
                    },
                    (r, a, b) =>
                    {
                        if (progress != null)
                        {
                            progress(a, b);
                        }
                    }
                )
                {
                    FilePath = localFilePath,
                    Url = NativeRequestUtility.Utility().URLStringByAddingPercentEncoding(fileName),
                    Parent = NativeRequestUtility.Utility()
                        .URLStringByAddingPercentEncoding(GetUrlFromPathIdentifier(remoteFolderId))
                }
                ;
            return new RequestWrapper
            {
                Request = request
            };
        }
    }
}
