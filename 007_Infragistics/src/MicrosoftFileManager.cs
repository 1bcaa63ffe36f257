
/*
 * Implements the cloud file manager contract against Microsoft Graph drive endpoints. It builds
 * provider-specific request objects and wires their success, error and progress callbacks to the
 * caller's blocks. Most public methods only construct and return a request for the caller to run.
 * Multi-step operations (chunked upload, parent lookup, lookup by name, shared-link creation and
 * bulk permission removal) start each follow-up request from inside a callback through
 * ExecuteAndManage. Incoming identifiers are reduced with MicrosoftFile.ExtractItemId, plus
 * ExtractOwnerUserId for permissions, before they reach a request. Requests are built from the
 * TokenState and ContextId kept by the base class.
 */
namespace Infragistics
{
	/// <summary>
	/// Capability queries such as sorting, paging, adding and deleting are answered with fixed
	/// values; only RequiresAuthentication depends on the current token, through its granted
	/// scopes.
	/// </summary>
	public class MicrosoftFileManager : CloudFileManager
	{
		public MicrosoftFileManager(string contextId, TokenState token)
			: base(contextId, token)
		{
		}

		/// <summary>
		/// Read scopes are kept in full resource-URL form and split on the single space, giving a
		/// two-item list.
		/// </summary>
		public override CPReadOnlyList GetReadFilesScope()
		{
			return ArrayUtility.ToList(NativeStringUtility.Split("https://graph.microsoft.com/User.Read https://graph.microsoft.com/Files.Read", " "));
		}

		/// <summary>
		/// Returns true if at least one requested scope is granted, not all of them; returns false
		/// if none match, and null when there is no token or no granted scope string can be found.
		/// </summary>
		public System.Nullable<bool> HasScope(Token token, CPReadOnlyList scope)
		{
			if (token == null)
			{
				return default(System.Nullable<bool>);
			}
			// Scopes are first read from the access token's scp claim; that claim holds bare
			// names, so the resource prefix must be stripped from requested scopes before
			// comparing.
			bool isJwtScope = true;
			string scopes = JWTDecoder.Decode(token.GetAccessToken()).Scp;
			if (CPStringUtility.IsNullOrEmpty(scopes))
			{
				isJwtScope = false;
				// Fallback: the token itself is read as a JSON object and its "scope" entry holds
				// full names, so requested scopes are compared unchanged; the cast requires Token
				// to be a CPJSONObject.
				scopes = ((CPJSONObject)(token)).ResolveStringForKey("scope");
				if (CPStringUtility.IsNullOrEmpty(scopes))
				{
					return default(System.Nullable<bool>);
				}
			}
			string[] grantedScopes = NativeStringUtility.Split(scopes, " ");
			// Returns on the first match, so the order of the requested list only affects how
			// early the loop stops.
			for (int i = 0; i < scope.Count; i++)
			{
				string requested = (string)(scope[i]);
				if (isJwtScope)
				{
					if (ArrayUtility.ArrayContains(NativeStringUtility.Replace(requested, "https://graph.microsoft.com/", ""), grantedScopes) > -1)
					{
						return NativeNullableUtility.WrapBool(true);
					}
				}
				else
				{
					if (ArrayUtility.ArrayContains(requested, grantedScopes) > -1)
					{
						return NativeNullableUtility.WrapBool(true);
					}
				}
			}
			return NativeNullableUtility.WrapBool(false);
		}

		/// <summary>
		/// Checks the share-link (read-write) scope rather than the read scope, so a token holding
		/// only read scopes still counts as needing authentication.
		/// </summary>
		public override bool RequiresAuthentication()
		{
			CPReadOnlyList scope = GetShareLinkScope();
			System.Nullable<bool> hasScope = HasScope(this.TokenState.Token, scope);
			// A null result counts as not granted: null maps to false, which is negated to true,
			// so authentication is required; only an explicit true returns false.
			return !((!NativeNullableUtility.IsNullBool(hasScope) ? NativeNullableUtility.UnwrapBool(hasScope) : false));
		}

		/// <summary>
		/// A single-item list; share-link operations need write access to the drive.
		/// </summary>
		public override CPReadOnlyList GetShareLinkScope()
		{
			return ArrayUtility.ToList(NativeStringUtility.Split("https://graph.microsoft.com/Files.ReadWrite", " "));
		}

		/// <summary>
		/// Only the four name and date orders are reported; Default and any other value return
		/// false.
		/// </summary>
		public override bool SupportsSortBy(CloudFileSortBy sortBy)
		{
			if (CloudFileSortBy.NameAsc == sortBy || CloudFileSortBy.NameDesc == sortBy || CloudFileSortBy.DateAsc == sortBy || CloudFileSortBy.DateDesc == sortBy)
			{
				return true;
			}
			return false;
		}

		public override bool SupportsPaging
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// A null folder object becomes a null folder id, which is passed down unchanged to the
		/// listing request.
		/// </summary>
		public override Request GetFilesFromCloudFolder(CloudFile file, CloudFilesBlock handler, CloudErrorBlock errorHandler)
		{
			return GetFilesInFolder((file == null ? null : file.PathIdentifier), handler, errorHandler);
		}

		public override Request GetFilesInFolder(string folder, CloudFilesBlock handler, CloudErrorBlock errorHandler)
		{
			return GetFilesInFolder(false, folder, handler, errorHandler);
		}

		public override Request GetFilesInFolder(bool foldersOnly, string folder, CloudFilesBlock handler, CloudErrorBlock errorHandler)
		{
			// The non-paged form: paging is off, no continuation link is set, and the default sort
			// is used.
			return GetFilesInFolder(foldersOnly, folder, false, null, CloudFileSortBy.Default, handler, errorHandler);
		}

		public override Request GetFilesInFolder(bool foldersOnly, string folder, bool isPagingEnabled, string nextToken, CloudFileSortBy sortBy, CloudFilesBlock handler, CloudErrorBlock errorHandler)
		{
			return GetFiles(foldersOnly, folder, isPagingEnabled, nextToken, sortBy, handler, errorHandler);
		}

		/// <summary>
		/// Builds a listing request but does not run it; the success callback casts the result to
		/// CPList before handing it to the caller.
		/// </summary>
		private Request GetFiles(bool getFoldersOnly, string folder, bool isPagingEnabled, string nextToken, CloudFileSortBy sortBy, CloudFilesBlock handler, CloudErrorBlock errorHandler)
		{
			var request = new MicrosoftGetFilesRequest(base.ContextId, isPagingEnabled, this.TokenState, new RequestSuccessBlock(delegate (RequestBase r, object o)
			{
				if (handler != null)
				{
					handler.Invoke((CPList)(o));
				}
			}), new RequestErrorBlock(delegate (RequestBase r, CloudError error)
			{
				if (errorHandler != null)
				{
					errorHandler.Invoke(error);
				}
			}));
			// The folder argument may carry more than an item id, so only the extracted item id
			// becomes the request path.
			request.Path = MicrosoftFile.ExtractItemId(folder);
			request.FoldersOnly = getFoldersOnly;
			// Sort order and continuation link are applied only in paged mode; otherwise they keep
			// the request's own defaults, and a nextToken passed without paging is ignored.
			if (isPagingEnabled)
			{
				request.SortBy = sortBy;
				request.NextLink = nextToken;
			}
			return request;
		}

		/// <summary>
		/// The mime type is not used by this provider; the call simply forwards to the
		/// progress/downloaded overload.
		/// </summary>
		public override Request DownloadFile(string file, string mimeType, ProgressFileBlock handler, FileDownloadedBlock downloadHandler, CloudErrorBlock errorHandler)
		{
			return DownloadFile(file, handler, downloadHandler, errorHandler);
		}

		/// <summary>
		/// Adapts a plain downloaded callback to the if-modified form, forwarding only the local
		/// path and dropping the modified flag and version tag.
		/// </summary>
		public override Request DownloadFile(string file, ProgressFileBlock progress, FileDownloadedBlock downloaded, CloudErrorBlock errorHandler)
		{
			return DownloadFile(file, null, null, progress,
				new FileDownloadedIfModifiedBlock(delegate (bool m, string f, string v)
				{
					if (downloaded != null)
					{
						downloaded.Invoke(f);
					}
				})
			, errorHandler);
		}

		/// <summary>
		/// With lastVersion passed as LastETag, the outcome is reported through success in one of
		/// two ways: (false, null, null) from the request's success callback when the server says
		/// not modified, or (true, path, new ETag) from the file-downloaded callback otherwise.
		/// </summary>
		public override Request DownloadFile(string file, string lastVersion, string exportType, ProgressFileBlock progress, FileDownloadedIfModifiedBlock success, CloudErrorBlock errorHandler)
		{
			var request = new MicrosoftDownloadFileRequest(base.ContextId, this.TokenState, new RequestSuccessBlock(delegate (RequestBase r, object s)
			{
				if (success == null)
				{
					return;
				}
				// When NotModified is false, this block does nothing, because the modified case is
				// reported from the file-downloaded block with the saved path.
				if ((((MicrosoftDownloadFileRequest)(r)).NotModified))
				{
					success?.Invoke(false, null, null);
				}
			}), new RequestErrorBlock(delegate (RequestBase r, CloudError error)
				{
					if (errorHandler != null)
					{
						errorHandler.Invoke(error);
					}
				})
				, new SessionRequestProgressUpdateBlock(delegate (RequestBase r, long bytes, long total)
				{
					if (progress != null)
					{
						progress.Invoke(bytes, total);
					}
				})
				, new SessionRequestFileDownloadedBlock(delegate (RequestBase r, string f)
				{
					if (success == null)
					{
						return;
					}
					var downloadRequest = (MicrosoftDownloadFileRequest)(r);
					// Guards against reporting twice: a not-modified response has already been
					// reported by the success block.
					if ((!(downloadRequest.NotModified)))
					{
						success?.Invoke(true, f, downloadRequest.ETag);
					}
				})
				)
			{
				GetFileData = false
			};
			// Sets the user from the file identifier when needed, then the item id path and the
			// version tag for the conditional download.
			request.SetUserIfNeeded(file);
			request.Path = MicrosoftFile.ExtractItemId(file);
			request.LastETag = lastVersion;
			return request;
		}

		/// <summary>
		/// Unlike DownloadFile, this sets GetFileData to true and hands the caller's success block
		/// straight to the request, so the caller receives the raw success result.
		/// </summary>
		public override Request DownloadFileData(string file, ProgressFileBlock progressHandler, RequestSuccessBlock successHandler, FileDownloadedBlock downloadHandler, CloudErrorBlock errorHandler)
		{
			var request = new MicrosoftDownloadFileRequest(base.ContextId, this.TokenState, successHandler, new RequestErrorBlock(delegate (RequestBase r, CloudError error)
			{
				if (errorHandler != null)
				{
					errorHandler.Invoke(error);
				}
			}), new SessionRequestProgressUpdateBlock(delegate (RequestBase r, long bytes, long total)
			{
				if (progressHandler != null)
				{
					progressHandler.Invoke(bytes, total);
				}
			}), new SessionRequestFileDownloadedBlock(delegate (RequestBase r, string f)
			{
				if (downloadHandler != null)
				{
					downloadHandler.Invoke(f);
				}
			}))
			{
				GetFileData = true
			};
			request.SetUserIfNeeded(file);
			request.Path = MicrosoftFile.ExtractItemId(file);
			return request;
		}

		/// <summary>
		/// Resumable upload: this request creates an upload session, and its success callback reads
		/// "uploadUrl" from the response and starts the chunk loop at offset 0.
		/// </summary>
		private Request UploadFileInternal(string uploadFileId, string localFilePath, string path, string conflictBehavior, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler)
		{
			var requestWrapper = new RequestWrapper();
			var request = new MicrosoftCreateUploadSessionRequest(base.ContextId,
					this.TokenState,
					new RequestSuccessBlock(delegate (RequestBase r, object o)
					{
						string uploadUrl = ((CPJSONObject)(o)).ResolveStringForKey("uploadUrl");
						UploadChunk(uploadFileId, requestWrapper, localFilePath, uploadUrl, 0L, progress, success, errorHandler);
					}),
					new RequestErrorBlock(delegate (RequestBase r, CloudError error)
					{
						if (errorHandler != null)
						{
							errorHandler.Invoke(error);
						}
					})
				);
			request.Path = path;
			request.ConflictBehavior = conflictBehavior;
			// The wrapper is returned instead of the request. Each chunk later replaces its
			// Request, so the one object handed back always points at the current step of the
			// upload.
			requestWrapper.Request = request;
			return requestWrapper;
		}

		/// <summary>
		/// Sends one chunk starting at startPosition. When the server asks for more, the next chunk
		/// is sent from the success callback, so chunks go strictly one after another.
		/// </summary>
		private void UploadChunk(string uploadFileId, RequestWrapper requestWrapper, string file, string uploadUrl, long startPosition, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler)
		{
			// When the upload id no longer passes the base check, the session is cancelled on the
			// server and the loop stops without calling any handler.
			if ((!(HasFileUpload(uploadFileId, uploadUrl))))
			{
				return;
			}
			long totalSize = NativeFileUtility.GetFileSize(file);
			// The last chunk shrinks to the remaining bytes. Example: a 3,000,000-byte file is
			// sent as 0..1310719, then 1310720..2621439, and last 2621440..2999999, because
			// 2621440 + 1310720 goes past the total.
			int chunkSize = CHUNK_SIZE;
			if (totalSize < startPosition + CHUNK_SIZE)
			{
				chunkSize = (int)(totalSize - startPosition);
			}
			System.Array data = NativeFileUtility.ReadFile(file, startPosition, chunkSize);
			// A failed read ends the upload with an error and leaves the session open.
			if (data == null)
			{
				Error("Null file data", errorHandler);
				return;
			}
			// A zero-length read sends nothing and calls no handler.
			if (NativeRequestUtility.Utility().GetNativeDataSize(data) > 0)
			{
				var chunkRequest = new MicrosoftUploadDataChunkRequest(base.ContextId, this.TokenState, new RequestSuccessBlock(delegate (RequestBase r, object o)
				{
					var response = (CPJSONObject)(o);
					if (response.ContainsKey("nextExpectedRanges"))
					{
						// The next offset advances by the bytes actually read, not by CHUNK_SIZE,
						// and progress is reported as bytes sent so far over the file size.
						var nextPosition = startPosition + NativeRequestUtility.Utility().GetNativeDataSize(data);
						progress.Invoke(nextPosition, totalSize);
						UploadChunk(uploadFileId, requestWrapper, file, uploadUrl, nextPosition, progress, success, errorHandler);
					}
					else if (response.ContainsKey("file"))
					{
						// A "file" key means the server has put the item together; it is wrapped
						// with the signed-in user's id and the token's additional identifier.
						success.Invoke(new MicrosoftFile(response, base.TokenState.UserInfo.GetUserId(), base.TokenState.AdditionalIdentifier));
					}
					else
					{
						// A response with neither key is treated as a failure of the whole upload.
						Error("The file was not created neither a next range was requested", errorHandler);
					}
				}), new RequestErrorBlock(delegate (RequestBase r, CloudError error)
				{
					if (errorHandler != null)
					{
						errorHandler.Invoke(error);
					}
				}), new ExecutionBlock(delegate ()
				{
					// The chunk request is given a block that cancels the session at uploadUrl;
					// the Content-Range end is inclusive, so it is start + size - 1.
					CancelFileUpload(uploadUrl);
				}), uploadUrl, startPosition, startPosition + NativeRequestUtility.Utility().GetNativeDataSize(data) - 1, totalSize, data);
				// Point the caller's wrapper at this chunk before it runs.
				requestWrapper.Request = chunkRequest;
				ExecuteAndManage(chunkRequest);
			}
		}

		/// <summary>
		/// Wraps the base check so that a missing upload id also cancels the server-side session.
		/// </summary>
		protected bool HasFileUpload(string uploadFileId, string uploadUrl)
		{
			if (!HasFileUpload(uploadFileId))
			{
				CancelFileUpload(uploadUrl);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Runs right away with empty callbacks, so the result of the cancel request is ignored in
		/// both success and error cases.
		/// </summary>
		protected void CancelFileUpload(string uploadUrl)
		{
			var request = new MicrosoftCancelFileUploadRequest(base.ContextId
				, uploadUrl
				, this.TokenState
				, new RequestSuccessBlock((r, o) => { })
				, new RequestErrorBlock((r, e) => { })
			);
			ExecuteAndManage(request);
		}

		/// <summary>
		/// The provider type comes from the token state rather than a constant, so one class serves
		/// any Microsoft provider value stored there.
		/// </summary>
		public override CloudProviderType GetProviderType()
		{
			return this.TokenState.Provider;
		}

		/// <summary>
		/// Lookup by item id; the request's success result is passed on as a CloudFile.
		/// </summary>
		public override Request GetMetadata(string path, CloudFileBlock handler, CloudErrorBlock errorHandler)
		{
			var request = new MicrosoftGetMetadataRequest(base.ContextId, this.TokenState, new RequestSuccessBlock(delegate (RequestBase r, object o)
			{
				if (handler != null)
				{
					handler.Invoke((CloudFile)(o));
				}
			}), new RequestErrorBlock(delegate (RequestBase r, CloudError error)
			{
				if (errorHandler != null)
				{
					errorHandler.Invoke(error);
				}
			}));
			request.SetUserIfNeeded(path);
			// The user is set from the raw path before the path is reduced to its item id.
			request.FileId = MicrosoftFile.ExtractItemId(path);
			return request;
		}

		/// <summary>
		/// Builds, but does not run, a text search; the result list is passed on as CPList.
		/// </summary>
		public override Request SearchFiles(string searchText, CloudFilesBlock handler, CloudErrorBlock errorHandler)
		{
			return new MicrosoftSearchFilesRequest(base.ContextId, this.TokenState, new RequestSuccessBlock(delegate (RequestBase r, object o)
			{
				if (handler != null)
				{
					handler.Invoke((CPList)(o));
				}
			}), new RequestErrorBlock(delegate (RequestBase r, CloudError error)
			{
				if (errorHandler != null)
				{
					errorHandler.Invoke(error);
				}
			}))
			{
				Query = searchText
			};
		}

		/// <summary>
		/// Only the query's Text is used; other SearchQuery fields have no effect here.
		/// </summary>
		public override Request SearchFilesWithQuery(SearchQuery searchQuery, CloudFilesBlock handler, CloudErrorBlock errorHandler)
		{
			return new MicrosoftSearchFilesRequest(base.ContextId, this.TokenState, new RequestSuccessBlock(delegate (RequestBase r, object o)
			{
				if (handler != null)
				{
					handler.Invoke((CPList)(o));
				}
			}), new RequestErrorBlock(delegate (RequestBase r, CloudError error)
			{
				if (errorHandler != null)
				{
					errorHandler.Invoke(error);
				}
			}))
			{
				Query = searchQuery.Text
			};
		}

		/// <summary>
		/// Text search is the only capability reported, matching the two search methods above.
		/// </summary>
		public static SearchCapabilities[] GetSearchCapabilities()
		{
			return new SearchCapabilities[1] {
		  SearchCapabilities.SearchByText
	  };
		}

		public static bool HasDropCapability()
		{
			return true;
		}

		/// <summary>
		/// The parent id is passed as given, without ExtractItemId, unlike most paths in this
		/// class.
		/// </summary>
		public override Request CreateFolder(string newFolderName, string remoteParentFolderId, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
		{
			var requestWrapper = new RequestWrapper();
			var request = new MicrosoftCreateFolderRequest(base.ContextId, this.TokenState, new RequestSuccessBlock(delegate (RequestBase r, object o)
			{
				if (successHandler != null)
				{
					successHandler.Invoke((CloudFile)(o));
				}
			}), new RequestErrorBlock(delegate (RequestBase r, CloudError error)
			{
				if (errorHandler != null)
				{
					errorHandler.Invoke(error);
				}
			}));
			request.NewFolderName = newFolderName;
			request.Path = remoteParentFolderId;
			requestWrapper.Request = request;
			return requestWrapper;
		}

		/// <summary>
		/// Not run here; the item id is extracted from the given path and the caller's success
		/// block receives the raw result.
		/// </summary>
		public override Request DeleteFile(string path, RequestSuccessBlock successHandler, CloudErrorBlock errorHandler)
		{
			return new MicrosoftDeleteDriveItemRequest(base.ContextId, this.TokenState, successHandler, new RequestErrorBlock(delegate (RequestBase re, CloudError e)
			{
				if (errorHandler != null)
				{
					errorHandler.Invoke(e);
				}
			}))
			{
				ItemId = MicrosoftFile.ExtractItemId(path)
			};
		}

		public override Request DeleteFilePermanent(string fileId, RequestSuccessBlock successHandler, CloudErrorBlock errorHandler)
		{
			// unsupported
			return null;
		}

		public override Request GetAccountInfo(CloudAccountUserInfoBlock successHandler, CloudErrorBlock errorHandler)
		{
			return new MicrosoftGetAccountInfo(base.ContextId, this.TokenState, new RequestSuccessBlock(delegate (RequestBase r, object o)
			{
				if (successHandler != null)
				{
					successHandler.Invoke((CloudAccountUserInfo)(o));
				}
			}), new RequestErrorBlock(delegate (RequestBase r, CloudError e)
			{
				if (errorHandler != null)
				{
					errorHandler.Invoke(e);
				}
			}));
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
		/// Two steps: fetch the file's metadata, then, inside that callback, fetch the parent's
		/// metadata. The returned request covers only the first step.
		/// </summary>
		public override Request GetParentForFile(string fileId, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
		{
			return GetMetadata(fileId, new CloudFileBlock(
				delegate (CloudFile cloudFile)
				{
					GetParentFile(cloudFile, successHandler, errorHandler);
					return;
				}
			), errorHandler);
		}

		private void GetParentFile(CloudFile file, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
		{
			var parentId = ((MicrosoftFile)(file)).ParentPathIdentifier;
			// An item with no parent reference, such as a drive root, is reported as success with
			// a null file rather than as an error.
			if (CPStringUtility.IsNullOrEmpty(parentId))
			{
				if (successHandler != null)
				{
					successHandler.Invoke(null);
				}
			}
			else
			{
				var request = GetMetadata(parentId, successHandler, errorHandler);
				ExecuteAndManage(request);
			}
		}

		/// <summary>
		/// First lists the folder's children with paging enabled but no continuation link, so only
		/// the first page returned is searched; matching happens in GetFilesByNameSuccess.
		/// </summary>
		public override Request GetFileByName(string fileName, string remoteFolderId, CloudFilesBlock handler, CloudErrorBlock errorHandler)
		{
			return new MicrosoftGetFilesRequest(base.ContextId, true, this.TokenState, new RequestSuccessBlock(delegate (RequestBase r, object o)
			{
				GetFilesByNameSuccess(fileName, remoteFolderId, handler, errorHandler, (CPList)(o));
			}), new RequestErrorBlock(delegate (RequestBase r, CloudError error)
			{
				HandleFileError(error, handler, errorHandler);
			}))
			{
				Path = MicrosoftFile.ExtractItemId(remoteFolderId)
			};
		}

		/// <summary>
		/// Nothing is done at all when handler is null, not even the path fallback.
		/// </summary>
		private void GetFilesByNameSuccess(string fileName, string remoteFolderId, CloudFilesBlock handler, CloudErrorBlock errorHandler, CPList files)
		{
			if (handler != null)
			{
				var matches = new CPList();
				long count = files.Count;
				for (int i = 0; i < count; i++)
				{
					MicrosoftFile file = (MicrosoftFile)(files[i]);
					// Names are compared case-insensitively; example: "Report.DOCX" matches a
					// request for "report.docx".
					if (CPStringUtility.AreStringsEqual(file.Name.ToLower(), fileName.ToLower()))
					{
						matches.Add(file);
					}
				}
				// No match on the listed page falls back to a lookup by path, which can also find
				// items beyond that page.
				if (matches.Count == 0)
				{
					GetFileByPath(fileName, remoteFolderId, handler, errorHandler);
				}
				else
				{
					handler.Invoke(matches);
				}
			}
		}

		/// <summary>
		/// With a folder id, the folder's metadata is fetched first to build a relative path;
		/// without one, the name is looked up directly as a path.
		/// </summary>
		public void GetFileByPath(string fileName, string remoteFolderId, CloudFilesBlock handler, CloudErrorBlock errorHandler)
		{
			if (!CPStringUtility.IsNullOrEmpty(remoteFolderId))
			{
				var successBlock = new CloudFileBlock(delegate (CloudFile o)
				{
					GetFileByPathSuccess((MicrosoftFile)(o), fileName, handler, errorHandler);
				});

				var errorBlock = new CloudErrorBlock(delegate (CloudError e)
				{
					HandleFileError(e, handler, errorHandler);
				});

				var request = GetMetadata(
					remoteFolderId,
					successBlock,
					errorBlock
				);
				ExecuteAndManage(request);
			}
			else
			{
				GetFileByPath(fileName, handler, errorHandler);
			}
		}

		/// <summary>
		/// Maps not-found (404) to an empty result list so that callers see "no file" rather than
		/// an error; every other error goes to errorHandler.
		/// </summary>
		private void HandleFileError(CloudError e, CloudFilesBlock handler, CloudErrorBlock errorHandler)
		{
			if (e.ErrorCode == 404)
			{
				if (handler != null)
				{
					handler.Invoke(new CPList());
				}
			}
			else
			{
				if (errorHandler != null)
				{
					errorHandler.Invoke(e);
				}
			}
		}

		/// <summary>
		/// A null folder yields an empty result instead of a lookup.
		/// </summary>
		private void GetFileByPathSuccess(MicrosoftFile file, string fileName, CloudFilesBlock handler, CloudErrorBlock errorHandler)
		{
			if (file != null)
			{
				// Only the folder's own name is used, so the path resolves relative to the drive
				// root. Example: folder "Reports" and file "q1.xlsx" give "Reports/q1.xlsx".
				string path = file.Name + "/" + fileName;
				GetFileByPath(path, handler, errorHandler);
			}
			else
			{
				if (handler != null)
				{
					handler.Invoke(new CPList());
				}
			}
		}

		/// <summary>
		/// Runs a metadata lookup by relative path and wraps the single result in a one-item list
		/// to fit the list callback.
		/// </summary>
		private void GetFileByPath(string filePath, CloudFilesBlock handler, CloudErrorBlock errorHandler)
		{
			var request = new MicrosoftGetMetadataRequest(base.ContextId, this.TokenState, new RequestSuccessBlock(delegate (RequestBase r, object o)
			{
				if (handler != null)
				{
					var files = new CPList();
					files.Add(o);
					handler.Invoke(files);
				}
			}), new RequestErrorBlock(delegate (RequestBase r, CloudError e)
				{
					HandleFileError(e, handler, errorHandler);
				}));

			// A leading slash is dropped before encoding. Example: "/Docs/a.txt" becomes
			// "Docs/a.txt".
			if (NativeStringUtility.StartsWith(filePath, "/"))
			{
				filePath = NativeStringUtility.Substring(filePath, 1, filePath.Length - 1);
			}
			request.FilePath = NativeStringUtility.EncodeURIPath(filePath);
			ExecuteAndManage(request);
		}

		/// <summary>
		/// The caller's blocks are passed straight through; only the item id part of fileId is
		/// used.
		/// </summary>
		public override Request GetDownloadLink(string fileId, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
		{
			return new MicrosoftDownloadLinkRequest(base.ContextId, this.TokenState, successHandler, errorHandler)
			{
				Path = MicrosoftFile.ExtractItemId(fileId)
			};
		}

		/// <summary>
		/// Downloads through a sharing URL, with no item id needed, by using the shares endpoint
		/// and asking the server to redeem the link if necessary.
		/// </summary>
		public IRequest DownloadFromLink(string contextId, string sharedLink, FileDownloadedBlock fileDownloadedHandler, CloudErrorBlock errorHandler)
		{
			string str = NativeRequestUtility.Utility().Base64Encode(sharedLink);
			// Turns the base64 form into an unpadded URL-safe form with a "u!" prefix. Example:
			// "ab+/c=" becomes "u!ab-_c".
			var shareId = "u!" + NativeStringUtility.Replace(NativeStringUtility.Replace(NativeStringUtility.Replace(str, "=", ""), "/", "_"), "+", "-");
			return MicrosoftRequestBase.CreateBuilder(contextId, this.TokenState)
				.AppendStringToURL("/shares/")
				.AppendStringToURL(shareId)
				.AppendStringToURL("/driveItem/content")
				.AddHeader("Prefer", "redeemSharingLinkIfNecessary")
				.SetFileDownloadedHandler(fileDownloadedHandler)
				.SetErrorHandler(errorHandler)
				.Build();
		}

		/// <summary>
		/// Shared builder for copy and move. An empty or null destination reports "Invalid
		/// destination" and returns null, and no request is built.
		/// </summary>
		private MicrosoftFileRequest processFile(string fileId, string driveId, string destinationPath, bool copy, CloudFileBlock success, CloudErrorBlock errorHandler)
		{
			if (((destinationPath == null) || (destinationPath.Length == 0)))
			{
				Error("Invalid destination", errorHandler);
				return null;
			}

			// On success the caller gets null instead of the resulting file.
			RequestSuccessBlock successBlock = new RequestSuccessBlock(delegate (RequestBase rb, object o)
				{
					success.Invoke(null);
				});

			RequestErrorBlock errorBlock = new RequestErrorBlock(delegate (RequestBase rb, CloudError e)
				{
					errorHandler.Invoke(e);
				});

			MicrosoftFileRequest request;

			// Only a copy carries a destination drive id; a move leaves driveId unused.
			if (copy)
			{
				request = new MicrosoftCopyFileRequest(base.ContextId, this.TokenState, successBlock, errorBlock);
				((MicrosoftCopyFileRequest)(request)).DestinationDriveId = driveId;
			}
			else
			{
				request = new MicrosoftMoveFileRequest(base.ContextId, this.TokenState, successBlock, errorBlock);
			}
			request.ItemId = MicrosoftFile.ExtractItemId(fileId);
			request.DestinationPath = MicrosoftFile.ExtractItemId(destinationPath);
			return request;
		}

		/// <summary>
		/// The filePath argument is passed on as the destination drive id. Unlike most methods
		/// here, the request is run before it is returned, and progress is not used.
		/// </summary>
		public override Request CopyFile(string fileId, string filePath, string destinationPath, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler)
		{
			MicrosoftFileRequest request = processFile(fileId, filePath, destinationPath, true, success, errorHandler);
			ExecuteAndManage(request);
			return request;
		}

		public override Request MoveFile(string fileId, string filePath, string destinationPath, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler)
		{

			MicrosoftFileRequest request = processFile(fileId, filePath, destinationPath, false, success, errorHandler);
			ExecuteAndManage(request);
			return request;
		}

		/// <summary>
		/// The owner user id and the item id are both taken from fileId, so permissions are read in
		/// the owner's drive.
		/// </summary>
		public override Request GetFilePermissions(string fileId, CloudFilePermissionsBlock successHandler, RequestErrorBlock errorHandler)
		{
			return new MicrosoftItemPermissionsRequest(base.ContextId, this.TokenState, new RequestSuccessBlock(delegate (RequestBase r, object o)
			{
				successHandler.Invoke((CloudFilePermissions)(o));
			}), errorHandler)
			{
				User = MicrosoftFile.ExtractOwnerUserId(fileId),
				ItemId = MicrosoftFile.ExtractItemId(fileId)
			};
		}

		/// <summary>
		/// Same request as GetFilePermissions; the result is only cast to MicrosoftItemPermissions
		/// before it is passed on.
		/// </summary>
		public override Request GetFileMembersPermissions(string fileId, CloudFilePermissionsBlock successHandler, RequestErrorBlock errorHandler)
		{
			return GetFilePermissions(fileId, new CloudFilePermissionsBlock(delegate (CloudFilePermissions p)
			{
				successHandler.Invoke((MicrosoftItemPermissions)(p));
			}), errorHandler);
		}

		/// <summary>
		/// Returns null without building a request when there is no member or no permission key.
		/// </summary>
		public override Request DeleteFileMemberPermissions(string fileId, CloudFileMemberPermissions memberPermission, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
		{
			if ((memberPermission == null) || (memberPermission.PermissionKey == null))
			{
				return null;
			}
			string ownerUserId = MicrosoftFile.ExtractOwnerUserId(fileId);
			string itemId = MicrosoftFile.ExtractItemId(fileId);
			return DeletePermission(successHandler, errorHandler, ownerUserId, itemId, memberPermission.PermissionKey);
		}

		/// <summary>
		/// Reads all permissions, then deletes every one not held by the owner. The caller's
		/// success block runs with the permissions response right after those delete requests are
		/// handed to ExecuteAndManage.
		/// </summary>
		public override Request DeleteFilePermissions(string fileId, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
		{
			string ownerUserId = MicrosoftFile.ExtractOwnerUserId(fileId);
			string itemId = MicrosoftFile.ExtractItemId(fileId);
			return new MicrosoftItemPermissionsRequest(base.ContextId, this.TokenState, new RequestSuccessBlock(delegate (RequestBase r, object o)
			{
				DeleteFilePermissionsSuccess((MicrosoftItemPermissions)(o), ownerUserId, itemId, errorHandler);
				successHandler.Invoke(r, o);
			}), errorHandler)
			{
				User = ownerUserId,
				ItemId = itemId
			};
		}

		/// <summary>
		/// Each permission whose grantedTo/user/id value differs from the owner id gets its own
		/// delete request; results reach only errorHandler, since no success block is passed.
		/// </summary>
		private void DeleteFilePermissionsSuccess(MicrosoftItemPermissions itemPermissions, string ownerUserId, string itemId, RequestErrorBlock errorHandler)
		{
			for (int i = 0; i < itemPermissions.Permissions.Count; i++)
			{
				CPJSONObject permission = CPJSONObject.CreateFromJSONObject(itemPermissions.Permissions[i]);
				CPList keyPath = new CPList();
				keyPath.Add("grantedTo");
				keyPath.Add("user");
				keyPath.Add("id");
				if (permission.ResolveStringForKeyPath(keyPath) != ownerUserId)
				{
					DeletePermission(null, errorHandler, ownerUserId, itemId, permission);
				}
			}
		}

		/// <summary>
		/// Builds, but does not run, a delete for one permission id in the owner's drive.
		/// </summary>
		private Request DeletePermission(RequestSuccessBlock successHandler, RequestErrorBlock errorHandler, string ownerUserId, string itemId, string permissionId)
		{
			return new MicrosoftDeleteItemPermissionsRequest(base.ContextId, permissionId, this.TokenState, successHandler, errorHandler)
			{
				User = ownerUserId,
				ItemId = itemId
			};
		}

		/// <summary>
		/// Reads the permission's "id" entry and runs the delete at once.
		/// </summary>
		private void DeletePermission(RequestSuccessBlock successHandler, RequestErrorBlock errorHandler, string ownerUserId, string itemId, CPJSONObject permission)
		{
			Request request = DeletePermission(successHandler, errorHandler, ownerUserId, itemId, permission.ResolveStringForKey("id"));
			ExecuteAndManage(request);
		}

		public override Request GrantPermissionsForFile(string fileId, TokenState granteeTokenState, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
		{
			// A grantee without user info or email is rejected at once through errorHandler with a
			// null request, and null is returned; errorHandler must therefore be non-null here.
			if (((granteeTokenState.UserInfo == null) || (granteeTokenState.UserInfo.GetEmail() == null)))
			{
				errorHandler.Invoke(
					null,
					new CloudError
					{
						ErrorMessage = "Missing user information from Microsoft."
					}
				);
				return null;
			}
			return GetFileMetaData(fileId,
				new CloudFileBlock(delegate (CloudFile f)
				{
					GrantPermissions(f, granteeTokenState, successHandler, errorHandler);
				}),
				new CloudErrorBlock(delegate (CloudError e)
				{
					if (errorHandler != null)
					{
						errorHandler.Invoke(null, e);
					}
				})
			);
		}

		/// <summary>
		/// Grants write access to the grantee's email address. The success result is wrapped
		/// together with the grantee's email, display name and user id.
		/// </summary>
		private void GrantPermissions(CloudFile file, TokenState granteeTokenState, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
		{
			var request = new MicrosoftItemAddPermissionsRequest(base.ContextId, this.TokenState, new RequestSuccessBlock(delegate (RequestBase r, object o)
			{
				successHandler.Invoke(r, new MicrosoftItemPermissions((CPJSONObject)(o), granteeTokenState.UserInfo.GetEmail(), granteeTokenState.UserInfo.GetDisplayName(), granteeTokenState.UserInfo.GetUserId()));
			}), errorHandler);
			request.ItemId = MicrosoftFile.ExtractItemId(file.PathIdentifier);
			request.AddRole(MicrosoftRole.Write);
			request.AddEmailRecipient(granteeTokenState.UserInfo.GetEmail());
			CPList keyPath = new CPList();
			keyPath.Add("parentReference");
			keyPath.Add("driveType");
			// The drive type is read from the file's parentReference; the cast requires the
			// CloudFile to be a CPJSONObject.
			string driveType = ((CPJSONObject)(file)).ResolveStringForKeyPath(keyPath);
			// Personal drives send an invitation and do not require sign-in; any other or missing
			// drive type, e.g. "business", requires sign-in and sends no invitation.
			bool isPersonal = !(CPStringUtility.IsNullOrEmpty(driveType)) && driveType.Equals("personal");
			request.SendInvitation = isPersonal;
			request.RequireSignIn = !(isPersonal);
			ExecuteAndManage(request);
		}

		/// <summary>
		/// Uses the item's anonymous link if the permissions list already has one; otherwise
		/// ResolveSharedLink creates new links.
		/// </summary>
		public override Request GetSharedLink(string fileId, StringBlock successHandler, CloudErrorBlock errorHandler)
		{
			return GetFilePermissions(fileId, new CloudFilePermissionsBlock(delegate (CloudFilePermissions permissions)
			{
				ResolveSharedLink(((MicrosoftItemPermissions)(permissions)).AnonymousLink, fileId, successHandler, errorHandler);
			}), new RequestErrorBlock(delegate (RequestBase r, CloudError e)
			{
				if (errorHandler != null)
				{
					errorHandler.Invoke(e);
				}
			}));
		}

		private void ResolveSharedLink(string sharedLink, string fileId, StringBlock successHandler, CloudErrorBlock errorHandler)
		{
			// An existing anonymous link is returned as is; a new link is created only when none
			// exists yet.
			if (CPStringUtility.IsNullOrEmpty(sharedLink))
			{
				Request request = CreateSharedLink(fileId, new CloudFileBlock(delegate (CloudFile updatedFile)
				{
					if (successHandler != null)
					{
						// The edit link is preferred; the view link is used only when no edit link
						// was set.
						successHandler.Invoke(!(CPStringUtility.IsNullOrEmpty(updatedFile.SharedEditLink)) ? updatedFile.SharedEditLink : updatedFile.SharedViewLink);
					}
				}), errorHandler);
				ExecuteAndManage(request);
			}
			else
			{
				if (successHandler != null)
				{
					successHandler.Invoke(sharedLink);
				}
			}
		}

		/// <summary>
		/// Reports the anonymous link as found, possibly null or empty, and never creates a new
		/// one.
		/// </summary>
		public override Request GetParentSharedLink(string fileId, StringBlock successHandler, CloudErrorBlock errorHandler)
		{
			return GetFilePermissions(fileId, new CloudFilePermissionsBlock(delegate (CloudFilePermissions permissions)
			{
				if (successHandler != null)
				{
					successHandler.Invoke(((MicrosoftItemPermissions)(permissions)).AnonymousLink);
				}
			}), new RequestErrorBlock(delegate (RequestBase r, CloudError e)
			{
				if (errorHandler != null)
				{
					errorHandler.Invoke(e);
				}
			}));
		}

		/// <summary>
		/// A chain of four requests: metadata, then an edit link, then a view link, after which the
		/// updated file goes to successHandler.
		/// </summary>
		public override Request CreateSharedLink(string fileId, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
		{
			return GetFileMetaData(fileId,
				new CloudFileBlock(delegate (CloudFile file)
				{
					CreateSharedLinkForFile(file, successHandler, errorHandler);
				}),
				errorHandler
			);
		}

		private void CreateSharedLinkForFile(CloudFile file, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
		{
			var request = new MicrosoftGetSharedLinkRequest(base.ContextId, this.TokenState, new RequestSuccessBlock(delegate (RequestBase r, object o)
			{
				SuccessfulSharedEditLink((CPJSONObject)(o), file, successHandler, errorHandler);
			}), new RequestErrorBlock(delegate (RequestBase r, CloudError e)
			{
				FailedSharedLinks(e, errorHandler);
			}));
			request.Path = MicrosoftFile.ExtractItemId(file.PathIdentifier);
			// The edit link is requested first; its success leads on to the view-link request.
			request.PermissionType = "edit";
			ExecuteAndManage(request);
		}

		/// <summary>
		/// The edit link's webUrl is stored on the same CloudFile object that is later handed to
		/// the caller.
		/// </summary>
		private void SuccessfulSharedEditLink(CPJSONObject response, CloudFile cloudFile, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
		{
			CPJSONObject link = response.ResolveJSONForKey("link");
			cloudFile.SharedEditLink = link.ResolveStringForKey("webUrl");
			Request request = GenerateViewSharedLink(cloudFile, successHandler, errorHandler);
			ExecuteAndManage(request);
		}

		private Request GenerateViewSharedLink(CloudFile cloudFile, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
		{
			return new MicrosoftGetSharedLinkRequest(base.ContextId, this.TokenState, new RequestSuccessBlock(delegate (RequestBase r, object o)
			{
				SuccessfulSharedLinks((CPJSONObject)(o), cloudFile, successHandler);
			}), new RequestErrorBlock(delegate (RequestBase r, CloudError e)
			{
				FailedSharedLinks(e, errorHandler);
			}))
			{
				Path = MicrosoftFile.ExtractItemId(cloudFile.PathIdentifier),
				PermissionType = "view"
			};
		}

		/// <summary>
		/// The view link is stored only when a handler exists, since the file object is used only
		/// to report back.
		/// </summary>
		private void SuccessfulSharedLinks(CPJSONObject response, CloudFile cloudFile, CloudFileBlock successHandler)
		{
			if (successHandler != null)
			{
				CPJSONObject link = response.ResolveJSONForKey("link");
				cloudFile.SharedViewLink = link.ResolveStringForKey("webUrl");
				successHandler.Invoke(cloudFile);
			}
		}

		private void FailedSharedLinks(CloudError error, CloudErrorBlock errorHandler)
		{
			if (errorHandler != null)
			{
				errorHandler.Invoke(error);
			}
		}

		/// <summary>
		/// Only errors of type NeedsOAuthorize count: any 401, or a 403 whose message contains
		/// "authorization needed" in any case. Example: 403 "Forbidden" returns false.
		/// </summary>
		public override bool HasExpiredToken(CloudError error)
		{
			if (error != null)
			{
				string message = !(CPStringUtility.IsNullOrEmpty(error.ErrorMessage)) ? error.ErrorMessage.ToLower() : "";
				if (error.ErrorType == CloudErrorType.NeedsOAuthorize)
				{
					if (error.ErrorCode == 401)
					{
						return true;
					}
					if (error.ErrorCode == 403 && NativeStringUtility.Contains(message, "Authorization needed".ToLower()))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// True for a 404 code or for a message containing "itemnotfound" in any case, whatever the
		/// code; a null error gives an empty message and returns false.
		/// </summary>
		public override bool HasItemNotFoundError(CloudError error)
		{
			string message = error != null && !(CPStringUtility.IsNullOrEmpty(error.ErrorMessage)) ? error.ErrorMessage.ToLower() : "";

			if (((error != null) && error.ErrorCode == 404) || NativeStringUtility.Contains(message, "itemnotfound"))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Builds, but does not run, a download from an already resolved link; the fileId argument
		/// is not used.
		/// </summary>
		public override Request DownloadFileFromLink(string fileId, string downloadLink, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
		{
			return new MicrosoftDownloadFileFromLinkRequest(base.ContextId, downloadLink, this.TokenState, successHandler, errorHandler);
		}

		/// <summary>
		/// Single-request upload used for empty files; the given path is used as is.
		/// </summary>
		private Request SimpleUploadRequest(string path, CloudFileBlock success, CloudErrorBlock errorHandler)
		{
			return new MicrosoftFileSimpleUploadRequest(base.ContextId, this.TokenState, new RequestSuccessBlock(delegate (RequestBase r, object o)
			{
				SimpleUploadRequestSuccess((CPJSONObject)(o), success, errorHandler);
			}), new RequestErrorBlock(delegate (RequestBase r, CloudError error)
			{
				if (errorHandler != null)
				{
					errorHandler.Invoke(error);
				}
			}))
			{
				Path = path
			};
		}

		/// <summary>
		/// A successful response without a "file" key is still reported as an error.
		/// </summary>
		private void SimpleUploadRequestSuccess(CPJSONObject json, CloudFileBlock success, CloudErrorBlock errorHandler)
		{
			if (json.ContainsKey("file"))
			{
				success.Invoke(new MicrosoftFile(json, this.TokenState.UserInfo.GetUserId(), this.TokenState.AdditionalIdentifier));
			}
			else
			{
				Error("Response returned successfully, but error creating file", errorHandler);
			}
		}

		/// <summary>
		/// Upload chunk size in bytes, used by UploadChunk; a file larger than this needs more than
		/// one chunk request.
		/// </summary>
		private static readonly int CHUNK_SIZE = 1310720;

		/// <summary>
		/// Empty or null names are invalid.
		/// </summary>
		public override bool HasValidFileName(string fileName)
		{
			if (CPStringUtility.IsNullOrEmpty(fileName))
			{
				return false;
			}
			// Rejects any name containing ", *, :, <, >, ?, /, \ or |. Example: "a:b.txt" fails,
			// "report.txt" passes.
			return NativeStringUtility.RegexMatch("^[^\"*:<>?/\\\\|]+$", fileName);
		}

		public override Request OverwriteFile(string uploadFileId, string localFilePath, string remoteFileId, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler)
		{
			string path;
			// Non-empty files use a resumable session that replaces the existing item; empty files
			// use a simple upload addressed by item id alone.
			if (NativeFileUtility.GetFileSize(localFilePath) > 0)
			{
				path = "drive/items/" + MicrosoftFile.ExtractItemId(remoteFileId);
				return UploadFileInternal(uploadFileId, localFilePath, path, "replace", progress, success, errorHandler);
			}
			else
			{
				string itemId = MicrosoftFile.ExtractItemId(remoteFileId);
				return SimpleUploadRequest(itemId, success, errorHandler);
			}
		}

		public override Request UploadFile(string uploadFileId, string fileName, string localFilePath, string remoteFolderId, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler)
		{
			string path;
			if (NativeFileUtility.GetFileSize(localFilePath) > 0)
			{
				// The path addresses the target by parent plus encoded name, with the conflict
				// rule "fail", so an existing item of the same name is not overwritten. Example: a
				// null folder gives "drive/root:/" + name + ":".
				path = (remoteFolderId == null ? "drive/root" : "drive/items/" + MicrosoftFile.ExtractItemId(remoteFolderId)) + ":/" + NativeStringUtility.EncodeURIPathSegment(fileName) + ":";
				return UploadFileInternal(uploadFileId, localFilePath, path, "fail", progress, success, errorHandler);
			}
			// Empty files skip the session and use the shorter "root" or item-id form of the same
			// name-based address.
			string simplePath = (remoteFolderId == null ? "root" : MicrosoftFile.ExtractItemId(remoteFolderId)) + ":/" + NativeStringUtility.EncodeURIPathSegment(fileName) + ":";
			return SimpleUploadRequest(simplePath, success, errorHandler);
		}
	}
}
