/*
 * Adapts the Box cloud service to the CloudFileManager contract by building Box request objects
 * for listing, searching, downloading, uploading, folder creation, shared links, deletion, moving
 * and copying, and permission management. Most public methods only construct a request and return
 * it without running it. Each request gets callbacks that cast the raw result to CPList, CloudFile
 * or another type and forward it to the caller's handler, in most places only when that handler is
 * non-null. Multi-step operations start follow-up requests from inside those callbacks through
 * ExecuteAndManage: chunked uploads, shared-link resolution, deletion, parent lookup and name
 * lookup. Identifiers pass through BoxFile.ExtractItemId, and a missing folder id falls back to
 * "0" as the root. Chunked uploads share one uploaded-parts list and one RequestWrapper across
 * their callbacks.
 */
using System;


using System.IO;
using System.Threading;

using StatusCallback = System.Threading.WaitCallback;

using Infragistics;

namespace Infragistics
{
	/// <summary>
	/// Every request built here is given the inherited TokenState for authorization, and ContextId
	/// is passed on when a second manager is created for member permissions.
	/// </summary>
	public class BoxFileManager : CloudFileManager
	{
		/// <summary>
		/// Adds no state of its own; the context id and token are held by the base class and read
		/// back as ContextId and TokenState.
		/// </summary>
		public BoxFileManager(string contextId, TokenState token) : base(contextId, token)
		{
		}

        /// <summary>
        /// Accepts only ascending and descending name and date ordering. Any other value, such as
        /// CloudFileSortBy.Default, returns false. GetFiles applies the chosen order only when
        /// paging is enabled.
        /// </summary>
        public override bool SupportsSortBy(CloudFileSortBy sortBy)
        {
            if (CloudFileSortBy.NameAsc == sortBy ||
                CloudFileSortBy.NameDesc == sortBy ||
                CloudFileSortBy.DateAsc == sortBy ||
                CloudFileSortBy.DateDesc == sortBy)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Paging works through the Marker token that GetFiles copies onto BoxGetFilesRequest.
        /// </summary>
        public override bool SupportsPaging
        {
            get { return true; }
        }

		/// <summary>
		/// A null file maps to a null folder path, which then goes through the same listing chain
		/// as any other folder.
		/// </summary>
		public override Request GetFilesFromCloudFolder(CloudFile file, CloudFilesBlock handler, CloudErrorBlock errorHandler)
		{
            string path = (file == null) ? null : file.PathIdentifier;
			return GetFilesInFolder(path, handler, errorHandler);
		}		
		
		/// <summary>
		/// These overloads narrow to the full form step by step. The defaults are files and
		/// folders, no paging, no marker and CloudFileSortBy.Default.
		/// </summary>
		public override Request GetFilesInFolder(string folder, CloudFilesBlock handler, CloudErrorBlock errorHandler)
        {
            return GetFilesInFolder(false, folder, handler, errorHandler);
        }

        public override Request GetFilesInFolder(bool foldersOnly, string folder, CloudFilesBlock handler, CloudErrorBlock errorHandler)
        {
            return GetFilesInFolder(foldersOnly, folder, false, null, CloudFileSortBy.Default, handler, errorHandler);
        }

        public override Request GetFilesInFolder(bool foldersOnly, string folder, bool isPagingEnabled, string nextToken, CloudFileSortBy sortBy, CloudFilesBlock handler, CloudErrorBlock errorHandler)
        {
            return GetFiles(foldersOnly, folder, isPagingEnabled, nextToken, sortBy, handler, errorHandler);
        }

        /// <summary>
        /// Builds the listing request without running it. The success callback casts the result to
        /// CPList before calling the handler, and errors go to errorHandler only when one is
        /// supplied.
        /// </summary>
        private Request GetFiles(bool getFoldersOnly, string folder, bool isPagingEnabled, string nextToken, CloudFileSortBy sortBy, CloudFilesBlock handler, CloudErrorBlock errorHandler)
		{
			BoxGetFilesRequest request = new BoxGetFilesRequest(TokenState, isPagingEnabled, delegate(RequestBase r, object o) {
                    if (handler != null)
                    {
                        handler((CPList)o);
                    }
                }, delegate(RequestBase r, CloudError error) {
					if (errorHandler != null)
					{
						errorHandler(error);
					}
				});
			// The caller's folder identifier is reduced to a bare Box item id before it becomes
			// the request path.
			request.Path = BoxFile.ExtractItemId(folder);
            request.FoldersOnly = getFoldersOnly;
            // Sort order and continuation marker are copied only in paged mode, so a non-paged
            // call ignores any sortBy or nextToken it is given.
            if (isPagingEnabled)
            {
                request.SortBy = sortBy;
                request.Marker = nextToken; 
            }

            return request;
        }

        /// <summary>
        /// Lists the three search kinds this provider declares: modified date, text and file
        /// extension. SearchFilesWithQuery maps each of them onto BoxSearchFilesRequest.
        /// </summary>
        public static SearchCapabilities[] GetSearchCapabilities()
        {
            return new SearchCapabilities[] {
                SearchCapabilities.SearchByModifiedDateTime,
                SearchCapabilities.SearchByText,
                SearchCapabilities.SearchByFileExtensions
            };
        }

        public static bool HasDropCapability()
        {
            return false;
        }

        /// <summary>
        /// Text is required even when the query also carries dates or extensions. A null or empty
        /// Text returns null instead of a request.
        /// </summary>
        public override Request SearchFilesWithQuery(SearchQuery searchQuery, CloudFilesBlock handler, CloudErrorBlock errorHandler)
        {
            // On empty text, the ErrorCannotSearchByEmptyText error is raised only when a success
            // handler was supplied. Either way no request is created.
            if (searchQuery.Text is null || searchQuery.Text.Equals("")) 
            {
                if (handler is not null) 
                {
                    Error(null, CloudError.ErrorCannotSearchByEmptyText, errorHandler);
                }
                return null;
            }
            return new BoxSearchFilesRequest(TokenState, delegate (RequestBase r, object o) {
                if (handler is not null) {
                    handler((CPList)o);
                }
            }, delegate (RequestBase r, CloudError error) {
                if (errorHandler is not null)
                {
                    errorHandler(error);
                }
            }) 
            {
                // Maps the query onto Box search fields. InitialPath becomes the ancestor folder
                // filter, and the extension array is joined with commas, so ["pdf","docx"] becomes
                // "pdf,docx". The date range comes from ModifiedSince and ModifiedBefore, and
                // results are capped at 1000 items.
                Query = searchQuery.Text,
                AncestorFolderIds = searchQuery.InitialPath,
                FileExtensions = ArrayUtility.Join(searchQuery.FileExtensions, ","),
                UpdatedAtFromDate = searchQuery.ModifiedSince,
                UpdatedAtToDate = searchQuery.ModifiedBefore,
                Limit = 1000
            };
        }
        
		/// <summary>
		/// Plain text search that sets only Query, with no folder, extension, date or limit
		/// settings.
		/// </summary>
		public override Request SearchFiles(string searchText, CloudFilesBlock handler, CloudErrorBlock errorHandler) 
		{
			return new BoxSearchFilesRequest(TokenState, delegate (RequestBase r, object o) {
				if (handler is not null) 
				{
					handler((CPList) o);
				}
			}, delegate (RequestBase r, CloudError error) {
				if (errorHandler is not null)
				{
					errorHandler(error);
				}
			})
			{
				Query = searchText
			};
		}

		/// <summary>
		/// Forwards to the four-argument overload, so a download started here takes the same
		/// path-based route.
		/// </summary>
		public override Request DownloadFile(string file, string mimeType, ProgressFileBlock handler, FileDownloadedBlock downloadHandler, CloudErrorBlock errorHandler)
		{
			return DownloadFile(file, handler, downloadHandler, errorHandler);
		}


		/// <summary>
		/// Passes null as the success block, so completion is reported only through the downloaded
		/// callback, which receives the local file path. Progress arrives as bytes received and
		/// total bytes.
		/// </summary>
		public override Request DownloadFile(string file, ProgressFileBlock handler, FileDownloadedBlock downloaded, CloudErrorBlock errorHandler)
		{
			BoxDownloadFileRequest request = new BoxDownloadFileRequest(TokenState, null, delegate (RequestBase r, CloudError error) {
					if (errorHandler != null)
					{
						errorHandler(error);
					}
				}, delegate (RequestBase r, long bytes, long total) {
					if (handler != null)
					{
						handler(bytes, total);
					}
				}, delegate (RequestBase r, string f) {
					if (downloaded != null)
					{
						downloaded(f);
					}
				});
			request.Path = BoxFile.ExtractItemId(file);
            return request;
        }
		
		/// <summary>
		/// Differs from DownloadFile by setting GetFileData and forwarding successHandler. Progress
		/// and downloaded-path callbacks are still wired the same way.
		/// </summary>
		public override Request DownloadFileData(string file, ProgressFileBlock progressHandler, RequestSuccessBlock successHandler, FileDownloadedBlock downloadHandler, CloudErrorBlock errorHandler)
		{
			BoxDownloadFileRequest request = new BoxDownloadFileRequest(TokenState, successHandler, delegate (RequestBase r, CloudError error) {
					if (errorHandler != null)
					{
						errorHandler(error);
					}
				}, delegate (RequestBase r, long bytes, long total) {
					if (progressHandler != null)
					{
						progressHandler(bytes, total);
					}
				}, delegate (RequestBase r, string f) {
					if (downloadHandler != null)
					{
						downloadHandler(f);
					}
				});
			request.GetFileData = true;
			request.Path = BoxFile.ExtractItemId(file);
            return request;
        }

		public override CloudProviderType GetProviderType()
		{
			return CloudProviderType.Box;
		}

		/// <summary>
		/// Both the item id and its type are extracted from the same path, so the path must carry
		/// both for the metadata lookup. The result is cast to CloudFile before reaching the
		/// handler.
		/// </summary>
		public override Request GetMetadata(string path, CloudFileBlock handler, CloudErrorBlock errorHandler)
		{
			BoxGetMetadataRequest request = new BoxGetMetadataRequest(TokenState, delegate (RequestBase r, object o) {
				if (handler != null)
				{
					handler((CloudFile)o);
				}
			}, delegate (RequestBase r, CloudError error) {
				if (errorHandler != null)
				{
					errorHandler(error);
				}
			});
			request.FileId = BoxFile.ExtractItemId(path);
            request.FileType = BoxFile.ExtractType(path);
            return request;
        }		
		
		/// <summary>
		/// Picks the upload route by local file size. A file larger than FILE_SIZE_LIMIT, for
		/// example 60 MB, goes through a chunked upload session. A file of at most 52428800 bytes,
		/// including exactly 50 MB, goes in a single request.
		/// </summary>
		public override Request UploadFile(string uploadFileId, string fileName, string localFilePath, string remoteFolderId, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler)
		{
            ulong fileSize = (ulong)NativeFileUtility.GetFileSize(localFilePath);
            if (fileSize > FILE_SIZE_LIMIT)
            {
                return UploadFileChunked(uploadFileId, fileName, localFilePath, remoteFolderId, progress, success, errorHandler);
            }
            else
            {
                return UploadFileCommon(fileName, localFilePath, remoteFolderId, progress, success, errorHandler);
            }
		}

        /// <summary>
        /// Single-request upload of a new file into a folder. The request is returned unexecuted,
        /// and progress is passed straight through as bytes and total.
        /// </summary>
        private Request UploadFileCommon(string fileName, string localFilePath, string remoteFolderId, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler)
        {
            BoxUploadFileRequest request = new BoxUploadFileRequest(TokenState, delegate (RequestBase r, object o) {
                    if (success != null)
                    {
                        success((CloudFile)o);
                    }
                }, delegate (RequestBase r, CloudError error) {
                    if (errorHandler != null)
                    {
                        errorHandler(error);
                    }
                }, delegate (RequestBase r, long bytes, long total) {
                    progress(bytes, total);
                });
			request.FilePath = localFilePath;
			request.Name = fileName;
			// With no target folder, the file is placed under "0", the root id used throughout
			// this class.
			if (remoteFolderId == null)
			{
				request.ParentId = "0";
			}
			else
			{
				request.ParentId = BoxFile.ExtractItemId(remoteFolderId);
			}
            return request;
        }

        /// <summary>
        /// Only the session-creation request is built here. Its success callback reads the session
        /// id and the server-chosen part_size, then starts the part loop at offset 0. The returned
        /// RequestWrapper is reassigned to each later step, so it refers to whichever stage is in
        /// flight.
        /// </summary>
        private Request UploadFileChunked(string uploadFileId, string fileName, string localFilePath, string remoteFolderId, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler)
        {
            RequestWrapper requestWrapper = new RequestWrapper();
            ulong fileSize = (ulong)NativeFileUtility.GetFileSize(localFilePath);

            // One list collects every part the server confirms, and UploadCommit sends that list
            // when all bytes are sent.
            CPList uploadedParts = new CPList();
            BoxCreateUploadSessionRequest request = new BoxCreateUploadSessionRequest(TokenState, delegate (RequestBase r, object o) {
                CPJSONObject response = (CPJSONObject)o;
                string sessionId = response.ResolveStringForKey("id");
                ulong partSize = (ulong)response.ResolveLongForKey("part_size");
                ulong startPosition = 0;
                // The session-creation request itself is passed as originalrequest, so cancelling
                // it stops the loop at the next UploadContinue check.
                UploadContinue(uploadFileId, requestWrapper, localFilePath, sessionId, startPosition, partSize, fileSize, uploadedParts, (Request)r, progress, success, errorHandler);
            }, delegate (RequestBase r, CloudError error) {
                if (errorHandler != null)
                {
                    errorHandler(error);
                }
            });
            request.FileName = fileName;
            request.FolderId = (remoteFolderId == null) ? "0" : BoxFile.ExtractItemId(remoteFolderId);
            request.FileSize = fileSize;
            requestWrapper.Request = request;
            return requestWrapper;
        }

        /// <summary>
        /// Runs before every part. It stops silently if the upload is no longer registered, in
        /// which case HasFileUpload cancels the session, or if the session-creation request was
        /// cancelled.
        /// </summary>
        private void UploadContinue(string uploadFileId, RequestWrapper requestWrapper, string localfilepath, string sessionid, ulong startPosition, ulong chunkSize, ulong filesize, CPList uploadedparts, Request originalrequest, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler)
        {
            if (HasFileUpload(uploadFileId, sessionid) == false || originalrequest.IsCanceled) 
            {
                return;
            }

            // Clamps the final part to the bytes left. With a 20-byte file and part_size 8, starts
            // at 0 and 8 send 8 bytes each. At 16, 16+8 is not below 20, so chunkSize becomes 4.
            // If the size is an exact multiple, such as 16, the last part keeps the full 8.
            if (startPosition + chunkSize < filesize)
            {
                UploadPart(uploadFileId, requestWrapper, localfilepath, sessionid, startPosition, chunkSize, filesize, uploadedparts, originalrequest, progress, success, errorHandler);
            }
            else
            {
                chunkSize = filesize - startPosition;
                UploadPart(uploadFileId, requestWrapper, localfilepath, sessionid, startPosition, chunkSize, filesize, uploadedparts, originalrequest, progress, success, errorHandler);
            }
        }

        /// <summary>
        /// Reads one slice of the local file and sends it as a session part. The success callback
        /// records the part, reports progress and then either continues or commits.
        /// </summary>
        private void UploadPart(string uploadFileId, RequestWrapper requestWrapper, string localFilePath, string sessionId, ulong startPosition, ulong chunkSize, ulong fileSize, CPList uploadedParts, Request originalRequest, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler)
        {
            if (HasFileUpload(uploadFileId, sessionId) == false) 
            {
                return;
            }

            BoxPartUploadSessionRequest request = new BoxPartUploadSessionRequest(TokenState, delegate (RequestBase r, object o) {
                CPJSONObject part = ((CPJSONObject)o).ResolveJSONForKey("part");
                string partId = part.ResolveStringForKey("part_id");
                ulong offset = (ulong)part.ResolveLongForKey("offset");
                ulong size = (ulong)part.ResolveLongForKey("size");
                string sha1 = part.ResolveStringForKey("sha1");
                // The part id, offset, size and sha1 returned by the server are stored for the
                // commit step.
                uploadedParts.Add(new UploadedPart(partId, offset, size, sha1));
                // The next offset uses the size the server reports for the part, not the requested
                // chunk size.
                ulong newStartPosition = startPosition + size;
                progress((long) newStartPosition, (long) fileSize);
                // Uses the chunk just sent to decide. In the 20-byte example, the part at 16 with
                // size 4 gives 16+4, which is not below 20, so UploadCommit runs. Earlier parts
                // loop back through UploadContinue.
                if (startPosition + chunkSize < fileSize)
                {
                    UploadContinue(uploadFileId, requestWrapper, localFilePath, sessionId, newStartPosition, chunkSize, fileSize, uploadedParts, originalRequest, progress, success, errorHandler);
                }
                else
                {
                    UploadCommit(uploadFileId, requestWrapper, localFilePath, sessionId, fileSize, uploadedParts, originalRequest, progress, success, errorHandler);
                }
            }, delegate (RequestBase r, CloudError error) {
                if (errorHandler != null)
                {
                    errorHandler(error);
                }
            }, delegate() {
                // This third callback cancels the Box upload session for this part request.
                CancelFileUpload(sessionId);
            });
            // Reads exactly chunkSize bytes starting at startPosition. A null read reports "Null
            // file data" and ends the chain without committing.
            byte[] data = (byte[])NativeFileUtility.ReadFile(localFilePath, (long)startPosition, (long)chunkSize);
            if (data == null)
            {
                Error("Null file data", errorHandler);
                return;
            }
            request.Data = data;
            request.SessionId = sessionId;
            request.RangeStart = startPosition;
            // The range end is inclusive. Bytes 16 to 19 of a 20-byte file give RangeStart 16 and
            // RangeEnd 16+4-1 = 19, with TotalSize 20.
            request.RangeEnd = startPosition + chunkSize - 1;
            request.TotalSize = fileSize;
			// Pointing the wrapper at the current part keeps the caller's handle on the active
			// stage before the request is run.
			requestWrapper.Request = request;
			ExecuteAndManage(request);
        }

        /// <summary>
        /// Final step of a chunked upload. It sends the session id, the local path and all recorded
        /// parts, and passes the resulting CloudFile to success. Like each part, it first rechecks
        /// that the upload is still registered.
        /// </summary>
        private void UploadCommit(string uploadFileId, RequestWrapper requestWrapper, string localFilePath, string sessionId, ulong fileSize, CPList uploadedParts, Request originalRequest, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler)
        {
            if (HasFileUpload(uploadFileId, sessionId) == false) 
            {
                return;
            }

            BoxCommitUploadSessionRequest request = new BoxCommitUploadSessionRequest(TokenState, delegate (RequestBase r, object o) {
                if (success != null)
                {
                    success((CloudFile)o);
                }
            }, delegate (RequestBase r, CloudError error) {
                if (errorHandler != null)
                {
                    errorHandler(error);
                }
            }, delegate() {
                CancelFileUpload(sessionId);
            });
            request.SessionId = sessionId;
            request.LocalFilePath = localFilePath;
            request.UploadedParts = uploadedParts;
			requestWrapper.Request = request;
			ExecuteAndManage(request);
        }

		/// <summary>
		/// Same size split as UploadFile, but the content replaces an existing remote file instead
		/// of creating one in a folder.
		/// </summary>
		public override Request OverwriteFile(string uploadFileId, string localFilePath, string remoteFileId, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler)
		{
            ulong fileSize = (ulong) NativeFileUtility.GetFileSize(localFilePath);
            if (fileSize > FILE_SIZE_LIMIT) {
                return OverwriteFileChunked(uploadFileId, localFilePath, remoteFileId, progress, success, errorHandler);
            }
            else {
				return OverwriteFileCommon(localFilePath, remoteFileId, progress, success, errorHandler);
            }
		}

        /// <summary>
        /// Sets FileId instead of a name and parent, which makes the same BoxUploadFileRequest
        /// replace that file's content.
        /// </summary>
        private Request OverwriteFileCommon(string localFilePath, string remoteFileId, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler)
        {
            BoxUploadFileRequest request = new BoxUploadFileRequest(TokenState, delegate (RequestBase r, object o) {
                if (success != null)
                {
                    success((CloudFile)o);
                }
            }, delegate (RequestBase r, CloudError error) {
                if (errorHandler != null)
                {
                    errorHandler(error);
                }
            }, delegate (RequestBase r, long bytes, long total) {
                progress(bytes, total);
            });
			request.FilePath = localFilePath;
			request.FileId = BoxFile.ExtractItemId(remoteFileId);
            return request;
        }

        /// <summary>
        /// Mirrors UploadFileChunked, except the session targets an existing file id rather than a
        /// folder and name. The part and commit steps that follow are the same UploadContinue
        /// chain.
        /// </summary>
        private Request OverwriteFileChunked(string uploadFileId, string localFilePath, string remoteFileId, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler)
        {
            RequestWrapper requestWrapper = new RequestWrapper();
            ulong fileSize = (ulong)NativeFileUtility.GetFileSize(localFilePath);
            CPList uploadedParts = new CPList();
            BoxCreateUploadSessionRequest request = new BoxCreateUploadSessionRequest(TokenState, delegate (RequestBase r, object o) {
                CPJSONObject response = (CPJSONObject)o;
                string sessionId = response.ResolveStringForKey("id");
                ulong partSize = response.ResolveULongForKey("part_size");
                ulong startPosition = 0;
                UploadContinue(uploadFileId, requestWrapper, localFilePath, sessionId, startPosition, partSize, fileSize, uploadedParts, (Request)r, progress, success, errorHandler);
            }, delegate (RequestBase r, CloudError error) {
                if (errorHandler != null)
                {
                    errorHandler(error);
                }
            });
            // The session is tied to the file being replaced, with the total byte count known in
            // advance.
            request.FileId = BoxFile.ExtractItemId(remoteFileId);
            request.FileSize = fileSize;
			requestWrapper.Request = request;
			return requestWrapper;
        }

        /// <summary>
        /// Wraps the inherited one-argument check. When the upload id is no longer registered, it
        /// also cancels the Box session so the server discards the partial upload, then returns
        /// false so the caller stops.
        /// </summary>
        private bool HasFileUpload(string uploadFileId, string sessionId)
        {
            if (HasFileUpload(uploadFileId) == false) {
                CancelFileUpload(sessionId);
                return false;
            }
            return true;
        }
		
		/// <summary>
		/// Sends the session cancel and runs it at once. Both callbacks are empty, so the outcome
		/// of the cancel is not reported.
		/// </summary>
		private void CancelFileUpload(string sessionId)
        {
			BoxCancelFileUploadRequest request = new BoxCancelFileUploadRequest(sessionId, TokenState, delegate (RequestBase r, object o) {
			}, delegate (RequestBase r, CloudError e) {
			});
            ExecuteAndManage(request);
        }

		/// <summary>
		/// Creates the folder under the given parent, or under root "0" when the parent is null.
		/// The new folder is returned as a CloudFile.
		/// </summary>
		public override Request CreateFolder(string newFolderName, string remoteParentFolderId, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
		{
			BoxCreateFolderRequest request = new BoxCreateFolderRequest(TokenState, delegate (RequestBase r, object o) {
					if (successHandler != null)
					{
						successHandler((CloudFile)o);
					}
				}, delegate (RequestBase r, CloudError error) {
					if (errorHandler != null)
					{
						errorHandler(error);
					}
				});
			request.Name = newFolderName;
			if (remoteParentFolderId == null)
			{
				request.ParentId = "0";
			}
			else
			{
				request.ParentId = BoxFile.ExtractItemId(remoteParentFolderId);
			}
            return request;
        }
		
		/// <summary>
		/// Three-step chain: fetch metadata, read the item's shared-link info without creating a
		/// link, then pick a URL. If the item has none, the URL is built from the nearest ancestor
		/// link.
		/// </summary>
		public override Request GetSharedLink(string fileId, StringBlock successHandler, CloudErrorBlock errorHandler)
		{
			return GetMetadata(fileId, delegate (CloudFile file) {
				GetSharedLink(file, false, delegate (CloudFile updatedFile) {
					ResolveSharedLink(updatedFile, successHandler, errorHandler);
				}, errorHandler);
			}, errorHandler);
		}

		/// <summary>
		/// Prefers the edit link and falls back to the view link. CheckSharedLinkCreated fills only
		/// SharedEditLink, so the view link comes from the metadata.
		/// </summary>
		private void ResolveSharedLink(CloudFile file, StringBlock successHandler, CloudErrorBlock errorHandler)
		{
			string url = (!CPStringUtility.IsNullOrEmpty(file.SharedEditLink)) ? file.SharedEditLink : file.SharedViewLink;
            if (CPStringUtility.IsNullOrEmpty(url) == false)
            {
				if (successHandler != null)
                {
                    successHandler(url);
                }
			}
            else
            {
                // When the item has no link, its ancestors are searched. A found ancestor link is
                // turned into a per-file URL by GetParentSharedLinkSuccess; otherwise the handler
                // gets null.
                Request parentRequest = GetParentSharedLink(file.PathIdentifier, delegate (string parentSharedLink) {
						GetParentSharedLinkSuccess(parentSharedLink, file, successHandler);
					}, errorHandler);
                ExecuteAndManage(parentRequest);
            }            
        }

        /// <summary>
        /// Resolves the parent of fileId through GetParentForFile, then checks that parent's
        /// shared_link. ResolveParentSharedLink may call this again, one level higher each time.
        /// </summary>
        public override Request GetParentSharedLink(string fileId, StringBlock successHandler, CloudErrorBlock errorHandler)
        {
            return GetParentForFile(fileId, delegate (CloudFile file) {
                    ResolveParentSharedLink((BoxFile)file, successHandler, errorHandler);
                }, errorHandler);
        }

		/// <summary>
		/// Returns the folder's own shared_link url when it is present and non-empty. Otherwise it
		/// climbs one more level or gives up.
		/// </summary>
		private void ResolveParentSharedLink(BoxFile file, StringBlock successHandler, CloudErrorBlock errorHandler)
        {
            string link = null;
			CPJSONObject sharedLink = file.ResolveJSONForKey("shared_link");
            if (sharedLink != null)
            {
                link = sharedLink.ResolveStringForKey("url");
            }
            if (CPStringUtility.IsNullOrEmpty(link) == false)
            {
                successHandler(link);
                return;
            }
			string path = file.PathIdentifier;
			string itemId = BoxFile.ExtractItemId(path);
            string parentPath = file.ParentPathIdentifier;
            string parentId = BoxFile.ExtractItemId(parentPath);
            // Stops climbing and reports null when either path is empty, when the parent path
            // equals the path, or when the item or its parent is root "0". This bounds the
            // recursion at the top of the tree.
            if (CPStringUtility.IsNullOrEmpty(path) || CPStringUtility.IsNullOrEmpty(parentPath) || (path == parentPath) || (itemId == "0") || (parentId == "0")) {
                successHandler(null);
            }
            else {
                // Passing this folder's own path makes the next lookup fetch its parent, moving
                // one level up the tree.
                Request parentRequest = GetParentSharedLink(path, successHandler, errorHandler);
                ExecuteAndManage(parentRequest);
            }
        }

        /// <summary>
        /// Builds a file URL under the ancestor's link. For a parent link "P" and item id "123",
        /// the result is "P/file/123". A null or empty parent link gives null.
        /// </summary>
        private void GetParentSharedLinkSuccess(string parentSharedLink, CloudFile file, StringBlock successHandler)
        {
            if (CPStringUtility.IsNullOrEmpty(parentSharedLink) == false)
            {
                string sharedLink = parentSharedLink + "/" + "file" + "/" + BoxFile.ExtractItemId(file.PathIdentifier);
                if (successHandler != null)
                {
                    successHandler(sharedLink);
                }
            }
            else
            {
                if (successHandler != null)
                {
                    successHandler(null);
                }
            }
        }
		
		/// <summary>
		/// Same chain as GetSharedLink, but with createSharedLink true, so a link is created when
		/// one is missing. The handler receives the updated CloudFile instead of a URL.
		/// </summary>
		public override Request CreateSharedLink(string fileId, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
		{
			return GetMetadata(fileId, delegate (CloudFile file) {
				GetSharedLink(file, true, successHandler, errorHandler);
			}, errorHandler);
		}

		/// <summary>
		/// Fetches the item's shared-link data. IsFolder chooses the file or folder form of the
		/// request, and the response is checked by CheckSharedLinkExists.
		/// </summary>
		private void GetSharedLink(CloudFile cloudFile, bool createSharedLink, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
		{
			BoxGetSharedLinkRequest request = new BoxGetSharedLinkRequest(cloudFile.IsFolder, TokenState, delegate (RequestBase r, object o) {
					CheckSharedLinkExists((CPJSONObject)o, cloudFile, createSharedLink, successHandler, errorHandler);
				}, delegate (RequestBase r, CloudError e) {
                    FailedSharedLink(e, errorHandler);
				});
			request.FileId = BoxFile.ExtractItemId(cloudFile.PathIdentifier);
			ExecuteAndManage(request);
		}

        /// <summary>
        /// First copies any existing URL onto the file. A new link is requested only when creation
        /// was asked for and either link field is still empty.
        /// </summary>
        private void CheckSharedLinkExists(CPJSONObject response, CloudFile cloudFile, bool createSharedLink, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
		{
			CheckSharedLinkCreated(response, cloudFile, delegate (CloudFile file) {
				// A file that has an edit link but no view link still triggers creation, because
				// the test uses OR on the two fields and then requires the create flag.
				if ((CPStringUtility.IsNullOrEmpty(file.SharedEditLink) || CPStringUtility.IsNullOrEmpty(file.SharedViewLink)) && createSharedLink) {
					Request sharedLinkRequest = CreateSharedLink(response, cloudFile, successHandler, errorHandler);
					ExecuteAndManage(sharedLinkRequest);
				}
				else {
					successHandler(file);
				}
			}, errorHandler);
		}

        /// <summary>
        /// Requests a shared link with access type "open" for the item. The response is checked
        /// again by CheckSharedLinkCreated, which puts the URL on the file.
        /// </summary>
        private Request CreateSharedLink(CPJSONObject response, CloudFile cloudFile, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
		{
			return new BoxCreateSharedLinkRequest(TokenState, delegate (RequestBase r, object o) {
					CheckSharedLinkCreated((CPJSONObject)o, cloudFile, successHandler, errorHandler);
				}, delegate (RequestBase r, CloudError e) {
                    FailedSharedLink(e, errorHandler);
				})
				{
					FileId = BoxFile.ExtractItemId(cloudFile.PathIdentifier),
					AccessType = "open",
					IsFolder = cloudFile.IsFolder
				};
        }

        /// <summary>
        /// Changes the CloudFile that was passed in, storing the URL in SharedEditLink only. A
        /// response without shared_link or url still calls the handler with the file unchanged.
        /// </summary>
        private void CheckSharedLinkCreated(CPJSONObject response, CloudFile cloudFile, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
        {
            CPJSONObject sharedLink = response.ResolveJSONForKey("shared_link");
            if (sharedLink != null)
            {
                string url = sharedLink.ResolveStringForKey("url");
                if (CPStringUtility.IsNullOrEmpty(url) == false)
                {
                    cloudFile.SharedEditLink = url;
                }
            }

            if (successHandler != null)
            {
                successHandler(cloudFile);
            }
        }

        /// <summary>
        /// Shared error path for both the link lookup and link creation requests.
        /// </summary>
        private void FailedSharedLink(CloudError error, CloudErrorBlock errorHandler)
        {
            if (errorHandler != null)
            {
                errorHandler(error);
            }
        }

        /// <summary>
        /// UploadFile and OverwriteFile compare against this with a strict greater-than.
        /// </summary>
        private static ulong FILE_SIZE_LIMIT = 52428800; // 50 * 1024 * 1024 (50 MB)

		/// <summary>
		/// Looks up metadata first, because folders and files need different delete requests.
		/// </summary>
		public override Request DeleteFile(string path, RequestSuccessBlock successHandler, CloudErrorBlock errorHandler)
		{
			return GetMetadata(path, delegate (CloudFile f) {
					PerformDeleteFile(path, f, successHandler, errorHandler);
				}, errorHandler);
		}

		private void PerformDeleteFile(string path, CloudFile f, RequestSuccessBlock successHandler, CloudErrorBlock errorHandler)
        {
            RequestErrorBlock requestErrorBlock = delegate (RequestBase r, CloudError e) {
                if (errorHandler != null)
                {
                    errorHandler(e);
                }
            };
            // Folders are deleted with Recursive set, so their contents go with them. Both
            // branches run the request here instead of returning it.
            if (f.IsFolder)
            {
                BoxDeleteFolderRequest request = new BoxDeleteFolderRequest(TokenState, successHandler, requestErrorBlock);
                request.FolderId = BoxFile.ExtractItemId(path);
                request.Recursive = true;
                ExecuteAndManage(request);
            }
            else
            {
                BoxDeleteFileRequest request = new BoxDeleteFileRequest(TokenState, successHandler, requestErrorBlock);
                request.FileId = BoxFile.ExtractItemId(path);
                ExecuteAndManage(request);
            }
		}

        public override Request DeleteFilePermanent(string fileId, RequestSuccessBlock successHandler, CloudErrorBlock errorHandler)
        {
            return null;
        }

        /// <summary>
        /// The raw result is cast to BoxAccountUserInfo before reaching the caller.
        /// </summary>
        public override Request GetAccountInfo(CloudAccountUserInfoBlock successHandler, CloudErrorBlock errorHandler)
		{
			return new BoxGetAccountInfo(TokenState, delegate (RequestBase r, object o) {
					if (successHandler != null)
					{
						successHandler((BoxAccountUserInfo)o);
					}
				}, delegate (RequestBase r, CloudError error) {
					if (errorHandler != null)
					{
						errorHandler(error);
					}
				});
		}

		public override bool CanAddFileInFolder(string fileId)
		{
			return true;
		}

		public override bool CanDeleteFile(string fileId)
		{
			return true;
		}

		/// <summary>
		/// Fetches the item's metadata, then the folder info of its parent. The parent folder
		/// reaches the handler as a BoxFile.
		/// </summary>
		public override Request GetParentForFile(string fileId, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
		{
			return GetMetadata(fileId, delegate (CloudFile o) {
					PerformGetParent((BoxFile)o, successHandler, errorHandler);
				}, errorHandler);
		}

		/// <summary>
		/// A null ParentId yields a null result rather than an error. ResolveParentSharedLink
		/// instead treats id "0" as the top of the tree.
		/// </summary>
		private void PerformGetParent(BoxFile file, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
        {
            string parentId = file.ParentId;
            if (parentId is null)
            {
                successHandler(null);
                return;
            }
            BoxGetFolderInfoRequest request = new BoxGetFolderInfoRequest(TokenState, delegate(RequestBase rp, object op) {
                    successHandler((BoxFile)op);
                }, delegate(RequestBase rp, CloudError error) {
                    errorHandler(error);
                });
            request.FolderId = parentId;
            ExecuteAndManage(request);
        }

        /// <summary>
        /// Searches one folder, or the root "0" when remoteFolderId is null, page by page. It
        /// reports a one-item list for the first match or an empty list when nothing matches.
        /// </summary>
        public override Request GetFileByName(string fileName, string remoteFolderId, CloudFilesBlock handler, CloudErrorBlock errorHandler)
        {
			RequestWrapper requestWrapper = new RequestWrapper();
            string folderId = "0";
			if (remoteFolderId is not null)
			{
				folderId = BoxFile.ExtractItemId(remoteFolderId);
			}
			Request request = GetFileByName(fileName, folderId, handler, errorHandler, null);
			requestWrapper.Request = request;
			return requestWrapper;
        }

        /// <summary>
        /// Each page checks its items and, when there is no match, builds and runs the request for
        /// the next page itself. Only the first page request is returned, placed inside the
        /// wrapper.
        /// </summary>
        private Request GetFileByName(string fileName, string remoteFolderId, CloudFilesBlock handler, CloudErrorBlock errorHandler, string pageMarker)
        {
            return new BoxGetFilesRequest(TokenState, false, delegate (RequestBase r, object o) {
                    // With no handler there is nothing to report, so no further pages are
                    // requested.
                    if (handler is null) 
                    {
                        return;
                    }
                    CPList items = (CPList)o;
                    for (int i = 0; i < items.Count; i++)
                    {
                        BoxFile file = (BoxFile)items[i];
                        // Names are compared with exact, case-sensitive Equals, and the first
                        // match on any page ends the search.
                        if (file.Name.Equals(fileName))
                        {
                            CPList files = new CPList();
                            files.Add(file);
                            handler(files);
                            return;
                        }
                    }
                    // The Marker read from the completed request is the continuation token. If it
                    // is null or empty, the last page has been seen.
                    string currentPageMarker = ((BoxGetFilesRequest)r).Marker;
                    bool noMorePages = currentPageMarker is null || currentPageMarker.Equals("");
                    if (noMorePages)
                    {
                        handler(new CPList());
                        return;
                    }
                    // The next page request is run here, and the wrapper still points at the first
                    // page's request.
                    Request request = GetFileByName(fileName, remoteFolderId, handler, errorHandler, currentPageMarker);
                    ExecuteAndManage(request);
                }, delegate(RequestBase r, CloudError error) {
                    if (errorHandler != null)
                    {
                        errorHandler(error);
                    }
                })
            {
                // Pages hold up to 1000 entries. The marker is null for the first page.
                Path = remoteFolderId,
                Limit = 1000,
                Marker = pageMarker
            };
        }

		/// <summary>
		/// The caller's error block is handed to the request directly, unlike most methods here,
		/// which wrap it.
		/// </summary>
		public override Request GetDownloadLink(string fileId, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
		{
			BoxDownloadLinkRequest request = new BoxDownloadLinkRequest(TokenState, successHandler, errorHandler);
			request.Path = BoxFile.ExtractItemId(fileId);
			return request;
		}
		
        /// <summary>
        /// Shared by CopyFile and MoveFile. Unlike most methods here, it runs the request itself as
        /// well as returning it. A null destination reports "Invalid destination" and returns null.
        /// </summary>
        private BoxFileRequest processFile(string fileId, string destinationPath, bool isFolder, CloudFileBlock successHandler, CloudErrorBlock errorHandler, bool copyFile) {
			if (destinationPath is null) 
			{
				Error("Invalid destination", errorHandler);
				return null;
			}
			// An empty destination is treated as the root folder "0".
			if (destinationPath == "") 
			{
				destinationPath = "0";
			}
			BoxFileRequest request;
			// A successful copy or move reports null, not the resulting file.
			RequestSuccessBlock success = delegate (RequestBase rb, object o) {
					successHandler(null);
				};
			RequestErrorBlock failure = delegate (RequestBase r, CloudError e) {
                    errorHandler(e);
                };

			if (copyFile) {
				request = new BoxCopyFileRequest(TokenState, success, failure);
			}
			else {
				request = new BoxMoveFileRequest(TokenState, success, failure);
			}

			request.isFolder = isFolder;
            request.FileId = BoxFile.ExtractItemId(fileId);
            request.DestinationPath = destinationPath;
            
            ExecuteAndManage(request);
            return request;
        }

        /// <summary>
        /// The item is treated as a folder only when filePath is exactly "folder"; every other
        /// value means a file.
        /// </summary>
        public override Request CopyFile(string fileId, string filePath, string destinationPath, ProgressFileBlock progress, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
		{
			bool isFolder = (filePath == "folder");
			return processFile(fileId, destinationPath, isFolder, successHandler, errorHandler, true);
		}

		public override Request MoveFile(string fileId, string filePath, string destinationPath, ProgressFileBlock progress, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
        {
			bool isFolder = (filePath == "folder");
			return processFile(fileId, destinationPath, isFolder, successHandler, errorHandler, false);
        }

		/// <summary>
		/// An owner gets permissions built from the item and the user's email. Any other user is
		/// looked up among the item's collaborations by user id.
		/// </summary>
		public override Request GetFilePermissions(string fileId, CloudFilePermissionsBlock successHandler, RequestErrorBlock errorHandler)
		{
			return new BoxGetMetadataRequest(TokenState, delegate (RequestBase r, object o) {
				BoxFile boxFile = (BoxFile)o;
				// Ownership is decided by comparing the item's OwnerId with the id of the
				// signed-in token's user.
				if (boxFile.OwnerId == TokenState.UserInfo.GetUserId()) {
                    successHandler(CreateBoxPermission(boxFile, TokenState.UserInfo.GetEmail()));
                } else {
					CheckForCollaboration(fileId, successHandler, errorHandler);
                }
			}, delegate (RequestBase r, CloudError e) {
                errorHandler(r, e);
                })
			{
				FileId = BoxFile.ExtractItemId(fileId),
                FileType = BoxFile.ExtractType(fileId)
			};
        }

		/// <summary>
		/// Fetches metadata, then lists every collaboration on the item. A separate BoxFileManager
		/// with the same context and token handles the collaboration step.
		/// </summary>
		public override Request GetFileMembersPermissions(string fileId, CloudFilePermissionsBlock successHandler, RequestErrorBlock errorHandler)
		{
			string email = TokenState.UserInfo.GetEmail();
			BoxFileManager fileManager = new BoxFileManager(ContextId, TokenState);
			return new BoxGetMetadataRequest(TokenState, delegate (RequestBase r, object o) {
				fileManager.GetMemberCollaborations((BoxFile)o, email, fileId, successHandler, errorHandler);
			}, delegate (RequestBase r, CloudError e) {
				errorHandler(r, e);
				
			})
			{
				FileId = BoxFile.ExtractItemId(fileId),
				FileType = BoxFile.ExtractType(fileId)
			};
		}

		/// <summary>
		/// The owner-based permission object is created only after the collaboration list arrives,
		/// and every collaborator is then added to it.
		/// </summary>
		private void GetMemberCollaborations(BoxFile file, string email, string fileId, CloudFilePermissionsBlock successHandler, RequestErrorBlock errorHandler)
		{
			BoxGetUserCollaborationRequest request = new BoxGetUserCollaborationRequest(BoxFile.ExtractItemId(fileId), BoxFile.ExtractType(fileId), TokenState,
				delegate (RequestBase r1, object o1) {
					GetMemberCollaborationsSuccess((CPList)o1, CreateBoxPermission(file, email), successHandler);
				}, delegate (RequestBase r1, CloudError e1) {
					errorHandler(r1, e1);
				});
			ExecuteAndManage(request);
		}

		/// <summary>
		/// Adds each collaboration entry as a member in list order before reporting the combined
		/// permissions once.
		/// </summary>
		private void GetMemberCollaborationsSuccess(CPList collaborations, BoxFilePermissions permissions, CloudFilePermissionsBlock successHandler)
		{
			for (int i = 0; i < collaborations.Count; i++)
			{
				permissions.SetCollaborationMember((BoxFileCollaborationPermissions)collaborations[i]);
			}
			successHandler(permissions);
		}

		/// <summary>
		/// Reports the current user's collaboration entry, or an empty one when the user is not
		/// found.
		/// </summary>
		private void CheckForCollaboration(string fileId, CloudFilePermissionsBlock successHandler, RequestErrorBlock errorHandler)
        {
			BoxGetUserCollaborationRequest request = new BoxGetUserCollaborationRequest(BoxFile.ExtractItemId(fileId), BoxFile.ExtractType(fileId), TokenState, 
                delegate (RequestBase r1, object o1) {
					CPList collaborations = (CPList)o1;
                    successHandler(CreateBoxCollaborationPermission(collaborations));
                }, delegate (RequestBase r1, CloudError e1) {
                    errorHandler(r1, e1);
                });
            ExecuteAndManage(request);
		}

        /// <summary>
        /// Returns the first collaboration whose UserId matches the token's user. With no match it
        /// returns one built from an empty JSON object, so the handler always gets an object.
        /// </summary>
        private BoxFileCollaborationPermissions CreateBoxCollaborationPermission(CPList collaborations)
        {
            string userId = TokenState.UserInfo.GetUserId();
            for (int i = 0; i < collaborations.Count; i++)
            {
                BoxFileCollaborationPermissions collabPermissions = (BoxFileCollaborationPermissions)collaborations[i];
                if (collabPermissions.UserId == userId) {
                    return collabPermissions;
                }
            }
            return new BoxFileCollaborationPermissions(new CPJSONObject());
        }

        private static BoxFilePermissions CreateBoxPermission(BoxFile boxFile, string userEmail)
        {
			return new BoxFilePermissions(boxFile, boxFile.OwnerId, userEmail);
        }

		/// <summary>
		/// Returns null, with no request, when the member or its PermissionKey is missing.
		/// Otherwise the key is the id of the collaboration to delete.
		/// </summary>
		public override Request DeleteFileMemberPermissions(string fileId, CloudFileMemberPermissions memberPermission, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
		{
			if (memberPermission == null || memberPermission.PermissionKey == null)
			{
				return null;
			}
			return DeletePermission(memberPermission.PermissionKey, successHandler, errorHandler);
		}

		/// <summary>
		/// Removes every collaboration that does not belong to the current user, leaving only the
		/// user's own entry.
		/// </summary>
		public override Request DeleteFilePermissions(string fileId, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
        {
			return new BoxGetUserCollaborationRequest(BoxFile.ExtractItemId(fileId), BoxFile.ExtractType(fileId), TokenState,
                delegate (RequestBase r, object o) {
                    CPList collaborations = (CPList)o;
                    string userId = TokenState.UserInfo.GetUserId();
                    for (int i = 0; i < collaborations.Count; i++)
                    {
                        BoxFileCollaborationPermissions collabPermissions = (BoxFileCollaborationPermissions)collaborations[i];
                        if (collabPermissions.UserId != userId) {
                            DeletePermission(collabPermissions);
                        }
                    }
                    // Success is reported once all deletes have been issued, without waiting for
                    // them. Each delete's own result is ignored.
                    successHandler(r, o);
                }, delegate (RequestBase r1, CloudError e1) {
                    errorHandler(r1, e1);
                });
        }

		private Request DeletePermission(string permissionId, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
		{
			return new BoxDeleteUserCollaborationRequest(permissionId, TokenState, successHandler, errorHandler);
		}

		/// <summary>
		/// Deletes one collaboration by its "id" field and runs the request at once. Both callbacks
		/// are empty.
		/// </summary>
		private void DeletePermission(BoxFileCollaborationPermissions permissions)
		{
			Request request = DeletePermission(permissions.ResolveStringForKey("id"), delegate (RequestBase r1, object o1) {
				}, delegate (RequestBase r1, CloudError e1) {
				});
			ExecuteAndManage(request);
		}

		/// <summary>
		/// Adds the grantee's user id as a collaborator on the item. The response is wrapped in
		/// BoxFilePermissions with the grantee's id and email before the success block is called.
		/// </summary>
		public override Request GrantPermissionsForFile(string fileId, TokenState granteeTokenState, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
		{
			return new BoxCreateCollaborationRequest(BoxFile.ExtractItemId(fileId), BoxFile.ExtractType(fileId), granteeTokenState.UserInfo.GetUserId(), TokenState, 
				delegate (RequestBase r, object o) {
					BoxFilePermissions permission = new BoxFilePermissions((CPJSONObject)o, granteeTokenState.UserInfo.GetUserId(), granteeTokenState.UserInfo.GetEmail());
					successHandler(r, permission);
				}, errorHandler);
		}

		public override bool SupportsFileUpload
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// A null error is never treated as expired. Otherwise a NeedsOAuthorize type or an HTTP
		/// 401 code counts as an expired token.
		/// </summary>
		public override bool HasExpiredToken(CloudError error)
		{
			if (error != null) {
				if (error.ErrorType == CloudErrorType.NeedsOAuthorize || error.ErrorCode == 401) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Matches a 404 code, or a lowercased message containing "not_found" or "trashed". For
		/// example, "Item_Trashed" becomes "item_trashed" and matches. A null error or empty
		/// message matches nothing.
		/// </summary>
		public override bool HasItemNotFoundError(CloudError error)
		{
			string errorMessage = (error != null && !CPStringUtility.IsNullOrEmpty(error.ErrorMessage)) ? error.ErrorMessage.ToLower() : "";
			if ((error != null && error.ErrorCode == 404) || errorMessage.Contains("not_found") || errorMessage.Contains("trashed"))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only the bare item id is passed to the request, along with the given link.
		/// </summary>
		public override Request DownloadFileFromLink(string fileId, string downloadLink, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
		{
			return new BoxDownloadFileFromLinkRequest(BoxFile.ExtractItemId(fileId), downloadLink, TokenState, successHandler, errorHandler);
		}
		
		/// <summary>
		/// Needs at least one character and rejects names containing "/", "\" or "|". For example,
		/// "report.txt" passes and "a|b" fails.
		/// </summary>
		public override bool HasValidFileName(string fileName)
		{
			if (CPStringUtility.IsNullOrEmpty(fileName))
			{
				return false;
			}
            return NativeStringUtility.RegexMatch("^[^/\\\\|]+$", fileName);
		}
	}
}
