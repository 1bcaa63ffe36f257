using System;
using System.IO;

namespace Infragistics
{
    /// <summary>
    /// Base for provider file managers; subclasses supply the provider-specific requests, and this
    /// class keeps the context id, token state, the set of in-flight upload ids and a lazily
    /// created request manager shared by requests it executes itself.
    /// </summary>
    public abstract class CloudFileManager {
	    private TokenState _state;
	    private ProvideCredentialsBlock _credentialsProvider;

            string _contextId;
	    /// <summary>
	    /// Null whenever no upload is registered; InitializeFileUpload creates it and
	    /// FinalizeFileUpload drops it again once the last id is removed, so every reader must
	    /// check for null first.
	    /// </summary>
	    CPList _uploadFileIds;

	    /// <summary>
	    /// Created on the first ExecuteAndManage call with the context id as it is at that moment,
	    /// then reused for every later request of this manager.
	    /// </summary>
	    SimpleRequestManager _reqManager;

        /// <summary>
        /// Specifies if the implementer supports the specified sort by
        /// </summary>
        /// <param name="sortBy">The sort by</param>
        /// <returns>True if sort by is supported, otherwise false</returns>
        public abstract bool SupportsSortBy(CloudFileSortBy sortBy);
	
        /// <summary>
        /// Gets all the files in the specified folder
        /// </summary>
        /// <param name="folder">The folder to retrieve the files from</param>
        /// <param name="handler">The handler to be invoked once the request is completed</param>
        /// <param name="errorHandler">The handler to be invoked when the request fails</param>
        /// <returns>The request executed</returns>
        public abstract Request GetFilesInFolder(string folder, CloudFilesBlock handler, CloudErrorBlock errorHandler);
        
        /// <summary>
        /// Gets all the folders that are available in the specified folder
        /// </summary>
        /// <param name="foldersOnly">True to retrieve only folders, otherwise false</param>
        /// <param name="folder">The folder path to retrieve the data from</param>
        /// <param name="handler">The handler to invoke when the request is done</param>
        /// <param name="errorHandler">The handler to invoke if the request fails</param>
        /// <returns>The request that was executed</returns>
        public abstract Request GetFilesInFolder(bool foldersOnly, string folder, CloudFilesBlock handler, CloudErrorBlock errorHandler);

        /// <summary>
        /// Gets all the folders that are in the specified folder
        /// </summary>
        /// <param name="foldersOnly">True to get folders only, otherwise false</param>
        /// <param name="folder">The folder path to get the folders from</param>
        /// <param name="nextToken">The next token use to get the next set of folders</param>
        /// <param name="sortBy">The sort option</param>
        /// <param name="handler">The handler to be invoked once the request is completed</param>
        /// <param name="errorHandler">The handler to be invoked when the request fails</param>
        /// <returns>The request that is executed</returns>
        public abstract Request GetFilesInFolder(bool foldersOnly, string folder, bool isPagingEnabled, String nextToken, CloudFileSortBy sortBy, CloudFilesBlock handler, CloudErrorBlock errorHandler);

        /// <summary>
        /// Gets files in a cloud foldder
        /// </summary>
        /// <param name="file">The folder cloud file</param>
        /// <param name="handler">The handler to be invoked once the reqeust is done</param>
        /// <param name="errorHandler">The handler to be invoked if the request fails</param>
        /// <returns>The request that was executed</returns>
        public abstract Request GetFilesFromCloudFolder(CloudFile file, CloudFilesBlock handler, CloudErrorBlock errorHandler);

        /// <summary>
        /// Gets the metadata from the specified path
        /// </summary>
        /// <param name="path">The path to get the metadata from</param>
        /// <param name="handler">The handler to be invoked once the reqeust is done</param>
        /// <param name="errorHandler">The handler to be invoked if the request fails</param>
        /// <returns>The request that was executed</returns>
        public abstract Request GetMetadata(string path, CloudFileBlock handler, CloudErrorBlock errorHandler);

        /// <summary>
        /// Downloads the file from the specified path
        /// </summary>
        /// <param name="file">The path to download the file from</param>
     	/// <param name="handler">The handler to be invoked once the request is done</param>
        /// <param name="downloadHandler">The handler that will be invoked once the download is completed</param>
        /// <param name="errorHandler">The handler to be invoked if the request fails</param>
        /// <returns>The request that was executed</returns>
        public abstract Request DownloadFile(string file, ProgressFileBlock handler, FileDownloadedBlock downloadHandler, CloudErrorBlock errorHandler);

        /// <summary>
        /// Downloads the specified file and then converts it to the specified format
        /// </summary>
        /// <param name="file">The file to download</param>
        /// <param name="mimeType">The mime type to convert the file to after the download</param>
        /// <param name="handler">The handler to raise while the file is being converted and downloaded</param>
        /// <param name="downloadHandler">The handler to raise when the download is completed</param>
        /// <param name="errorHandler">The handler to raise if the request fais</param>
        /// <returns>The request that is executed</returns>
        public abstract Request DownloadFile(string file, string mimeType, ProgressFileBlock handler, FileDownloadedBlock downloadHandler, CloudErrorBlock errorHandler);

        /// <summary>
        /// Gets the cloud provider type
        /// </summary>
        /// <returns>The provider type</returns>
        public abstract CloudProviderType GetProviderType();

        /// <summary>
        /// Searches for the files with the specified search text
        /// </summary>
        /// <param name="searchText">The text to search for</param>
        /// <param name="handler">The handler to be invoked once the reqeust is done</param>
        /// <param name="errorHandler">The handler to be invoked if the request fails</param>
        /// <returns>The request that was executed</returns>
        public abstract Request SearchFiles(string searchText, CloudFilesBlock handler, CloudErrorBlock errorHandler);

        /// <summary>
        /// Uploads the file to the cloud and creates a new one
        /// </summary>
        /// <param name="uploadFileId">The unique id of the file to upload</param>
        /// <param name="fileName">The name of the file to upload</param>
        /// <param name="localFilePath">The path to the local file to upload</param>
        /// <param name="remoteFolderId">The remote path to the file</param>
        /// <param name="progress">The handler that will gent updates during the upload</param>
        /// <param name="success">The handler to be invoked once the upload of the file is completed</param>
        /// <param name="errorHandler">The handler to be invoked once the upload fails</param>
        /// <returns>The request that was executed</returns>
        public abstract Request UploadFile(string uploadFileId, string fileName, string localFilePath, string remoteFolderId, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler);

        /// <summary>
        /// Overwrites the specified file with another one
        /// </summary>
        /// <param name="uploadFileId">The unique id of the file to upload</param>
        /// <param name="localFilePath">The path to the local file to upload</param>
        /// <param name="remoteFileId">The id of file to overwrite</param>
        /// <param name="progress">The handler that will gent updates during the upload</param>
        /// <param name="success">The handler to be invoked once the upload of the file is completed</param>
        /// <param name="errorHandler">The handler to be invoked once the upload fails</param>
        /// <returns>The request that was executed</returns>
        public abstract Request OverwriteFile(string uploadFileId, string localFilePath, string remoteFileId, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler);

        /// <summary>
        /// Copies the file to the specified destination
        /// </summary>
        /// <param name="fileId">The unique id of the file to copy</param>
        /// <param name="filePath">The path of the file to copy</param>
        /// <param name="destinationPath">The path to copy the file to</param>
        /// <param name="progress">The hanlder that get progress updates during the copy</param>
        /// <param name="success">The handler invoked if the copy process is successful</param>
        /// <param name="errorHandler">The handler invoked if the request fails</param>
        /// <returns>The request executed</returns>
        public abstract Request CopyFile(string fileId, string filePath, string destinationPath, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler);

        /// <summary>
        /// Moves the file to the specified destination
        /// </summary>
        /// <param name="fileId">The unique id of the file to move</param>
        /// <param name="filePath">The path of the file to move</param>
        /// <param name="destinationPath">The path to move the file to</param>
        /// <param name="success">The handler invoked if that is successful</param>
        /// <param name="progress">The hanlder that get progress updates during the move</param>
        /// <param name="errorHandler">The handler invoked if the request fails</param>
        /// <returns>The request executed</returns>
        public abstract Request MoveFile(string fileId, string filePath, string destinationPath, ProgressFileBlock progress, CloudFileBlock success, CloudErrorBlock errorHandler);

        /// <summary>
        /// Cretes a new folder with the specified name
        /// </summary>
        /// <param name="newFolderName">The name of the new folder</param>
        /// <param name="remoteParentFolderId">The parent folder id of the new folder</param>
        /// <param name="successHandler">The handler invoked if the request is successful</param>
        /// <param name="errorHandler">The handler invoked if the request fails</param>
        /// <returns>The request that was executed</returns>
        public abstract Request CreateFolder(string newFolderName, string remoteParentFolderId, CloudFileBlock successHandler, CloudErrorBlock errorHandler);

        /// <summary>
        /// Delete the file with the specified file id
        /// </summary>
        /// <param name="fileId">The id of the file</param>
        /// <param name="successHandler">The handler invoked if the request is successful</param>
        /// <param name="errorHandler">The handler invoked if the request fails</param>
        /// <returns>The request that was executed</returns>
        public abstract Request DeleteFile(string fileId, RequestSuccessBlock successHandler, CloudErrorBlock errorHandler);

        /// <summary>
        /// Deletes the file and bypasses the trash
        /// </summary>
        /// <param name="fileId">The id of the file</param>
        /// <param name="successHandler">The handler invoked if the request is successful</param>
        /// <param name="errorHandler">The handler invoked if the request fails</param>
        /// <returns>The request executed</returns>
        public abstract Request DeleteFilePermanent(string fileId, RequestSuccessBlock successHandler, CloudErrorBlock errorHandler);

        /// <summary>
        /// Gets the account info for the user
        /// </summary>
        /// <param name="successHandler">The handler invoked if the request is successful</param>
        /// <param name="errorHandler">The handler invoked if the request fails</param>
        /// <returns>The request executed</returns>
        public abstract Request GetAccountInfo(CloudAccountUserInfoBlock successHandler, CloudErrorBlock errorHandler);

        /// <summary>
        /// Checks if the user has right to add file to the folder with the specified id
        /// </summary>
        /// <param name="fileId">The id of the file</param>
        /// <returns>True if the user can add file, otherwise false</returns>
        public abstract bool CanAddFileInFolder(string fileId);

        /// <summary>
        /// Checks if the user has right to delete a file with the specified file id
        /// </summary>
        /// <param name="fileId">The id of the file</param>
        /// <returns>True if the user can delete the file, otherwise false</returns>
        public abstract bool CanDeleteFile(string fileId);

        /// <summary>
        /// Gets the parent folder of the file with the specified file id
        /// </summary>
        /// <param name="fileId">The id of the file</param>
        /// <param name="successHandler">The handler invoked if the request is successful</param>
        /// <param name="errorHandler">The handler invoked if the request fails</param>
        /// <returns>The request executed</returns>
        public abstract Request GetParentForFile(string fileId, CloudFileBlock successHandler, CloudErrorBlock errorHandler);

        /// <summary>
        /// Gets the cloud file by its name
        /// </summary>
        /// <param name="fileName">The name of the file</param>
        /// <param name="remoteFolderId">The parent folder id of the file</param>
        /// <param name="handler">The handler invoked if the request is successful</param>
        /// <param name="errorHandler">The handler invoked if the request fails</param>
        /// <returns>The request executed</returns>
        public abstract Request GetFileByName(string fileName, string remoteFolderId, CloudFilesBlock handler, CloudErrorBlock errorHandler);

        /// <summary>
        /// Gets the download link for the specified file
        /// </summary>
        /// <param name="fileId">The file id to get the download link for</param>
        /// <param name="successHandler">The handler invoked if the request is successful</param>
        /// <param name="errorHandler">The handler invoked if the request fails</param>
        /// <returns>Returns the request executed</returns>
        public abstract Request GetDownloadLink(string fileId, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler);

        /// <summary>
        /// Gets the permissions set for a specified file
        /// </summary>
        /// <param name="fileId">File Id to get the permisions for.</param>
        /// <param name="successHandler">The handler invoked if the request is successful</param>
        /// <param name="errorHandler">The handler invoked if the request fails</param>
        /// <returns>The request executed</returns>
        public abstract Request GetFilePermissions(string fileId, CloudFilePermissionsBlock successHandler, RequestErrorBlock errorHandler);

        /// <summary>
        /// Get the permission of the specified file
        /// </summary>
        /// <param name="fileId">ID of the cloud file to get permission of.</param>
        /// <param name="successHandler">The handler invoked if the request is successful</param>
        /// <param name="errorHandler">The handler invoked if the request fails</param>
        /// <returns>The request executed</returns>
        public abstract Request GetFileMembersPermissions(string fileId, CloudFilePermissionsBlock successHandler, RequestErrorBlock errorHandler);

        /// <summary>
        /// Removes permissions for the specified file
        /// </summary>
        /// <param name="fileId">ID of the cloud file to remove the permissions.</param>
        /// <param name="successHandler">The handler invoked if the request is successful</param>
        /// <param name="errorHandler">The handler invoked if the request fails</param>
        /// <returns>The request executed</returns>
        public abstract Request DeleteFilePermissions(string fileId, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler);

        /// <summary>
        /// Removes certain permissions for the file
        /// </summary>
        /// <param name="fileId">ID of the cloud file to remove the permissions.</param>
        /// <param name="memberPermission">The permission to be removed.</param>
        /// <param name="successHandler">The handler invoked if the request is successful</param>
        /// <param name="errorHandler">The handler invoked if the request fails</param>
        /// <returns>The request executed</returns>
        public abstract Request DeleteFileMemberPermissions(string fileId, CloudFileMemberPermissions memberPermission, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler);

        /// <summary>
        /// Grants certain permissions for the specified file.
        /// </summary>
        /// <param name="fileId">ID of the cloud file to grant permissions for.</param>
        /// <param name="granteeTokenState">TokenState of the user getting permission.</param>
        /// <param name="successHandler">The handler invoked if the request is successful</param>
        /// <param name="errorHandler">The handler invoked if the request fails</param>
        /// <returns>Returns the request executed</returns>
        public abstract Request GrantPermissionsForFile(string fileId, TokenState granteeTokenState, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler);

        /// <summary>
        /// Gets the file's shared link.
        /// </summary>
        /// <param name="fileId">The id of the file</param>
        /// <param name="successHandler">The handler invoked if the request is successful</param>
        /// <param name="errorHandler">The handler invoked if the request fails</param>
        /// <returns>The request executed</returns>
        public abstract Request GetSharedLink(string fileId, StringBlock successHandler, CloudErrorBlock errorHandler);

        /// <summary>
        /// Gets the shared link of the parent folder for the specified file.
        /// </summary>
        /// <param name="fileId">ID of the cloud file to get the shared link for its parent folder.</param>
        /// <param name="successHandler">The handler invoked if the request is successful</param>
        /// <param name="errorHandler">The handler invoked if the request fails</param>
        /// <returns>The request executed</returns>
        public abstract Request GetParentSharedLink(string fileId, StringBlock successHandler, CloudErrorBlock errorHandler);

        /// <summary>
        /// Creates a shared link for the file.
        /// </summary>
        /// <param name="fileId">ID of the cloud file to set the shared link for.</param>
        /// <param name="successHandler">The handler invoked if the request is successful</param>
        /// <param name="errorHandler">The handler invoked if the request fails</param>
        /// <returns>The request executed</returns>
        public abstract Request CreateSharedLink(string fileId, CloudFileBlock successHandler, CloudErrorBlock errorHandler);

        #region Construction
	    /// <summary>
	    /// The credentials provider stays null with this constructor, so subclasses reading
	    /// CredentialsProvider must allow for null.
	    /// </summary>
	    public CloudFileManager(string contextId, TokenState state)
	    {
		    this._contextId = contextId;
		    this._state = state;
	    }

	    public CloudFileManager(string contextId, TokenState state, ProvideCredentialsBlock credentialsProvider)
	    {
		    this._contextId = contextId;
		    this._state = state;
		    this._credentialsProvider = credentialsProvider;
	    }
	    #endregion

	    #region Properties
	    public string ContextId
	    {
		    get { return _contextId; }
	    }

	    public TokenState TokenState { 
		    get { return _state; }
	    }

	    protected ProvideCredentialsBlock CredentialsProvider {
		    get { return _credentialsProvider; }
	    }

	    public string Identifier { get; set; }

	    /// <summary>
	    /// Null here means the provider declares no root path; subclasses override it when they
	    /// have one.
	    /// </summary>
	    public virtual string  RootPath {
		    get { return null; }
	    }

	    #endregion

	    #region File uploads

	    ///
	    /// <summary>Tells the file manager that a file upload with the given fileId is about to be sent over the air to the provider.</summary>
	    /// <remarks>
	    /// This method will add the fileId to the upload queue where you can then check during the upload operations 
	    /// by checking HasFileUpload with the unique file id to see if the operation should continue or abort</remarks>
	    /// 
	    /// <see>HasFileUpload</see>
	    /// <example><code>
	    /// fileManager.InitializeFileUpload(uniqueFileId);
	    ///</code></example>
	    /// <param name="fileId">The unique id for the about-to-be uploaded resource</param>
	    /// <seealso cref="FinalizeFileUpload"/>
	    public void InitializeFileUpload(String fileId)
	    {
		    // The list is created only on demand, so a manager that never uploads keeps the field
		    // null.
		    if (_uploadFileIds == null) { 
			    _uploadFileIds = new CPList();
		    }
		    // Registering the same id twice is a no-op, so one FinalizeFileUpload call always
		    // clears an id however often it was initialized.
		    if (!_uploadFileIds.Contains(fileId)) { 
			    _uploadFileIds.Add(fileId);
		    }
	    }

	    /// <summary>Tells the file manager that a file upload with the given id has completed and the file is no longer being uploaded</summary>
	    /// <remarks>
	    /// Normally, this should be called when the upload process is really finished (for example in ProgressFileBlock when progress=1). 
	    /// Implementation of file managers sometimes initiate a cleanup process when they have no pending file uploads, therefore it is important that
	    /// you notify a manager when an upload has finished.</remarks>
	    /// <seealso cref="InitializeFileUpload"/>
	    /// <param name="fileId">The unique id of the uploaded resource</param>
	    public void FinalizeFileUpload(String fileId)
	    {
		    // Finalizing an unknown id or finalizing with nothing registered does nothing and
		    // raises no error.
		    if (_uploadFileIds != null && _uploadFileIds.Contains(fileId)) { 
			    _uploadFileIds.Remove(fileId);
			    // Dropping the emptied list restores the no-pending-uploads state that
			    // HasFileUpload and InitializeFileUpload test through the null check.
			    if (_uploadFileIds.Count == 0) { 
				    _uploadFileIds = null;
			    }
		    }
	    }

	    /// <summary>
	    /// Tells if an upload for the given file id is in progress.
	    /// </summary>
	    protected bool HasFileUpload(String fileId) {
		    // False both for an id never registered and when no upload is pending at all.
		    return _uploadFileIds != null && _uploadFileIds.Contains(fileId);
	    }

	    #endregion

	    #region Paging
	    /// <summary>
	    /// False unless a subclass overrides it; callers use it to decide whether to pass paging
	    /// arguments and next tokens.
	    /// </summary>
	    public virtual bool SupportsPaging
	    { 
		    get { return false; }
	    }

	    #endregion

	    #region Convenince File Methods

	    /// <summary>
	    /// Kept as an overridable alias so subclasses can fetch metadata differently from
	    /// GetMetadata without callers changing.
	    /// </summary>
	    public virtual Request GetFileMetaData(string path, CloudFileBlock handler, CloudErrorBlock errorHandler)
	    {
		    return GetMetadata(path, handler, errorHandler);
	    }

	    /// <summary>
	    /// Downloads a new file if there is a new version
	    /// </summary>
	    /// <param name="file">The path to the file to download</param>
	    /// <param name="lastVersion">The last local downloaded version of the file, null to force a download</param>
	    /// <param name="progress">The handler to be invoked with the progress of the download</param>
	    /// <param name="success">The handler to be invoked once the file is downloaded if a new version is found</param>
	    /// <param name="errorHandler">The handler to be invoked if the reqeuest fails</param>
	    /// <returns>The request that was executed</returns>
	    public virtual Request DownloadFile(String file, String lastVersion, String exportType, ProgressFileBlock progress, FileDownloadedIfModifiedBlock success, CloudErrorBlock errorHandler)
	    {
		    // Captured so the nested callback calls the overridable DownloadFile of this same
		    // instance once the metadata arrives.
		    CloudFileManager strongMe = this;
		    // Metadata is fetched first; the actual download happens only inside its callback, so
		    // the returned request is the metadata request, not the download.
		    return GetMetadata(file, new CloudFileBlock((CloudFile m) => {
			    String currentVersion = m.ResourceVersionIdentifier;
			    // A null lastVersion never equals anything here, which forces a download. Example:
			    // lastVersion "7" with the server at "7" skips the download, with the server at
			    // "8" downloads.
			    if (lastVersion != null && lastVersion.Equals(currentVersion))
			    {
				    // Not modified: reports false with no file path but still passes the current
				    // version so the caller can keep it.
				    success.Invoke(false, null, currentVersion);
			    }
			    else
			    {
				    // The inner download request is not returned to the caller, so it is executed
				    // through this manager's request manager below.
				    Request r = strongMe.DownloadFile(file, exportType, progress, new FileDownloadedBlock((String f) => {
					    // The version read before the download is reported with the file, not one
					    // read afterwards.
					    success.Invoke(true, f, currentVersion);
				    }), errorHandler);
				    ExecuteAndManage(r);
			    }
		    }), errorHandler);

	    }

        /// <summary>
        /// Downloads a file data rather than downloading to a file.
        /// </summary>
        /// <param name="file">The path to the file to download</param>
        /// <param name="progressHandler">The handler to be invoked with the progress of the download</param>
        /// <param name="successHandler">The handler to be invoked with the file data on success</param>
        /// <param name="downloadHandler">The handler that will be invoked once the download is completed</param>
        /// <param name="errorHandler">The handler to be invoked if the request fails</param>
        /// <returns>The request that was executed</returns>
	    public virtual Request DownloadFileData(String file, ProgressFileBlock progressHandler, RequestSuccessBlock successHandler, FileDownloadedBlock downloadHandler, CloudErrorBlock errorHandler) {
		    // Null by default: the base manager issues no request, so callers must handle a null
		    // result unless a subclass overrides it.
		    return null;
	    }

	    /// <summary>
	    /// Searches for files using a search query.
	    /// </summary>
	    /// <param name="searchQuery">The query to search for the files</param>
	    /// <param name="handler">The handler to be invoked once the reqeust is done</param>
	    /// <param name="errorHandler">The handler to be invoked if the request fails</param>
	    /// <returns>The request that was executed</returns>
	    public virtual Request SearchFilesWithQuery(SearchQuery searchQuery, CloudFilesBlock handler, CloudErrorBlock errorHandler)
	    {
		    // Null unless a subclass supports query-based search.
		    return null;
	    }

        /// <summary>
        /// Gets the endpoint value of the current file manager
        /// </summary>
        /// <returns>The current endpoint. Null if its not defined</returns>
	    protected virtual String GetEndpoint() { return null; }

	    /// <summary>
		/// Gets the path of the specified cloud file.
		/// </summary>
		/// <param name="cloudFile">CloudFile to get the path of.</param>
		/// <param name="successHandler">The handler invoked when the request is successful</param>
		/// <param name="errorHandler">The handler invoked when the request fails</param>
		/// <returns>The request executed</returns>
	    public virtual Request GetFilePath(CloudFile cloudFile, CloudFileBlock successHandler, CloudErrorBlock errorHandler) {
		    return null;
	    }

	    /// <summary>
		/// Gets the scope to be applied to read and view the files of the cloud provider.
		/// </summary>
		/// <returns>List of read scopes.</returns>
	    public virtual CPReadOnlyList GetReadFilesScope() {
		    // The base returns empty scope lists rather than null, so callers can enumerate
		    // without a null check.
		    return new CPReadOnlyList();
	    }

	    /// <summary>
		/// Gets the scope to be applied to edit and create content of the cloud provider.
		/// </summary>
		/// <returns>List of edit scopes.</returns>
	    public virtual CPReadOnlyList GetEditFilesScope() {
		    return new CPReadOnlyList();
	    }

	    /// <summary>
		/// Gets the scope to be applied to share external link of the cloud provider.
		/// </summary>
		/// <returns>List of scopes for share link.</returns>
	    public virtual CPReadOnlyList GetShareLinkScope() {
		    return new CPReadOnlyList();
	    }

        /// <summary>
        /// Validates the URL if it is valid for the specified cloud provider.
        /// </summary>
        /// <param name="siteUrl">The URL of the site to validate.</param>
        /// <param name="fullPath">The full path of the site or folder to validate.</param>
        /// <param name="successHandler">The handler invoked when the request is successful.</param>
        /// <param name="errorHandler">The handler invoked when the request fails.</param>
        /// <returns>The request that was executed</returns>
	    public virtual Request ValidateUrl(string siteUrl, string fullPath, DoubleStringBlock successHandler, CloudErrorBlock errorHandler) {
		    return null;
	    }

	    /// <summary>
		/// Determines whether the file managers supports file upload.
		/// </summary>
		/// <returns>True if it supports upload files, otherwise false</returns>
	    public virtual bool SupportsFileUpload {
            // True by default; providers that cannot upload override this to false.
            get { return true; }
        }

        #endregion

        /// <summary>
	    /// Executes the specified request. 
	    /// </summary>
	    /// <param name="req">The request to execute.</param>
	    public void ExecuteAndManage(Request req)
	    {
		    // Created lazily so that managers which never execute requests themselves never
		    // allocate one.
		    if (_reqManager == null)
			    _reqManager = new SimpleRequestManager(ContextId);
		    _reqManager.ExecuteAndManage(req);
	    }

	    /// <summary>
		/// Intercepts the error if it is a response error from cloud file manager
		/// </summary>
		/// <param name="error">The error to intercept</param>
		/// <return>True if it has an error indicating that token has expired</return>
        public virtual bool HasExpiredToken(CloudError error)
        {
            // Base managers recognise no provider-specific expiry error; subclasses decide from
            // the error contents.
            return false;
        }

        /// <summary>
		/// Intercepts the error if it is a response error from cloud file manager
		/// </summary>
		/// <param name="error">The error to intercept</param>
		/// <return>True if it has an error indicating that the item is not found</return>
		public virtual bool HasItemNotFoundError(CloudError error)
        {
            return false;
        }

        /// <summary>
		/// Gets the filename using its file path.
		/// </summary>
		/// <param name="path">The file path of the file.</param>
		/// <param name="handler">Returns the name of the file.</param>
		/// <param name="errorHandler">Returns the error details if fails.</param>
		/// <returns>The request executed.</returns>
	    public virtual Request GetFilePathName(string path, StringBlock handler, CloudErrorBlock errorHandler) {
		    return GetFileMetaData(path, new CloudFileBlock((CloudFile file) => {
                    // A null handler is allowed; the metadata request still runs and its result is
                    // discarded.
                    if(handler != null)
				        handler.Invoke(file.Name);
		    }), errorHandler);
	    }

	    /// <returns>
	    /// Downloads the file from a shared link to a stream.
	    /// </returns>
	    /// <param name="fileId">ID of file to download from stream.</param>
	    /// <param name="downloadLink">The download link for the file.</param>
	    /// <param name="successHandler">The handler invoked if the request is successful.</param>
	    /// <param name="errorHandler">The handler invoked if the request fails.</param>
	    public virtual Request DownloadFileFromLink(string fileId, string downloadLink, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler) {
		    return null;
	    }

	    /// <summary>
		/// Removes the shared link of the file.
		/// </summary>
		/// <param name="fileId">The id of the file to remove the link.</param>
		/// <param name="successHandler">The handler invoked if the request is successful</param>
		/// <param name="errorHandler">The handler invoked if the request fails.</param>
		/// <returns>The request executed</returns>
	    public virtual Request DeleteSharedLink(string fileId, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler) {
		    return null;
	    }

	    /// <summary>
		/// Determines if the provider requires authentication.
		/// </summary>
		/// <returns>True if provider requires authentication, otherwise false</returns>
	    public virtual bool RequiresAuthentication() {
		    // False by default; providers needing sign-in override this.
		    return false;
	    }

        /// <summary>
        /// Determins if the specified name of the file is valid
        /// </summary>
        /// <param name="fileName">The name of the fil to check</param>
        /// <returns>True if the name of the file is valid, otherwise false</returns>
        public virtual bool HasValidFileName(string fileName) {
            return true;
        }

        #region Private Methods 

        /// <summary>
        /// Uses error code 0 when the caller has no specific code.
        /// </summary>
        protected void Error(String errorMessage, CloudErrorBlock errorHandler){
		    Error(errorMessage, 0, errorHandler);
	    }

	    protected void  Error(String errorMessage, int errorCode, CloudErrorBlock errorHandler) {
		    // With no error handler the error is dropped silently, and no CloudError is built.
		    if (errorHandler != null) {
			    CloudError error = new CloudError();
			    error.ErrorMessage = errorMessage;
			    error.ErrorCode = errorCode;
			    errorHandler.Invoke(error);
		    }
	    }

	    #endregion
    }
}
