using System;

namespace Infragistics;

public class GoogleFileManager : CloudFileManager
{
    /// <summary>
    /// Initialize the Google file manager with the context ID and authentication token
    /// </summary>
    /// <param name="contextId">Context ID for the owner of this Google file manager</param>
    /// <param name="token">Existing authentication token state</param>
    public GoogleFileManager(string contextId, TokenState token) : base(contextId, token) {}

    /// <summary>
    /// Return the scope needed to perform read files actions on Google Drive
    /// </summary>
    public override CPReadOnlyList GetReadFilesScope()
    {
        // https://developers.google.com/drive/api/v2/reference/permissions/get
        string scope = "https://www.googleapis.com/auth/drive.readonly";
        // Splits on spaces so a scope string can hold several scopes; this one yields a single
        // entry.
        return ArrayUtility.ToList(NativeStringUtility.Split(scope, " "));
    }

    /// <summary>
    /// Return the scope needed to perform edit files actions
    /// file.readonly: https://developers.google.com/drive/api/v2/reference/permissions/get
    /// file: https://developers.google.com/drive/api/v2/reference/files/delete
    /// </summary>
    public override CPReadOnlyList GetEditFilesScope()
    {
        string scope = "https://www.googleapis.com/auth/drive.file"; // https://developers.google.com/drive/web/scopes
        return ArrayUtility.ToList(NativeStringUtility.Split(scope, " "));
    }

    /// <summary>
    /// Return the scope needed to perform share link options for files and folders
    /// drive: https://developers.google.com/drive/api/v2/reference/permissions/get
    /// </summary>
    public override CPReadOnlyList GetShareLinkScope()
    {
        string scope = "https://www.googleapis.com/auth/drive";
        return ArrayUtility.ToList(NativeStringUtility.Split(scope, " "));
    }

    /// <summary>
    /// Checks if a specific sort are supported
    /// </summary>
    /// <param name="sortBy">The type of sort</param>
    public override bool SupportsSortBy(CloudFileSortBy sortBy)
    {
        // Only name and date sorting are supported; any other order reports false.
        if(sortBy == CloudFileSortBy.NameAsc ||
            sortBy == CloudFileSortBy.NameDesc ||
            sortBy == CloudFileSortBy.DateAsc ||
            sortBy == CloudFileSortBy.DateDesc)
            {
                return true;
            }
        
        return false;
    }

    /// <summary>
    /// Get a list of files from a folder
    /// </summary>
    /// <param name="file">The folder file to check</param>
    /// <param name="handler">A block to call when files are fetched</param>
    /// <param name="errorHandler">A block to call if there is an error</param>
    public override Request GetFilesFromCloudFolder(CloudFile file, CloudFilesBlock handler, CloudErrorBlock errorHandler)
    {
        string remoteFolderId = null;
        if(file != null)
        {
            // A null folder leaves the id null, which GetFilesInFolder treats as the top level.
            remoteFolderId = GoogleFile.ExtractId(file.PathIdentifier);
        }

        return GetFilesInFolder(remoteFolderId, handler, errorHandler);
    }

    /// <summary>
    /// Fetch files in a folder
    /// </summary>
    /// <param name="folder">The folder path to fetch files from</param>
    /// <param name="handler">A block to call when files are fetched</param>
    /// <param name="errorHandler">A block to call if there is an error</param>
    public override Request GetFilesInFolder(string folder, CloudFilesBlock handler, CloudErrorBlock errorHandler)
    {
        return GetFilesInFolder(false, folder, handler, errorHandler);
    }
    
    /// <summary>
    /// Fetch files in a folder
    /// </summary>
    /// <param name="foldersOnly">Only find files that are folders</param>
    /// <param name="folder">The folder path to fetch files from</param>
    /// <param name="handler">A block to call when files are fetched</param>
    /// <param name="errorHandler">A block to call if there is an error</param>
    public override Request GetFilesInFolder(bool foldersOnly, string folder, CloudFilesBlock handler, CloudErrorBlock errorHandler)
    {
        return GetFilesInFolder(foldersOnly, folder, false, null, CloudFileSortBy.Default, handler, errorHandler);
    }

    /// <summary>
    /// Fetch files in a folder
    /// </summary>
    /// <param name="foldersOnly">Only find files that are folders</param>
    /// <param name="folder">The folder path to fetch files from</param>
    /// <param name="isPagingEnabled">Flag to determine if paging should be enabled</param>
    /// <param name="nextToken">The token to fetch the next page</param>
    /// <param name="sortBy">Sort by</param>
    /// <param name="handler">A block to call when files are fetched</param>
    /// <param name="errorHandler">A block to call if there is an error</param>
    public override Request GetFilesInFolder(bool foldersOnly, string folder, bool isPagingEnabled, string nextToken, CloudFileSortBy sortBy, CloudFilesBlock handler, CloudErrorBlock errorHandler)
    {
        // A null, empty or "/" folder means the top level, which lists the special folders instead
        // of drive contents. The shared drives request is made only to learn whether any shared
        // drives exist.
        if(folder == null || folder.Length == 0 || folder.Equals("/"))
        {
            return GetSharedDrives((o) =>
            {
                // The shared drives folder entry is shown only when the account has at least one
                // shared drive.
                handler(FilterSpecialFolders(o.Count > 0));
            }, (error) =>
            {
                errorHandler(error);
            });
        }
        else if(folder.Equals("fp_sharedDrives"))
        {
            return GetSharedDrives(handler, errorHandler);
        }
        return GetFiles(foldersOnly, folder, isPagingEnabled, nextToken, sortBy, handler, errorHandler);
    }

    /// <summary>
    /// Returns the special folder list, dropping the shared drives entry when it should be hidden.
    /// The shared list is returned as is when nothing is filtered, so callers must not modify it.
    /// </summary>
    private static CPList FilterSpecialFolders(bool includeSharedDrives)
    {
        CPList specialFolders = GoogleFile.SpecialFolders;
        if(!includeSharedDrives)
        {
            CPList filteredSpecialFolders = new CPList();
            for (int i = 0, count = specialFolders.Count; i < count; i++)
            {
                GoogleFile file = (GoogleFile)specialFolders[i];
                // Identifies the shared drives entry by its MIME type rather than by its position
                // or id.
                if(file.MimeType == "application/vnd.infragistics-file-providers.sharedDrives")
                {
                    continue;
                }
                filteredSpecialFolders.Add(file);
            }
            specialFolders = filteredSpecialFolders;
        }
        return specialFolders;
    }

    private Request GetFiles(bool getFoldersOnly, string folder, bool isPagingEnabled, string nextToken, CloudFileSortBy sortBy, CloudFilesBlock handler, CloudErrorBlock errorHandler)
    {
        string remoteFolderId = GoogleFile.ExtractId(folder);
        GoogleGetFilesRequest request = new GoogleGetFilesRequest(ContextId, TokenState, (r, o) =>
        {
            if (handler != null) handler((CPList)o);
        }, (r, error) =>
        {
            if (errorHandler != null) errorHandler(error);
        });
        request.Path = remoteFolderId;
        request.FoldersOnly = getFoldersOnly;
        // Paging settings, including sort order, apply only when paging is on; otherwise the
        // request keeps its own defaults.
        if(isPagingEnabled)
        {
            request.NextPageToken = nextToken;
            request.SortBy = sortBy;
            request.IsPagingEnabled = isPagingEnabled;
        }
        return request;
    }

    private Request GetSharedDrives(CloudFilesBlock handler, CloudErrorBlock errorHandler)
    {
        GoogleGetSharedDrivesRequest request = new GoogleGetSharedDrivesRequest(ContextId, TokenState, (r, o) =>
        {
            if (handler != null) handler((CPList)o);
        }, (r, error) =>
        {
            if (errorHandler != null) errorHandler(error);
        });
        return request;        
    }

    /// <summary>
    /// Start a search by text for files
    /// </summary>
    /// <param name="searchText">The text string to find in a filename or the file text</param>
    /// <param name="handler">A block to call when files are found</param>
    /// <param name="errorHandler">A block called when an error occurred during the search</param>
    public override Request SearchFiles(string searchText, CloudFilesBlock handler, CloudErrorBlock errorHandler)
    {
        GoogleSearchFilesRequest request = new GoogleSearchFilesRequest(ContextId, TokenState, (r, o) =>
        {
            if (handler != null) handler((CPList)o);
        }, (r, error) =>
        {
            if (errorHandler != null) errorHandler(error);
        });
        request.Query = searchText;
        return request;
    }

    /// <summary>
    /// Get the search capabilities for filtering search results for the file manager
    /// </summary>
    public static SearchCapabilities[] GetSearchCapabilities()
    {
        return new SearchCapabilities[]
        {
            SearchCapabilities.SearchByText,
            SearchCapabilities.SearchByAuthor,
            SearchCapabilities.SearchByMimeTypes,
            SearchCapabilities.SearchByModifiedDateTime,
            SearchCapabilities.SearchByEmptyText
        };
    }

    /// <summary>
    /// Get whether the file manager has a drop capability
    /// </summary>
    public static bool HasDropCapability()
    {
        return true;
    }


    /// <summary>
    /// Start a search query against supported options for files using the <see cref="SearchQuery"/>
    /// options supported by the file manager.
    /// </summary>
    /// <param name="searchQuery"></param>
    /// <param name="handler"></param>
    /// <param name="errorHandler"></param>
    public override Request SearchFilesWithQuery(SearchQuery searchQuery, CloudFilesBlock handler, CloudErrorBlock errorHandler)
    {
        // Each clause is added only when its field is set, and clauses are joined with " and "; an
        // empty query is still sent, which allows empty text searches.
        string queryString = "";
        if(searchQuery.Text != null && searchQuery.Text.Length > 0)
        {
            // The text is matched against both the name and the full content.
            queryString += "(name contains '" + escapeSearchTextParameter(searchQuery.Text) + "' or fullText contains '" + escapeSearchTextParameter(searchQuery.Text) + "')";
        }
        if(searchQuery.Author != null && searchQuery.Author.Length > 0)
        {
            // The author matches files the person owns or can write.
            queryString = appendAndIfNeeded(queryString) + "('" + escapeSearchTextParameter(searchQuery.Author) + "' in owners or '" + escapeSearchTextParameter(searchQuery.Author) + "' in writers)";
        }
        if(searchQuery.FileMimeTypes != null && searchQuery.FileMimeTypes.Count > 0)
        {
            queryString = appendAndIfNeeded(queryString) + "(";
            for(int i = 0; i < searchQuery.FileMimeTypes.Count; i++)
            {
                if(i > 0) queryString += " or ";
                // MIME types are joined with " or " inside one group, so any listed type matches.
                queryString += "mimeType = '" + (string)searchQuery.FileMimeTypes[i] + "'";
            }
            queryString += ")";
        }
        if(!NativeDateUtility.DateIsNull(searchQuery.ModifiedSince))
        {
            // The lower bound is inclusive and the upper bound exclusive, so adjacent ranges do
            // not overlap. Dates are sent as RFC 3339 UTC.
            queryString = appendAndIfNeeded(queryString) + "modifiedTime >= '" + DateUtility.FormatDateToRFC3339UTC(searchQuery.ModifiedSince) + "'";
        }
        if(!NativeDateUtility.DateIsNull(searchQuery.ModifiedBefore))
        {
            queryString = appendAndIfNeeded(queryString) + "modifiedTime < '" + DateUtility.FormatDateToRFC3339UTC(searchQuery.ModifiedBefore) + "'";
        }
        

        GoogleSearchFilesRequest request = new GoogleSearchFilesRequest(ContextId, TokenState, (r, o) =>
        {
            if (handler != null) handler((CPList)o);
        }, (r, error) =>
        {
            if (errorHandler != null) errorHandler(error);
        });
        request.Q = queryString;
        return request;
    }

    private string appendAndIfNeeded(string str)
    {
        // Adds the joiner only after an existing clause, so the query never starts with " and ".
        if(str.Length > 0) return str + " and ";
        return str;
    }

    private string escapeSearchTextParameter(string str)
    {
        // Backslashes are doubled before quotes are escaped, because the quote step itself inserts
        // a backslash; reversing the order would double that new backslash too. Example: the input
        // a'b becomes a\'b, while the reversed order would give a\\'b and end the quoted literal
        // early.
        str = NativeStringUtility.Replace(str, "\\", "\\\\"); // this must go first before doing "'" to avoid double replace
        return NativeStringUtility.Replace(str, "'", "\\'");
    }


    /// <summary>
    /// Download a file to local file system
    /// </summary>
    /// <param name="file">The file path id of the file in the file system</param>
    /// <param name="mimeType">The mime type of the file</param>
    /// <param name="handler">A block that is called when file download is complete</param>
    /// <param name="downloadHandler">A block that is called when the file version needs to be saved</param>
    /// <param name="errorHandler">A block called when an error occurred during the search</param>
    public override Request DownloadFile(string file, string mimeType, ProgressFileBlock handler, FileDownloadedBlock downloadHandler, CloudErrorBlock errorHandler)
    {
        GoogleDownloadFileRequest request = new GoogleDownloadFileRequest(ContextId, TokenState, null, (r, error) =>
        {
            if (errorHandler != null) errorHandler(error);
        }, (r, bytes, total) =>
        {
            if (handler != null) handler(bytes, total);
        }, (r, f) =>
        {
            if (downloadHandler != null) downloadHandler(f);
        });
        // Types that have an export format are exported to that format instead of downloaded as
        // stored bytes.
        if(mimeType != null)
        {
            string exportMimeType = CloudFile.GetExportMimeType(mimeType);
            if(exportMimeType != null)
            {
                request.Export = true;
                request.ExportMimeType = exportMimeType;
            }
        }
        request.Path = GoogleFile.ExtractId(file);
        return request;
    }

    /// <summary>
    /// Download a file to local file system
    /// </summary>
    /// <param name="file">The file path id of the file in the file system</param>
    /// <param name="handler">A block that is called when file download is complete</param>
    /// <param name="downloaded">A block that is called when the file version needs to be saved</param>
    /// <param name="errorHandler">A block called when an error occurred during the search</param>
    public override Request DownloadFile(string file, ProgressFileBlock handler, FileDownloadedBlock downloaded, CloudErrorBlock errorHandler)
    {
        return DownloadFile(file, null, handler, downloaded, errorHandler);        
    }

    /// <summary>
    /// Download file content to memory represented as data
    /// </summary>
    /// <param name="file">The file path id of the file in the file system</param>
    /// <param name="downloadHandler">A block that is called when the file version needs to be saved</param>
    /// <param name="errorHandler">A block called when an error occurred during the download</param>
    public override Request DownloadFileData(string file, ProgressFileBlock progressHandler, RequestSuccessBlock successHandler, FileDownloadedBlock downloadHandler, CloudErrorBlock errorHandler)
    {
        GoogleDownloadFileRequest request  = new GoogleDownloadFileRequest(ContextId, TokenState, successHandler, (r, error) =>
        {
            if (errorHandler != null) errorHandler(error);
        }, (r, bytes, total) =>
        {
            if (progressHandler != null) progressHandler(bytes, total);
        }, (r, f) =>
        {
            if (downloadHandler != null) downloadHandler(f);
        });
        // Keeps the content in memory instead of saving it to a local file.
        request.GetFileData = true;
        request.Path = GoogleFile.ExtractId(file);
        return request;
    }

    /// <summary>
    /// Get the cloud provider type for this file manager
    /// e.g. Dropbox, Box
    /// </summary>
    public override CloudProviderType GetProviderType()
    {
        return CloudProviderType.Google;
    }

    /// <summary>
    /// Fetch metadata for a cloud file
    /// </summary>
    /// <param name="path">The file path to use</param>
    /// <param name="handler">A block that is called when file metadata is fetched successfully</param>
    /// <param name="errorHandler">A block that is called when metadata cannot be fetched</param>
    public override Request GetMetadata(string path, CloudFileBlock handler, CloudErrorBlock errorHandler)
    {
        GoogleGetMetadataRequest request = new GoogleGetMetadataRequest(ContextId, TokenState, (r, o) =>
        {
            if (handler != null) handler((CloudFile)o);
        }, (r, error) =>
        {
            if (errorHandler != null) errorHandler(error);
        });

        request.FileId = GoogleFile.ExtractId(path);
        return request;
    }

    /// <summary>
    /// Chunk size in bytes (1 MiB); every chunk but the last is exactly this size.
    /// </summary>
    private static int CHUNK_SIZE = 1048576;

    /// <summary>
    /// Sends one chunk of a resumable upload and, on success, calls itself for the next one until
    /// the response is marked last. Each chunk re-reads the file size, so the file must not change
    /// while uploading.
    /// </summary>
    private void UploadChunk
    (
        string uploadFileId,
        RequestWrapper requestWrapper,
        Request originalRequest, 
        string file, 
        string uploadUrl,
        long startPosition,
        ProgressFileBlock progress, 
        CloudFileBlock success, 
        CloudErrorBlock errorHandler
    )
    {
        // Stops the chain quietly when the upload id is no longer tracked, so a removed upload
        // sends no further chunks and calls no handler.
        if(!HasFileUpload(uploadFileId)) return;

        long totalSize = NativeFileUtility.GetFileSize(file);
        int chunkSize = GoogleFileManager.CHUNK_SIZE;
        // The last chunk is trimmed to the bytes left in the file. Example: a 2,500,000 byte file
        // is sent as 1,048,576, then 1,048,576, then 402,848 bytes, starting at 0, 1,048,576 and
        // 2,097,152.
        if (totalSize < (startPosition + GoogleFileManager.CHUNK_SIZE))
            chunkSize = (int)(totalSize - startPosition);

        var data = NativeFileUtility.ReadFile(file, startPosition, chunkSize);
        if (data == null)
        {
            Error("Null file data", errorHandler);
            return;
        }

        // The byte range is inclusive on both ends, so the end offset is start plus chunk length
        // minus one. Example: the first 1,048,576 byte chunk covers 0 to 1,048,575 of the total
        // size.
        GoogleUploadDataChunkRequest request = new GoogleUploadDataChunkRequest(ContextId, TokenState, (r, o) =>
        {
            // Only the final chunk's response carries the created file's JSON; earlier responses
            // only move the start position forward and report progress.
            if(((GoogleUploadDataChunkRequest)r).IsLast)
            {
                success((CloudFile)(new GoogleFile((CPJSONObject)o, TokenState.AdditionalIdentifier)));
            }
            else
            {
                // The next start comes from the size of the data actually read, not from the
                // nominal chunk size, so a short read still leaves no gap in the range.
                long nextStartPosition = startPosition + NativeRequestUtility.Utility().GetNativeDataSize(data);
                progress(nextStartPosition, totalSize);
                // A cancel on the session request stops the chain between chunks; a chunk already
                // sent is not recalled.
                if(!originalRequest.IsCanceled)
                    UploadChunk(uploadFileId, requestWrapper, originalRequest, file, uploadUrl, nextStartPosition, progress, success, errorHandler);
            }
        }, (r, error) =>
        {
            errorHandler(error);
        }, uploadUrl, startPosition, startPosition + NativeRequestUtility.Utility().GetNativeDataSize(data) - 1, totalSize, data);
        // The wrapper is pointed at the chunk currently in flight, so the caller's single handle
        // always refers to the live request.
        requestWrapper.Request = request;
        ExecuteAndManage(request);
    }

    /// <summary>
    /// Create a folder
    /// </summary>
    /// <param name="newFolderName">The name of the new folder</param>
    /// <param name="remoteParentFolderId">The folder id string</param>
    /// <param name="successHandler">A block that is called when file is successfully created</param>
    /// <param name="errorHandler">A block that is called when the file cannot be created</param>
    public override Request CreateFolder(string newFolderName, string remoteParentFolderId, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
    {
        RequestWrapper wrapper = new RequestWrapper();

        GoogleCreateFolderRequest request = new GoogleCreateFolderRequest(ContextId, TokenState, (r, o) =>
        {
            if(successHandler != null) successHandler((CloudFile)o);
        }, (r, error) =>
        {
            if (errorHandler != null) errorHandler(error);
        });
        request.NewFolderName = newFolderName;
        // A null parent means the drive root.
        request.ParentFolderId = remoteParentFolderId == null ? GoogleFile.RootKey : GoogleFile.ExtractId(remoteParentFolderId);

        wrapper.Request = request;
        return wrapper;
    }

    /// <summary>
    /// Request the shared link from a cloud file or folder
    /// </summary>
    /// <param name="fileId">The file or folder id</param>
    /// <param name="successHandler">A block that is called when the link is available</param>
    /// <param name="errorHandler">A block that is called when the link cannot be fetched</param>
    public override Request GetSharedLink(string fileId, StringBlock successHandler, CloudErrorBlock errorHandler)
    {
        return GetMetadata(fileId, (file) =>
        {
            ResolveSharedLinkFromFile((GoogleFile)file, successHandler);
        }, errorHandler);
    }

    public override Request GetParentSharedLink(string fileId, StringBlock successHandler, CloudErrorBlock errorHandler)
    {
        return GetParentForFile(fileId, (file) =>
        {
            ResolveSharedLinkFromFile((GoogleFile)file, successHandler);
        }, errorHandler);
    }
    /// <summary>
    /// Prefers the edit link, then the view link, then the open URL; a file that is not shared
    /// reports null instead of an error.
    /// </summary>
    private void ResolveSharedLinkFromFile(GoogleFile file, StringBlock successHandler)
    {
        if(file != null && file.IsSharedFile)
        {
            if(!CPStringUtility.IsNullOrEmpty(file.SharedEditLink))
            {
                successHandler(file.SharedEditLink);
            }
            else if(!CPStringUtility.IsNullOrEmpty(file.SharedViewLink))
            {
                successHandler(file.SharedViewLink);
            }
            else// when shared with domain does not provide any link for open, edit, or comment
            {
                successHandler(file.OpenUrl);
            }
        }
        else
        {
            successHandler(null);
        }
    }

    /// <summary>
    /// Request the file object, we need more permissions to do requests on the returned file object
    /// we can't do it here since we don't know the specific request parameters needed yet
    /// </summary>
    /// <param name="fileId">The file or folder id</param>
    /// <param name="successHandler">A block that is called when the link is available</param>
    /// <param name="errorHandler">A block that is called when the link cannot be fetched</param>
    public override Request CreateSharedLink(string fileId, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
    {
        return GetMetadata(fileId, (file) =>
        {
            CreateSharedLinkForFile(file, successHandler, errorHandler);
        }, errorHandler);
    }

    /// <summary>
    /// Runs the share request at once, since it only starts after the metadata call has finished.
    /// </summary>
    private void CreateSharedLinkForFile(CloudFile file, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
    {
        GoogleCreateSharedLinkRequest request = new GoogleCreateSharedLinkRequest(ContextId, TokenState, (r, o) =>
        {
            // Both links are set from the open URL after the share request succeeds, because the
            // request does not return them.
            file.SharedEditLink = file.OpenUrl; // file.OpenUrl is not persisted on the request
            file.SharedViewLink = file.OpenUrl;
            successHandler(file);
        }, (r, error) =>
        {
            if (errorHandler != null) errorHandler(error);
        });
        request.FileId = GoogleFile.ExtractId(file.PathIdentifier);
        ExecuteAndManage(request);
    }

    /// <summary>
    /// Delete a file form the cloud storage
    /// </summary>
    /// <param name="path">Remote path to the file to delete</param>
    /// <param name="successHandler">A block that is called when file is deleted successfully</param>
    /// <param name="errorHandler">A block that is called when the file cannot be deleted</param>
    public override Request DeleteFile(string path, RequestSuccessBlock successHandler, CloudErrorBlock errorHandler)
    {
        // Metadata is fetched first so the trash state decides which kind of delete runs.
        return GetMetadata(path, (file) =>
        {
            FinishDeletingFile(file, successHandler, errorHandler);
        }, errorHandler);
    }
    /// <summary>
    /// A file already in the trash is deleted permanently; any other file is only moved to the
    /// trash, so deleting twice removes it for good.
    /// </summary>
    private void FinishDeletingFile(CloudFile file, RequestSuccessBlock successHandler, CloudErrorBlock errorHandler)
    {
        Request deleteRequest;
        if(file.IsInTrash)
        {
            deleteRequest = DeleteFilePermanent(file.PathIdentifier, successHandler, errorHandler);
            ExecuteAndManage(deleteRequest);
        }
        else
        {
            GoogleTrashFileRequest request = new GoogleTrashFileRequest(ContextId, TokenState, successHandler, (r, error) =>
            {
                if (errorHandler != null) errorHandler(error);
            });
            request.FileId = GoogleFile.ExtractId(file.PathIdentifier);
            ExecuteAndManage(request);
        }
    }

    /// <summary>
    /// Permanently delete a file form the cloud storage
    /// </summary>
    /// <param name="path">Remote path to the file to delete</param>
    /// <param name="successHandler">A block that is called when file is deleted successfully</param>
    /// <param name="errorHandler">A block that is called when the file cannot be deleted</param>
    public override Request DeleteFilePermanent(string path, RequestSuccessBlock successHandler, CloudErrorBlock errorHandler)
    {
        GoogleDeleteFileRequest request = new GoogleDeleteFileRequest(ContextId, TokenState, successHandler, (r, error) =>
        {
            if (errorHandler != null) errorHandler(error);
        });

        request.FileId = GoogleFile.ExtractId(path);
        return request;
    }

    /// <summary>
    /// Fetch the account information (include remaining quota space) for the cloud provider account
    /// </summary>
    /// <param name="successHandler">A block that is called when account info is successfully fetched</param>
    /// <param name="errorHandler">A block that is called when the account info cannot be fetched</param>
    public override Request GetAccountInfo(CloudAccountUserInfoBlock successHandler, CloudErrorBlock errorHandler)
    {
        GoogleGetAccountInfo request = new GoogleGetAccountInfo(ContextId, TokenState, (r, o) =>
        {
            if(successHandler != null) successHandler((GoogleAccountUserInfo)o);
        }, (r, error) =>
        {
            if (errorHandler != null) errorHandler(error);
        });
        return request;
    }

    /// <summary>
    /// Check to see if you can add a file or folder to the folder
    /// </summary>
    /// <param name="fileId">A valid Google fileId</param>
    public override bool CanAddFileInFolder(string fileId)
    {
        // "root" is checked before the special folder list and is always allowed.
        if(fileId != null && fileId.Equals("root"))
        {
            // root is a valid folder that can be added to
            return true;
        }
        else if(fileId == null || fileId.Length == 0)
        {
            return false;
        }
        else
        {
            // Special folders are virtual listings, so nothing can be added to them.
            for(int i = 0, count = GoogleFile.SpecialFolders.Count; i < count; i++)
            {
                GoogleFile special = (GoogleFile)GoogleFile.SpecialFolders[i];
                if(fileId.Equals(GoogleFile.ExtractId(special.PathIdentifier)))
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Check to see if you can remove a file or folder from the folder
    /// </summary>
    /// <param name="fileId">A valid Google fileId</param>
    public override bool CanDeleteFile(string fileId)
    {
        // A null id is treated as deletable; only the special folders are refused.
        if(fileId != null)
        {
            for(int i = 0, count = GoogleFile.SpecialFolders.Count; i < count; i++)
            {
                GoogleFile special = (GoogleFile)GoogleFile.SpecialFolders[i];
                if(fileId.Equals(GoogleFile.ExtractId(special.PathIdentifier)))
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Fetch the cloud file parent if it exists
    /// </summary>
    /// <param name="fileId">The cloud file id string to fetch the parent for</param>
    /// <param name="successHandler">A block that is called when the parent is returned successfully</param>
    /// <param name="errorHandler">A block that is called when the link cannot be fetched</param>
    public override Request GetParentForFile(string fileId, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
    {
        // Takes two calls: one for the file's parent id and one for the parent's metadata. A file
        // without a parent succeeds with null.
        return GetMetadata(fileId, (cloudFile) =>
        {
            string parentFileId = ((GoogleFile)cloudFile).ParentPathIdentifier;
            if(parentFileId == null)
            {
                // no parent to fetch
                successHandler(null);
            }
            else
            {
                // This inner request is executed here because the outer one has already finished.
                Request parentRequest = GetMetadata(parentFileId, successHandler, errorHandler);
                ExecuteAndManage(parentRequest);
            }
        }, errorHandler);
    }

    /// <summary>
    /// Find a file by name and return it in the found block
    /// </summary>
    /// <param name="fileName">The file name to find</param>
    /// <param name="remoteFolderId">The folder file id to search in (optional)</param>
    /// <param name="handler">Return files that are found in a Block</param>
    /// <param name="errorHandler">Block called if the file could not be found for file name</param>
    public override Request GetFileByName(string fileName, string remoteFolderId, CloudFilesBlock handler, CloudErrorBlock errorHandler)
    {
        RequestWrapper wrapper = new RequestWrapper();

        GoogleGetFileRequest request = new GoogleGetFileRequest(ContextId, TokenState, (r, o) =>
        {
            if(handler != null) handler((CPList)o);
        }, (r, error) =>
        {
            if(errorHandler != null) errorHandler(error);
        });
        request.FileName = fileName;
        // A null folder searches the drive root.
        request.ParentFolderId = remoteFolderId == null ? GoogleFile.RootKey : GoogleFile.ExtractId(remoteFolderId);

        wrapper.Request = request;
        
        return wrapper;
    }

    /// <summary>
    /// Get download link for file
    /// </summary>
    /// <param name="fileId">The cloud file id string to fetch the download link for</param>
    public override Request GetDownloadLink(string fileId, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
    {
        return new GoogleDownloadLinkRequest(ContextId, TokenState, successHandler, errorHandler) { Path = GoogleFile.ExtractId(fileId)};
    }

    #region metadata

    Request _getFilePathRequest;

    #endregion

    private GoogleFileRequest processFile(string fileId, string filePath, string destinationPath, CloudFileBlock success, CloudErrorBlock errorHandler, bool copyFile)
    {
        // Null is returned after the error handler is called, so CopyFile and MoveFile skip
        // execution and return null.
        if(destinationPath == null || destinationPath.Length == 0)
        {
            Error("Invalid destination", errorHandler);
            return null;
        }

        // Ids starting with "fp_" name the app's special folders, which cannot be a move or copy
        // target.
        if(destinationPath.Length >= 3 && NativeStringUtility.Substring(destinationPath, 0, 3) == "fp_")
        {
            Error("Invalid destination", errorHandler);
            return null;
        }

        GoogleFileRequest request;
        if(copyFile)
        {
            request = new GoogleCopyFileRequest(ContextId, TokenState, (r, o) =>
            {
                // Success reports null instead of the resulting file.
                success(null);
            }, (r, e) =>
            {
                errorHandler(e);
            });
        }
        else
        {
            request = new GoogleMoveFileRequest(ContextId, TokenState, (r, o) =>
            {
                success(null);
            }, (r, e) =>
            {
                errorHandler(e);
            });
            ((GoogleMoveFileRequest)request).FilePath = filePath;
        }

        request.FileId = GoogleFile.ExtractId(fileId);
        request.DestinationPath = destinationPath;
        
        return request;
    }

    /// <summary>
    /// Make a copy of a file and put it in a destination location on the cloud provider
    /// </summary>
    /// <param name="fileId">The fileId of the file being copied</param>
    /// <param name="filePath">The path the file is currently in</param>
    /// <param name="destinationPath">The file system path the file will be copied to</param>
    /// <param name="progress">The progress of the async copy tasl</param>
    /// <param name="success">When the file is successfully copied, return it in this block</param>
    /// <param name="errorHandler">Return an error state for the copyFile operation in this block</param>
    public override Request CopyFile(string fileId, string filePath, string destinationPath, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler)
    {
        Request request = processFile(fileId, filePath, destinationPath, success, errorHandler, true);
        if(request != null)
        {
            ExecuteAndManage(request);
        }
        return request;
    }

    /// <summary>
    /// Move a file to a destination location on the cloud provider
    /// </summary>
    /// <param name="fileId">The fileId of the file being moved</param>
    /// <param name="filePath">The path the file is currently in</param>
    /// <param name="destinationPath">The file system path the file will be moved to</param>
    /// <param name="progress">The progress of the async move tasl</param>
    /// <param name="success">When the file is successfully moved, return it in this block</param>
    /// <param name="errorHandler">Return an error state for the moveFile operation in this block</param>
    public override Request MoveFile(string fileId, string filePath, string destinationPath, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler)
    {
        Request request = processFile(fileId, filePath, destinationPath, success, errorHandler, false);
        if(request != null)
        {
            ExecuteAndManage(request);
        }
        return request;
    }

    /// <summary>
    /// Fetch file permissions
    /// Optional implementation
    /// </summary>
    /// <param name="fileId">The cloud file id string to fetch file permissions for</param>
    /// <param name="successHandler">A block that is called when file permissions are returned successfully</param>
    /// <param name="errorHandler">A block that is called when an error happend</param>
    public override Request GetFilePermissions(string fileId, CloudFilePermissionsBlock successHandler, RequestErrorBlock errorHandler)
    {
        GoogleGetFilePermissionsRequest request = new GoogleGetFilePermissionsRequest(ContextId, TokenState, (r, o) =>
        {
            successHandler((CloudFilePermissions)o);
        }, errorHandler);

        request.FileId = GoogleFile.ExtractId(fileId);
        return request;
    }

    /// <summary>
    /// Fetch file permissions
    /// Optional implementation
    /// </summary>
    /// <param name="fileId">The cloud file id string to fetch file permissions for</param>
    /// <param name="successHandler">A block that is called when file permissions are returned successfully</param>
    /// <param name="errorHandler">A block that is called when an error happend</param>
    public override Request GetFileMembersPermissions(string fileId, CloudFilePermissionsBlock successHandler, RequestErrorBlock errorHandler)
    {
        GoogleListFilePermissionsRequest request = new GoogleListFilePermissionsRequest(ContextId, TokenState, (r, o) =>
        {
            CPJSONObject obj = (CPJSONObject)o;
            successHandler(new GoogleFilePermissions(obj, TokenState.UserInfo.GetEmail(), TokenState.UserInfo.GetUserId()));
        }, errorHandler);

        request.FileId = GoogleFile.ExtractId(fileId);
        return request;   
    }

    /// <summary>
    /// Delete file member permissions for Google file
    /// </summary>
    /// <param name="fileId">The cloud file id string to delete permissions for</param>
    /// <param name="memberPermission">The CloudFileMemberPermissions to delete</param>
    /// <param name="successHandler">A block that is called when all file permissions are successfully removed</param>
    /// <param name="errorHandler">A block that is called when an error occurs</param>
    public override Request DeleteFileMemberPermissions(string fileId, CloudFileMemberPermissions memberPermission, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
    {
        // Returns null without calling either handler when no permission key is given.
        if(memberPermission == null || memberPermission.PermissionKey == null)
        {
            return null;
        }
        return DeletePermission(fileId, successHandler, errorHandler, memberPermission.PermissionKey);
    }

    /// <summary>
    /// Delete all file permissions for Google file
    /// </summary>
    /// <param name="fileId">The cloud file id string to delete permissions for</param>
    /// <param name="successHandler">A block that is called when all file permissions are successfully removed</param>
    /// <param name="errorHandler">A block that is called when an error occurs</param>
    public override Request DeleteFilePermissions(string fileId, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
    {
        // Lists the permissions first, then deletes the user type ones one by one; entries of
        // other types stay.
        GoogleListFilePermissionsRequest request = new GoogleListFilePermissionsRequest(ContextId, TokenState, (r, o) =>
        {
            CPJSONObject obj = (CPJSONObject)o;
            CPList permissions = obj.ResolveListForKey("permissions");
            // The deletes answer on other threads, so the count and the flag change atomically.
            int pending = 1;
            int failed = 0;
            RequestSuccessBlock itemSuccess = (r2, o2) =>
            {
                if (System.Threading.Interlocked.Decrement(ref pending) == 0 && failed == 0) successHandler(r, o);
            };
            RequestErrorBlock itemError = (r2, e2) =>
            {
                if (System.Threading.Interlocked.Exchange(ref failed, 1) == 0 && errorHandler != null) errorHandler(r2, e2);
            };
            for (int i = 0; i < permissions.Count; i++)
            {
                CPJSONObject item = CPJSONObject.CreateFromJSONObject(permissions[i]);
                if ("user".Equals(item.ResolveStringForKey("type"))) System.Threading.Interlocked.Increment(ref pending);
                DeletePermission(fileId, itemSuccess, itemError, item);
            }
            // Success is reported once, after every delete request has finished without error.
            itemSuccess(r, o);
        }, errorHandler);
        request.FileId = GoogleFile.ExtractId(fileId);
        return request;  

    }

    private Request DeletePermission(string fileId, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler, string permissionId)
    {

        GoogleDeleteFilePermissionsRequest deletePermissionsRequest = new GoogleDeleteFilePermissionsRequest(ContextId, TokenState, successHandler, errorHandler);
        deletePermissionsRequest.FileId = GoogleFile.ExtractId(fileId);
        deletePermissionsRequest.PermissionId = permissionId;

        return deletePermissionsRequest;
    }

    private void DeletePermission(string fileId, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler, CPJSONObject permission)
    {
        // Only permissions of type "user" are removed.
        if ("user".Equals(permission.ResolveStringForKey("type")))
        {
            Request request = DeletePermission(fileId, successHandler, errorHandler, permission.ResolveStringForKey("id"));
            ExecuteAndManage(request);
        }
        
    }

    /// <summary>
    /// Grant file permissions to a specific file or folder if possible
    /// </summary>
    /// <param name="fileId">The file id to check</param>
    /// <param name="granteeTokenState">The share permissions email address</param>
    /// <param name="successHandler">When the permission was granted successfully</param>
    /// <param name="errorHandler">When the permission was not granted successfully</param>
    public override Request GrantPermissionsForFile(string fileId, TokenState granteeTokenState, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
    {
        // The grant needs the grantee's email; without it the error handler gets a null request
        // and no request is made.
        if(granteeTokenState.UserInfo == null || ((GoogleAccountUserInfo)granteeTokenState.UserInfo).GetEmail() == null)
        {
            CloudError error = new CloudError();
            error.ErrorMessage = "Missing user information from Google Drive.";
            errorHandler(null, error);
            return null;
        }
        return new GoogleShareObjectRequest(ContextId, TokenState, (r1, o1) =>
        {
            // The result is read from the grantee's point of view, using the grantee's email and
            // user id.
            GoogleFilePermissions granteePermissions = new GoogleFilePermissions((CPJSONObject)o1, granteeTokenState.UserInfo.GetEmail(), granteeTokenState.UserInfo.GetUserId());
            successHandler(r1, granteePermissions);
        }, errorHandler)
        {
            FileId = GoogleFile.ExtractId(fileId),
            EmailAddress = ((GoogleAccountUserInfo)granteeTokenState.UserInfo).GetEmail()
        };
    }

    /// <summary>
    /// Request location path for the cloud file, subclass should override if provider supports this
    /// </summary>
    /// <param name="cloudFile">the file object to get the file path for</param>
    /// <param name="handler">A block that is called when the file path is fetched</param>
    /// <param name="errorHandler">A block that is called when the file path cannot be fetched</param>
    public override Request GetFilePath(CloudFile cloudFile, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
    {
        // The walk runs only when no path is cached; a set path is kept and null is returned.
        if(cloudFile.LocationPath == null)
        {
            TraverseParentsToRoot(cloudFile, cloudFile, successHandler, errorHandler);
            return _getFilePathRequest;
        }
        else
        {
            // file path already set, no need to do this call
            return null;
        }
    }

    /// <summary>
    /// Walks one level up from parentCloudFile; the path grows on cloudFile, which stays the same
    /// through every step.
    /// </summary>
    private void TraverseParentsToRoot(CloudFile cloudFile, CloudFile parentCloudFile, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
    {
        // The field holds the request for the current step so GetFilePath can return it and the
        // next step can execute it.
        _getFilePathRequest = GetParentForFile(GoogleFile.ExtractId(parentCloudFile.PathIdentifier), (file) =>
        {
            SetParentPath(cloudFile, parentCloudFile, file, successHandler, errorHandler);
        }, (error) =>
        {
            FailedFilePathRequest(errorHandler, error);
        });
    }

    private void SetParentPath(CloudFile cloudFile, CloudFile previousParentFile, CloudFile parentCloudFile, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
    {
        // Cleared first so a finished walk leaves no stale request behind.
        _getFilePathRequest = null;

        // A file with no reachable parent is outside the user's own drive, so the path is rooted
        // at the shared with me name.
        if(parentCloudFile == null)
        {
            // stop and set root as shared with me
            SuccessfulFilePathRequest(NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.SharedWithMeFolderName), successHandler, cloudFile);
            return;
        }

        string parentFileName = parentCloudFile.Name;

        // root is always referred to as my drive, this logic avoids breaking if my drive is given a different id from the API
        if(parentFileName != NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.MyDriveFolderName))
        {
            // Each step prepends the parent name. Example: a file in B inside A inside My Drive
            // becomes "B", then "A/B", then "My Drive/A/B".
            string currentLocationPath = cloudFile.LocationPath;
            if(currentLocationPath == null)
            {
                cloudFile.LocationPath = parentFileName;
            }
            else
            {
                cloudFile.LocationPath = parentFileName + "/" + currentLocationPath;
            }
        }

        // A parent without its own parent is the drive root, so the walk ends and the path gets
        // the My Drive prefix.
        if(((GoogleFile)parentCloudFile).ParentPathIdentifier == null)
        {
            // all done building path
            SuccessfulFilePathRequest(NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.MyDriveFolderName), successHandler, cloudFile);
            return;
        }

        TraverseParentsToRoot(cloudFile, parentCloudFile, successHandler, errorHandler);

        // The first step is executed by the caller of GetFilePath; every later step is executed
        // here.
        if(_getFilePathRequest != null) _getFilePathRequest.Execute();
    }

    /// <summary>
    /// Prefixes the root name, adding a slash only when a path already exists, so a file at the
    /// root gets just the root name.
    /// </summary>
    private void SuccessfulFilePathRequest(string root, CloudFileBlock successHandler, CloudFile cloudFile)
    {
        string currentLocationPath = cloudFile.LocationPath;
        if(currentLocationPath == null) currentLocationPath = "";
        else currentLocationPath = "/" + currentLocationPath;

        cloudFile.LocationPath = root + currentLocationPath;

        if(successHandler != null)
        {
            successHandler(cloudFile);
        }
    }

    private void FailedFilePathRequest(CloudErrorBlock errorHandler, CloudError error)
    {
        // Cleared so a failed walk leaves no request for a later GetFilePath to return.
        _getFilePathRequest = null;
        if(errorHandler != null)
        {
            errorHandler(error);
        }
    }

    /// <summary>
    /// Check whether the error has to do with an out of date expired access token that can be refreshed
    /// </summary>
    /// <param name="error">The possibly token expired errors</param>
    public override bool HasExpiredToken(CloudError error)
    {
        // Matching ignores case, and a null error or empty message never counts as expired.
        string errorMessage = error != null && !CPStringUtility.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage.ToLower() : "";
        if(NativeStringUtility.Contains(errorMessage, "autherror") ||
            NativeStringUtility.Contains(errorMessage, "invalid credentials") ||
            NativeStringUtility.Contains(errorMessage, "insufficientpermissions"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Check whether the error has to do with an item not found exception
    /// </summary>
    /// <param name="error">The possiblt item not found error</param>
    public override bool HasItemNotFoundError(CloudError error)
    {
        string errorMessage = error != null && !CPStringUtility.IsNullOrEmpty(error.ErrorMessage) ? error.ErrorMessage.ToLower() : "";
        // A 404 code or a "notfound" text counts, so errors without a status code are still
        // matched.
        if((error != null && error.ErrorCode == 404) || NativeStringUtility.Contains(errorMessage, "notfound"))
        {
            return true;
        }
        return false;
    }

    #region download file from link

    /// <summary>
    /// Download a file from a permission link
    /// </summary>
    /// <param name="fileId">The custom file identifier to this record</param>
    /// <param name="downloadLink">The download link to use</param>
    /// <param name="successHandler">A block called with the local file path for the file</param>
    /// <param name="errorHandler">A block called with an error if a file was not able to be saved</param>
    public override Request DownloadFileFromLink(string fileId, string downloadLink, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
    {
        return new GoogleDownloadFileFromLinkRequest(ContextId, downloadLink, TokenState, successHandler, errorHandler);
    }

    #endregion

    #region delete shared link

    /// <summary>
    /// Delete the shared link for a file or folder, if it had a sharded link
    /// </summary>
    /// <param name="fileId">The file id to delete the share link for</param>
    /// <param name="successHandler">A block to call when the share link was deleted</param>
    /// <param name="errorHandler">A block to call if the share link could not be deleted</param>
    public override Request DeleteSharedLink(string fileId, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
    {
        return new GoogleDeleteSharedLinkRequest(ContextId, fileId, TokenState, successHandler, errorHandler);
    }

    #endregion

    #region overwrite file

    /// <summary>
    /// Overwrite a file already on the cloud provider's file system if possible
    /// </summary>
    /// <param name="uploadFileId">The direct custom identifier for the upload file (this is the same identifier each time on a file upload)</param>
    /// <param name="localFilePath">The path to the file in the operating systems's file system that is being uploaded</param>
    /// <param name="remoteFileId">The path to the file on the cloud provider system that is being overwritten</param>
    /// <param name="progress">A block called with progress details about the file being uploaded</param>
    /// <param name="success">A block with the updated file details called when successfully uploaded</param>
    /// <param name="errorHandler">A block called when the file is not successfully uploaded with file details</param>
    public override Request OverwriteFile(string uploadFileId, string localFilePath, string remoteFileId, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler)
    {
        // The wrapper is returned before any chunk exists; UploadChunk later replaces its inner
        // request with each chunk request.
        RequestWrapper requestWrapper = new RequestWrapper();
        GoogleCreateOverwriteSessionRequest request = new GoogleCreateOverwriteSessionRequest(ContextId, TokenState, (r, o) =>
        {
            CPDictionary dict = (CPDictionary)o;
            // The resumable session URL comes back in the Location header of the session response,
            // not in the body.
            string uploadUrl = RQHTTPUtils.GetHeaderValue(dict, "Location");
            // The chunk chain starts at offset 0 and uses the session request as the request whose
            // cancel state ends the chain.
            UploadChunk(uploadFileId, requestWrapper, (Request)r, localFilePath, uploadUrl, 0, progress, success, errorHandler);
        }, (r, error) =>
        {
            if (errorHandler != null) errorHandler(error);
        });
        request.FileId = remoteFileId;
        requestWrapper.Request = request;
        return requestWrapper;
    }

    /// <summary>
    /// Upload a file from the operating system's file system to the cloud provider's file system
    /// </summary>
    /// <param name="uploadFileId">The direct custom identifier for the upload file (this is the same identifier each time on a file upload)</param>
    /// <param name="fileName">The name of the file to use on the cloud provider's file system</param>
    /// <param name="localFilePath">The path to the file in the operating systems's file system that is being uploaded</param>
    /// <param name="remoteFolderId">The path to a folder in the cloud provider's file system that the file should be uploaded to</param>
    /// <param name="progress">A block called with progress details about the file being uploaded</param>
    /// <param name="success">A block with the updated file details called when successfully uploaded</param>
    /// <param name="errorHandler">A block called when the file is not successfully uploaded with file details</param>
    public override Request UploadFile(string uploadFileId, string fileName, string localFilePath, string remoteFolderId, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler)
    {
        // The wrapper is returned before any chunk exists; UploadChunk later replaces its inner
        // request with each chunk request.
        RequestWrapper requestWrapper = new RequestWrapper();
        GoogleCreateUploadSessionRequest request = new GoogleCreateUploadSessionRequest(ContextId, TokenState, (r, o) =>
        {
            CPDictionary dict = (CPDictionary)o;
            // The resumable session URL comes back in the Location header of the session response.
            string uploadUrl = RQHTTPUtils.GetHeaderValue(dict, "Location");
            UploadChunk(uploadFileId, requestWrapper, (Request)r, localFilePath, uploadUrl, 0, progress, success, errorHandler);
        }, (r, error) =>
        {
            if (errorHandler != null) errorHandler(error);
        });
        request.Title = fileName;
        request.ParentFolderId = remoteFolderId;
        requestWrapper.Request = request;
        return requestWrapper;
    }

    #endregion
}
