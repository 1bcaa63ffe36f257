using System;
using System.Linq;

namespace Infragistics
{
    /// <summary>
    /// A CloudFile subclass used to encapsulate a CloudFile being tracked in the app. 
    /// </summary>
    public class GenericCloudFile : CloudFile
    {
        private const string PathIdentifierKey = "pathIdentifier";

        private const string UserIdKey = "userId";
        private const string ProviderTypeKey = "providerType";
        private const string ProviderIdKey = "providerId";
        private const string SectionKeyKey = "sectionKey";
        private const string OriginalTypeKey = "originalType";                
        private const string IsFolderKey = "isFolder";
        private const string DeleteEnabledKey = "deleteEnabled";
        private const string IsInTrashKey = "isInTrash";
        private const string MimeTypeKey = "mimeType";
        private const string SizeKey = "size";
        private const string AuthorKey = "author";
        private const string ProviderOwnerNameKey = "providerOwnerName";
        private const string ProviderOwnerGivenNameKey = "providerOwnerGivenName";
        private const string ProviderOwnerEmailKey = "providerOwnerEmail";
        private const string EmbedUrlKey = "embedUrl";
        private const string DownloadUrlKey = "downloadUrl";
        private const string OpenUrlKey = "openUrl";
        private const string OpenInAppUrlKey = "openInAppUrl";
        private const string DownloadEnabledKey = "downloadEnabled";
        private const string ModifiedDateKey = "modifiedDate";
        private const string SharedEditLinkKey = "sharedEditLink";
        private const string SharedViewLinkKey = "sharedViewLink";

        private CPDateTime _mDate;
        private bool _mdateChecked;
        private bool isDateNull;
        

#region Methods
        
        public GenericCloudFile(string contextId, CPJSONObject json): base(contextId, json)
        {
            
        }
#endregion //Methods

#region Static

        /// <summary>
        /// Note, if the cloudFile passed in was created by ApDriveManager, 
        ///  then it is likely it is already a generic cloud file, and its own JSON should be used.
        /// </summary>
        public static GenericCloudFile CreateFromCloudFile(string contextId, CloudFile file, string userId, string providerId, CloudProviderType cloudProviderType)
        {
            // A file that is already generic is returned as it is, without copying, so the user,
            // provider and type arguments are ignored.
            if (file is GenericCloudFile)
                return (GenericCloudFile)file;

            CPJSONObject json = file.CloneJSON();
            GenericCloudFile gcf = new GenericCloudFile(contextId, json);

            // Copy runs before the user and provider values are set, so the arguments below
            // override whatever Copy took from the source file.
            gcf.Copy(file);
            // The id is removed so that the copy gets its own identity and is not matched to the
            // source record.
            gcf.RemoveForKey(IDKey); // We want to delete the Id of the original CloudFile.
            // Many cloud providers do not modify the id when editting a file, but then end up confusing
            // the JSON backing system.
             
            gcf.SetValueForKey(UserIdKey, userId);
            gcf.ProviderId = providerId;
            gcf.SetValueForKey(ProviderTypeKey, CloudProviderTypeUtility.ConvertTypeToString(cloudProviderType));

            return gcf;
        }

        /// <summary>
        /// Creates a new GenericCloudFile, which will only contain information about the file necessary for determining its identity.
        /// This file will not have been updated on the server, and returned fully populated metadata for the file, though it will 
        /// be discoverable by other objects via their id and query.
        /// </summary>
        /// <param name="pathIdentifier"></param>
        /// <param name="userId"></param>
       /// <param name="providerId"></param>
        /// <returns></returns>
        public static GenericCloudFile CreateGenericCloudFile(string contextId, string pathIdentifier, string userId, string providerId, CloudProviderType cloudProviderType)
        {
            // Only identity fields are stored, so name, size, date and flags read as null, zero or
            // false until they are filled in.
            GenericCloudFile gcf = new GenericCloudFile(contextId, new CPJSONObject());
            gcf.SetValueForKey(PathIdentifierKey, pathIdentifier);
            gcf.SetValueForKey(UserIdKey, userId);
            gcf.ProviderId = providerId;
            gcf.SetValueForKey(ProviderTypeKey, CloudProviderTypeUtility.ConvertTypeToString(cloudProviderType));
            return gcf;
        }
#endregion //Static


#region Data
        /// <summary>
        /// This *should* be deprecated
        /// Copies a cloudfile into the backing JSON.  All CloudFiles might not copy their data into a uniform way, this
        /// method helps to centralize the copying of data from a cloud file back into a GenericCloudFile
        /// </summary>
        /// <param name="file"></param>
        public void Copy(CloudFile file)
        {
            this.SetValueForKey(SectionKeyKey, file.SectionKey);
            this.SetValueForKey(OriginalTypeKey, file.OriginalType);
            this.SetValueForKey(FileTypeKey, file.Type);
            this.SetValueForKey(IsFolderKey, file.IsFolder);
            this.SetValueForKey(IsInTrashKey, file.IsInTrash);
            this.SetValueForKey(MimeTypeKey, file.MimeType);
            this.SetValueForKey(FileNameKey, file.Name);
            this.SetValueForKey(PathIdentifierKey, file.PathIdentifier);
            this.SetValueForKey(SizeKey, file.Size);
            this.SetValueForKey(AuthorKey, file.Author);
            this.SetValueForKey(ProviderOwnerNameKey, file.ProviderOwnerName);
            this.SetValueForKey(ProviderOwnerGivenNameKey, file.ProviderOwnerGivenName);
            this.SetValueForKey(ProviderOwnerEmailKey, file.ProviderOwnerEmail);
            this.SetValueForKey(EmbedUrlKey, file.EmbedUrl);
            this.SetValueForKey(DownloadUrlKey, file.DownloadUrl);
            this.SetValueForKey(OpenUrlKey, file.OpenUrl);
            this.SetValueForKey(OpenInAppUrlKey, file.OpenInAppUrl);

            // The permission flags are stored as they are now, because this class reads
            // DeleteEnabled from the JSON instead of working it out.
            this.SetValueForKey(DownloadEnabledKey, file.DownloadEnabled);
            this.SetValueForKey(DeleteEnabledKey, file.DeleteEnabled);
            
            this.SetValueForKey(ProviderTypeKey, file.ResolveStringForKey(ProviderTypeKey));
            this.SetValueForKey(UserIdKey, file.ResolveStringForKey(UserIdKey));
            this.SetValueForKey(ProviderIdKey, file.ResolveStringForKey(ProviderIdKey));

            // The date is saved as an RFC 3339 string, which ModifiedDate parses back with the
            // same format.
            if (file.ModifiedDate != null)
            {
                this.SetValueForKey(ModifiedDateKey, file.ModifiedDate.RFC3339String);
            }
        }

        protected override void SetupLinkCollections()
        {
            base.SetupLinkCollections();

            // A parent link to the user is added only when a user id is known.
            if (UserId != null)
            {
                ProcessParentLink(DocumentLink.CreateParentLink(DocumentLink.DocumentTypeUserFile, UserId));
            }
        }

        /// <summary>
        /// CloudFiles were previously only associated with network activities
        /// that referenced them as Extra data, so they were not created as their own backing
        /// store to support analytics.  Now we want to support this.  The UI is full of implicit
        /// assumptions, for example, the ProactiveUploadManger still relies on the old CloudFile 
        /// implementation, and we want to transition away from this slowly.
        /// </summary>
        protected override bool CanTrack
        {
            get 
            { 
                return true;  
            }
        }

        protected override ActivityTrackingBackingStore CreateNewBackingStoreObject(CPJSONObject json) {
            return new GenericCloudFile(ContextId, json);
        }

        protected override ActivityTrackingBackingStore CreateNewBackingStoreObjectWithId(string identifier) {
            // A null JSON is passed here and only the identifier is set.
            GenericCloudFile newFile = new GenericCloudFile(ContextId, null);
            newFile.Identifier = identifier;
            return newFile;
        }

        #endregion //Data




#region Abstract Method Overrides
	    /// <summary>
        /// Returns a key used to specify which section of the GDrive application might be relevant
        /// to this CloudFile.  Only certain providers (Microsoft, SharePoint) present concepts like
        /// this.
        /// </summary>
        public override string SectionKey
        {
            get
            {
                return ResolveStringForKey(SectionKeyKey);
            }
        }
        

        /// <summary>
        /// Returns the original type of file.  This is the side the document was previously before
        /// the cloudFile was remotely modified.  Typically this would only be valid if the destination
        /// type field were a side effect of managed side processing.
        /// 
        /// Returns nil if the value was not set.
        ///
        /// For a list of common values, see the CloudFileTypeConstants class, or CloudFile.H
        /// </summary>
        public override string OriginalType
        {
            get
            {
                String value = ResolveStringForKey(OriginalTypeKey);
                if (value != null)
                {
                    return value;
                }
                return base.OriginalType;
            }
        }

        /// <summary>
        /// A generic type identifier for a cloud file (such as a .h9i file).  Typically, the mime type will tell more, or most, of the story.  
        ///
        /// See CloudFileTypeConstants for a list of common types
        ///
        /// An empty string if the value was not set.
        /// </summary>
        public override string Type
        {
            get
            {
                return ResolveStringForKey(FileTypeKey);
            }
        }


        /// <summary>
        /// Returns true if the document that this CloudFile represents is a folder
        /// </summary>
        /// <value></value>
        public override bool IsFolder
        {
            get
            {
                return ResolveBoolForKey(IsFolderKey);
            }
        }

	    /// <summary>
        /// Returns whether the file represented by a CloudFile can be copied or not.
        /// </summary>
        /// <value></value>
        public override bool CopyEnabled
        {
            get
            {
                return false; // We don't have a way of getting that infromation.
            }
        }

        /// <summary>
        /// Returns whether the file represented by a CloudFile can be deleted or not.
        /// </summary>
        /// <value></value>
        public override bool DeleteEnabled
        {
            get
            {
                return this.ResolveBoolForKey(DeleteEnabledKey);
            }
        }

        /// <summary>
        /// Returns whether the file represented by a CloudFile can be downloaded or not.
        /// </summary>
        /// <value></value>
        public override bool DownloadEnabled
        {
            get
            {
                // Folders are never downloadable, whatever the provider says; unknown providers,
                // including NotSet, also return false.
                if (this.IsFolder) { return false; }
                
                if (this.ProviderType == CloudProviderType.Microsoft || this.ProviderType == CloudProviderType.MicrosoftProvider) {
                    return MicrosoftFile.IsDownloadEnabled(this);
                }
                else if (this.ProviderType == CloudProviderType.SharePoint) {
                    return SharePointFile.IsDownloadEnabled(this);
                }
                else if (this.ProviderType == CloudProviderType.Google || this.ProviderType == CloudProviderType.GoogleProvider) {
                    return GoogleFile.IsDownloadEnabled(this);
                }
                else if (this.ProviderType == CloudProviderType.Dropbox) {
                    return DropboxFile.IsDownloadEnabled(this);
                }
                else if (this.ProviderType == CloudProviderType.Box) {
                    return BoxFile.IsDownloadEnabled(this);
                }

                return false;
            }
        }

        /// <summary>
        /// Returns whether the file represented by a CloudFile can be moved or not.
        /// </summary>
        /// <value></value>
        public override bool MoveEnabled
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true if file is in Trashed
        /// </summary>
        public override bool IsInTrash
        {
            get
            {
                return ResolveBoolForKey(IsInTrashKey);
            }
        }

        /// <summary>
        /// Returns the mime type of the file.
        /// </summary>
        public override string MimeType
        {
            get
            {
                return ResolveStringForKey(MimeTypeKey);
            }
        }

        /// <summary>
        /// Returns the last modified date of the file
        /// </summary>
        public override CPDateTime ModifiedDate
        {
            get
            {
                // Parsing happens once; an absent key or a null raw date is cached as null,
                // covering providers that store "" as the date.
                if (!_mdateChecked)
                {
                    // It seems that ModifiedDate is "" sometimes for certain cloud providers (such as Mic).  Handle this special case.
                    isDateNull = true;
                    _mdateChecked = true;

                    if (this.ContainsKey(ModifiedDateKey))
                    {
                        CPDateTime date = CPDateTime.CreateFromUTCTimeString(ResolveStringForKey(ModifiedDateKey), CPDateTime.GetRFC3339FormatString());
                        if (!NativeDateUtility.DateIsNull(date.RawDate))
                        {
                            _mDate = date;
                            isDateNull = false;
                        }
                    }
                }

                // The isDateNull flag, not _mDate, decides the result.
                if (isDateNull)
                    return null;

                return _mDate;
            }
        }

        /// <summary>
        /// Returns the name of the file.
        /// </summary>
        public override string Name
        {
            get
            {
                return ResolveStringForKey(FileNameKey);
            }
        }
        
        /// <summary>
        /// Returns a path identifier for the file represented by this CloudFile, which can be subsequently used to
        /// do things such as obtain a parent folder or rename the file.
        /// </summary>
        /// <value></value>
        public override string PathIdentifier
        {
            get
            {
                return ResolveStringForKey(PathIdentifierKey);
            }
        }

        /// <summary>
        /// The size in bytes of the document that this CloudFile represents
        /// </summary>
        /// <value></value>
        public override long Size
        {
            get
            {
                return ResolveLongForKey(SizeKey);
            }
        }

        /// <summary>
        /// Returns the id of the user that last modified the file
        /// </summary>
        public override string UserId
        {
            get
            {
                return ResolveStringForKey(UserIdKey);
            }
        }

        /// <summary>
        /// Returns the author
        /// </summary>
        public override string Author
        {
            get
            {
                return ResolveStringForKey(AuthorKey);
            }
        }

        /// <summary>
        /// Returns the name of the file owner
        /// </summary>
        public override string ProviderOwnerName
        {
            get
            {
                return ResolveStringForKey(ProviderOwnerNameKey);
            }
        }

        /// <summary>
        /// Returns the given name of the file owner
        /// </summary>
        public override string ProviderOwnerGivenName
        {
            get
            {
                return ResolveStringForKey(ProviderOwnerGivenNameKey);
            }
        }

        /// <summary>
        /// Returns the email of the file owner
        /// </summary>
        public override string ProviderOwnerEmail
        {
            get
            {
                return ResolveStringForKey(ProviderOwnerEmailKey);
            }
        }

        /// <summary>
        /// Returns the url to embed
        /// </summary>
        public override string EmbedUrl
        {
            get
            {
                return ResolveStringForKey(EmbedUrlKey);
            }
        }

        /// <summary>
        /// Returns the url to download
        /// </summary>
        public override string DownloadUrl
        {
            get
            {
                return ResolveStringForKey(DownloadUrlKey);
            }
        }

        /// <summary>
        /// Returns the url to open
        /// </summary>
        public override string OpenUrl
        {
            get
            {
                return ResolveStringForKey(OpenUrlKey);
            }
        }
        
	    /// <summary>
	    /// Returns a string consisting of '(cloudPath)|(file path)' that can be later
	    /// parsed to retrieve a file uri and url.
	    /// 
	    /// ex: 
	    /// dropbox:///Users/name/file.txt|/Users/name/file.txt
	    /// </summary>
	    /// <value></value>
	    public override string OpenInAppUrl
	    {
		    get
		    {
			    // Google handles this by converting back into their own cloud file
			    // objects, which would then encode this again.
                if (this.ProviderType == CloudProviderType.Microsoft || this.ProviderType == CloudProviderType.MicrosoftProvider)
                {
                    return MicrosoftFile.EncodeInAppUrl(this, this.PathIdentifier);
                }
                else if (this.ProviderType == CloudProviderType.SharePoint)
                {
                    return SharePointFile.EncodeInAppUrl(this);
                }
                else if (this.ProviderType == CloudProviderType.Google || this.ProviderType == CloudProviderType.GoogleProvider)
                {
                    return GoogleFile.EncodeInAppUrl(this);
                }
			    return null;
		    }
	    }
	    #endregion 

        #region AppendingWorkbook Support

        /// <summary>
        /// Returns a file path that can be used to open the file locally, on disk.
        /// </summary>
        /// <returns></returns>
        public override string ResolveFilePath()
        {
            return this.PathIdentifier;
        }
        #endregion //AppendingWorkbook Support

#region Drive

        #region drive delegates

        /// <summary>
        /// Returns the type of cloud provider.
        /// </summary>
        /// <value></value>
        public override CloudProviderType ProviderType
        {
            get
            {
                String value = ResolveStringForKey(ProviderTypeKey);
                // A missing provider type maps to NotSet, so every provider switch in this class
                // falls through to its default.
                if (value == null)
                {
                    return CloudProviderType.NotSet;
                }
                return CloudProviderTypeUtility.ConvertStringToType(value);
            }
        }
        #endregion drive delegates

        #endregion Drive
         
#region View Properties

        /// <summary>
        /// Generic key-value storage for a values on the backing store.  Will return nil if BackingStore is nil.
        /// </summary>
        public override string SharedEditLink {
            get {
                return ResolveStringForKey(SharedEditLinkKey);
            }
            set {
                // Writing through SetStringProperty with a null default differs from the raw
                // SetValueForKey used by DropboxFile.
                SetStringProperty(SharedEditLinkKey, value, null);
            }
        }

        public override string SharedViewLink {
            get {
                return ResolveStringForKey(SharedViewLinkKey);
            }
            set {
                SetStringProperty(SharedViewLinkKey, value, null);
            }
        }

        /// <summary>
        /// Returns the file information to display within the dock preview
        /// </summary>
        public override ContentProperties ViewProperties {
            get {
                // Null is returned when view properties are not supported or the provider is not
                // recognised.
                if (SupportsViewProperties) {
                    if (this.ProviderType == CloudProviderType.Microsoft || this.ProviderType == CloudProviderType.MicrosoftProvider) {
                        return MicrosoftFile.GetViewProperties(this);
                    }
                    else if (this.ProviderType == CloudProviderType.Google || this.ProviderType == CloudProviderType.GoogleProvider) {
                        return GoogleFile.GetViewProperties(this);
                    }
                    else if (this.ProviderType == CloudProviderType.Dropbox) {
                        return DropboxFile.GetViewProperties(this);
                    }
                    else if (this.ProviderType == CloudProviderType.Box) {
                        return BoxFile.GetViewProperties(this);
                    }
                    else if (this.ProviderType == CloudProviderType.SharePoint) {
                        return SharePointFile.GetViewProperties(this);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Sets the name and email of the file owner
        /// </summary>
        /// <param name="userInfo"></param>
        public override void SetCloudFileOwnerInfo(CPJSONObject userInfo) {
            if (this.ProviderType == CloudProviderType.Microsoft || this.ProviderType == CloudProviderType.MicrosoftProvider) {
                MicrosoftFile.SetOwnerInfo(this, userInfo);
            }
            else if (this.ProviderType == CloudProviderType.Google || this.ProviderType == CloudProviderType.GoogleProvider) {
                GoogleFile.SetOwnerInfo(this, userInfo);
            }
            else if (this.ProviderType == CloudProviderType.Dropbox) {
                DropboxFile.SetOwnerInfo(this, userInfo);
            }
            else if (this.ProviderType == CloudProviderType.Box) {
                BoxFile.SetOwnerInfo(this, userInfo);
            }
            else if (this.ProviderType == CloudProviderType.SharePoint) {
                SharePointFile.SetOwnerInfo(this, userInfo);
            }
        }
        #endregion //View Properties

#region Embedded Url
        /// <summary>
        /// Returns the embed url for sharepoint or the stored embedUrl of any other provider.
        /// </summary>
        /// <returns></returns>
        public override string RetrieveEmbedUrl() {
            // SharePoint works out its embed URL; all other providers use the stored value.
            if (this.ProviderType == CloudProviderType.SharePoint) {
                return SharePointFile.DetermineEmbedUrl(this);
            }
            return EmbedUrl;
        }
#endregion
    }
}
