/*
 * Cloud file manager for the Infragistics web proxy provider that supports only listing. Every
 * GetFilesInFolder overload ends in an InfragisticsGetFilesInFolder request whose success block
 * passes the file list on. The support checks all report false, and the other operations return
 * null instead of a request.
 */
using System;

namespace Infragistics
{
	public class InfragisticsWebCloudFileManager : CloudFileManager
	{
		private ProviderInfragisticsWebProxy _ownerProvider;
		
		/// <summary>
		/// The base gets null as its second argument; the owning provider is kept separately and
		/// exposed through OwnerProvider.
		/// </summary>
		public InfragisticsWebCloudFileManager(string contextId, ProviderInfragisticsWebProxy provider)
			: base(contextId, null)
		{
			_ownerProvider = provider;
		}
		
		public ProviderInfragisticsWebProxy OwnerProvider { get { return _ownerProvider; } }

		#region supports check methods

		public override Boolean SupportsSortBy(CloudFileSortBy sortBy)
		{
			// Sorting is reported unsupported for every key, which matches the listing overload
			// that ignores sortBy.
			return false;
		}

		public override Boolean CanAddFileInFolder(string fileId)
		{
			// Adding and, below, deleting are refused for every file id.
			return false;
		}

		public override Boolean CanDeleteFile(string fileId)
		{
			return false;
		}

		#endregion

		#region supported methods

		public override Request CopyFile(string fileId, string filePath, string destinationPath, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler)
		{
			// Like each operation here that returns null, copying yields no Request and calls
			// neither the success nor the error block, so callers must check for null.
			return null;
		}

		public override Request CreateFolder(string newFolderName, string remoteParentFolderId, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
		{
            return null;
		}

		public override Request GetSharedLink(string fileId, StringBlock successHandler, CloudErrorBlock errorHandler)
		{
			return null;
		}

		public override Request GetParentSharedLink(string fileId, StringBlock successHandler, CloudErrorBlock errorHandler)
		{
            return null;
		}

		public override Request CreateSharedLink(string fileId, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
		{
			return null;
		}

		public override Request DeleteFile(string fileId, RequestSuccessBlock successHandler, CloudErrorBlock errorHandler)
		{
			return null;
		}

		public override Request DeleteFilePermanent(string fileId, RequestSuccessBlock successHandler, CloudErrorBlock errorHandler)
		{
			return null;
		}

		public override Request DownloadFile(string file, ProgressFileBlock handler, FileDownloadedBlock downloadHandler, CloudErrorBlock errorHandler)
		{
			return null;
		}

		public override Request DownloadFile(string file, string mimeType, ProgressFileBlock handler, FileDownloadedBlock downloadHandler, CloudErrorBlock errorHandler)
		{
			return null;
		}

		public override Request GetAccountInfo(CloudAccountUserInfoBlock successHandler, CloudErrorBlock errorHandler)
		{
            // Account info is not fetched; the null return means no request and no callback.
            return null;
		}

        public override Request GetDownloadLink(string fileId, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
        {
            return null;
        }

		public override Request GetFileByName(string fileName, string remoteFolderId, CloudFilesBlock handler, CloudErrorBlock errorHandler)
		{
			return null;
		}

		public override Request GetFilePermissions(string fileId, CloudFilePermissionsBlock successHandler, RequestErrorBlock errorHandler)
		{
            return null;
		}

		public override Request GetFileMembersPermissions(string fileId, CloudFilePermissionsBlock successHandler, RequestErrorBlock errorHandler)
		{
            return null;
		}

		public override Request DeleteFileMemberPermissions(string fileId, CloudFileMemberPermissions memberPermissions, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
		{
            return null;
		}

		public override Request DeleteFilePermissions(string fileId, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
		{
			return null;
		}

		public override Request GetFilesFromCloudFolder(CloudFile file, CloudFilesBlock handler, CloudErrorBlock errorHandler)
		{
            // A null file is passed on as a null folder id.
            return GetFilesInFolder(file == null ? null : file.PathIdentifier, handler, errorHandler);
		}

		public override Request GetFilesInFolder(string folder, CloudFilesBlock handler, CloudErrorBlock errorHandler)
		{
            // Lists files and folders alike, since foldersOnly is false.
            return this.GetFilesInFolder(false, folder, handler, errorHandler);
		}
		public override Request GetFilesInFolder(bool foldersOnly, string folder, CloudFilesBlock handler, CloudErrorBlock errorHandler)
		{
            return this.GetFiles(foldersOnly, folder, handler, errorHandler);
		}
		public override Request GetFilesInFolder(bool foldersOnly, string folder, bool isPagingEnabled, string nextToken, CloudFileSortBy sortBy, CloudFilesBlock handler, CloudErrorBlock errorHandler)
		{
            // Paging, the next-page token and the sort order are ignored, so the result is the
            // same single listing as the shorter overload.
            return this.GetFiles(foldersOnly, folder, handler, errorHandler);
		}

        private Request GetFiles(bool getFoldersOnly, string folder, CloudFilesBlock handler, CloudErrorBlock errorHandler)
        {
            // Builds the request and returns it; nothing in this method sends it. Success casts
            // the result to CPList, which is what InfragisticsGetFilesInFolder produces, and each
            // callback is skipped when its handler is null.
            return new InfragisticsGetFilesInFolder(
                this.ContextId,
                folder,
                new RequestSuccessBlock((r, o) =>
                {
                    if (handler != null)
                    {
                        handler((CPList)o);
                    }
                }),
                new RequestErrorBlock((r, e) =>
                {
                    if (errorHandler != null)
                    {
                        errorHandler(e);
                    }
                }))
            { FoldersOnly = getFoldersOnly };
        }


		public override Request GetMetadata(string path, CloudFileBlock handler, CloudErrorBlock errorHandler)
		{
            return null;
		}

		public override Request GetParentForFile(string fileId, CloudFileBlock successHandler, CloudErrorBlock errorHandler)
		{
			return null;
		}

		public override CloudProviderType GetProviderType()
		{
			// The provider type is fixed as Infragistics.
			return CloudProviderType.Infragistics;
        }

		public override Request GrantPermissionsForFile(string fileId, TokenState granteeTokenState, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
		{
            // Permission grants return null, like the permission queries above.
            return null;
		}

		public override Request MoveFile(string fileId, string filePath, string destinationPath, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler)
		{
			// Moving, overwriting, searching and uploading below also return null without calling
			// any handler.
			return null;
		}

		public override Request OverwriteFile(string uploadFileId, string localFilePath, string remoteFileId, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler)
		{
			return null;
		}

		public override Request SearchFiles(string searchText, CloudFilesBlock handler, CloudErrorBlock errorHandler)
		{
			return null;
		}

		public override Request UploadFile(string uploadFileId, string fileName, string localFilePath, string remoteFolderId, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler)
		{
			// Upload is not supported, and the local file at localFilePath is never read.
			return null;
		}

		#endregion
	}
}
