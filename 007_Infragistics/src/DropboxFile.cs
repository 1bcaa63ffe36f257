using System;

namespace Infragistics
{
    /// <summary>
    /// A concrete CloudFile instance which represents file data provided by Dropbox.
    /// </summary>
    public class DropboxFile : CloudFile
    {
#region Fields
	    private string _name;
        private CPDateTime _mDate;
        private bool _mdateChecked;
#endregion //Fields

#region Constructor

        /// <summary>
        /// Instantiates a new DropboxFile
        /// </summary>
        /// <param name="json"></param>
        /// <param name="providerId"></param>
        public DropboxFile(CPJSONObject json, string providerId): base(json, providerId)
        {
        }

#endregion //Constructor

#region Base Class Overrides
	    /// <summary>
        /// Returns true if the document that this CloudFile represents is a folder
        /// </summary>
        /// <value></value>
        public override bool IsFolder
        {
            get
            {
                string value = ResolveStringForKey(".tag");

                // A missing ".tag" key counts as not a folder; the comparison is exact and
                // case-sensitive, so "Folder" would also read as a file.
                return value != null ? value.Equals("folder") : false;
            }
        }

        /// <summary>
        /// Returns the name of the file.
        /// </summary>
        public override string Name
        {
            get
            {
                // The name is cached on first read, so a later change to the backing key through
                // SetValueForKey is not seen here.
                if (_name == null)
                {
                    _name = ResolveStringForKey(FileNameKey);
                }
                return _name;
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
                string pathDisplay = this.InternalPathIdentifier;
                // The identifier is "<id>/<path>", for example "id:abc" + "/" + "/Docs/a.txt";
                // ExtractId and ExtractPath later split it apart again, so this layout must stay
                // in step with ExtractPathIdentifierComponent.
                return (pathDisplay != null) ? ResolveStringForKey("id") + PATH_SEPARATOR + pathDisplay: null;
            }
        }

        /// <summary>
        /// AppendingWorkbook support for Dropbox uses the path identifier in its URLs, but some providers
        /// use other identifiers to access the file.  This property will return the string needed
        /// when passing along this file to AppendingWorkbook via URL.
        /// </summary>
        public string InternalPathIdentifier
        {
            get
            {
                string pathDisplay = this.PathDisplay;
                string pathLower = this.PathLower;
                
                // The display path keeps the user's casing and is preferred, but only when it
                // matches the lowercase path ignoring case; otherwise, or when it is empty, the
                // lowercase path is used, which may itself be null.
                if (!CPStringUtility.IsNullOrEmpty(pathDisplay) &&
                    (pathLower == null || pathDisplay.ToLower().Equals(pathLower.ToLower())))
                    return pathDisplay;
                
                return pathLower;
            }
        }

        /// <summary>
        /// Returns path that is lowercase
        /// </summary>
        public string PathLower
        {
            get
            {
                return ResolveStringForKey("path_lower");
            }
        }

        /// <summary>
        /// Returns path for display purposes only
        /// </summary>
        public string PathDisplay
        {
            get
            {
                return ResolveStringForKey("path_display");
            }
        }

        /// <summary>
        /// Returns the 'id' portion of a path identifier for a DropboxFile.
        /// </summary>
        /// <param name="pathIdentifier"></param>
        /// <returns></returns>
        static public string ExtractId(string pathIdentifier)
        {
            return ExtractPathIdentifierComponent(pathIdentifier, 0);
        }

        /// <summary>
        /// Returns the path portion of a path identifier for a DropboxFile.
        /// </summary>
        /// <param name="pathIdentifier"></param>
        /// <returns></returns>
        static public string ExtractPath(string pathIdentifier)
        {
            return ExtractPathIdentifierComponent(pathIdentifier, 1);
        }
        
        /// <summary>
        /// The size in bytes of the document that this CloudFile represents
        /// </summary>
        /// <value></value>
        public override long Size
        {
            get
            {
                return ResolveIntegerForKey("size");
            }
        }

        /// <summary>
        /// The last modified date for the file.
        /// </summary>
        public override CPDateTime ModifiedDate
        {
            get
            {
                // The date is parsed only once; a null result is cached too, because the flag is
                // set before parsing.
                if (!_mdateChecked)
                {
                    _mdateChecked = true;

                    string dateString = null;

                    // The client-side modified time wins when present; the server time is the
                    // fallback.
                    if (ContainsKey("client_modified"))
                    {
                        dateString = ResolveStringForKey("client_modified");
                    }
                    else
                    {
                        dateString = ResolveStringForKey("server_modified");                        
                    }

                    _mDate = CPDateTime.CreateFromUTCTimeString(dateString, DateUtility.GetRFC3339FormatString());
                }
                return _mDate;
            }
        }
        #endregion //Base Overrides

#region Drive Support
	    /// <summary>
        /// Returns whether the file represented by a CloudFile can be copied or not.
        /// </summary>
        /// <value></value>
        public override bool CopyEnabled
        {
            get
            {
                return true; // A copy should be enabled for any Dropbox file we create, no matter what.
            }
        }

        /// <summary>
        /// Returns whether the file represented by a CloudFile can be deleted or not.
        /// </summary>
        /// <value></value>
        public override bool DeleteEnabled
        {
            // Even shared Dropbox folders are deletable. see http://www.dropbox.com/developers/core/docs#fileops-delete
            get
            {
                return true; // All files and folders should be deletetable.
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
                return IsDownloadEnabled(this);
            }
        }

        /// <summary>
        /// Determines if the backing CloudFile object supports downloading (to a local file).
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static bool IsDownloadEnabled(CloudFile file)
        {
            if (file.IsFolder)
                return false;

            return true;
        }

        /// <summary>
        /// Returns whether the file represented by a CloudFile can be moved or not.
        /// </summary>
        /// <value></value>
        public override bool MoveEnabled
        {
            get
            {
                return true; // All files and folders should be movable.
            }
        }

        /// <summary>
        /// Returns the mime type of the file.
        /// </summary>
        public override string MimeType
        {
            get
            {
                // would return 'application/octet-stream' all the time.
                return null;
            }
        }

        /// <summary>
        /// Returns true if file is trashed
        /// </summary>
        public override bool IsInTrash
        {
            get
            {
                // Dropbox doesn't show files that are deleted
                return false;
            }
        }

        /// <summary>
        /// Returns the author
        /// </summary>
        public override string Author
        {
            get
            {
                return ResolveStringForKey("Author");
            }
        }

        /// <summary>
        /// Returns the name of the file owner
        /// </summary>
        public override string ProviderOwnerName
        {
            get
            {
                return ResolveStringForKey("ProviderOwnerName");
            }
        }

        /// <summary>
        /// Returns the given name of the file owner
        /// </summary>
        public override string ProviderOwnerGivenName
        {
            get
            {
                return ResolveStringForKey("ProviderOwnerGivenName");
            }
        }

        /// <summary>
        /// Returns the email of the file owner
        /// </summary>
        public override string ProviderOwnerEmail
        {
            get
            {
                return ResolveStringForKey("ProviderOwnerEmail");
            }
        }

        /// <summary>
        /// Returns the url to embed
        /// </summary>
        public override string EmbedUrl
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the url to download
        /// </summary>
        public override string DownloadUrl
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the url to open
        /// </summary>
        public override string OpenUrl
        {
            get
            {
                // The containing folder comes from the lowercase path, so a null path or one with
                // no parent yields no URL.
                string containingPath = NativeStringUtility.RemoveLastPathComponent(this.PathLower);
                if (containingPath == null)
                    return null;

                // Each folder segment is encoded separately so the "/" separators survive, for
                // example "/my docs/x" becomes "/my%20docs/x", followed by "?preview=" and the
                // encoded name.
                string encodedPath = URLEncodePathComponents(containingPath);
                string encodedFileName = NativeRequestUtility.Utility().URLEncodeString(Name);
                return "https://www.dropbox.com/home" + encodedPath + "?preview=" + encodedFileName;
            }
        }
        #endregion //Drive Support

#region AppendingWorkbook Support

        /// <summary>
        /// Returns a file path that can be used to open the file locally, on disk.
        /// </summary>
        /// <returns></returns>
        public override string ResolveFilePath()
        {
            return this.PathLower;
        }
#endregion //AppendingWorkbook Support

#region Provider Identifier

        /// <summary>
        /// Returns the type of cloud provider.
        /// </summary>
        /// <value></value>
        public override CloudProviderType ProviderType
        {
            get
            {
                return CloudProviderType.Dropbox;
            }
        }

        #endregion //Provider Identifier

#region Data

        private string URLEncodePathComponents(string path)
        {
            // Splitting on "/" and joining again keeps empty segments, so a leading slash stays in
            // place.
            string[] components = NativeStringUtility.Split(path, "/");
            for (int i = 0; i < components.Length; i++)
            {
                string subPath = components[i];
                components[i] = NativeRequestUtility.Utility().URLEncodeString(subPath);
            }
            return ArrayUtility.JoinArray(components, "/");
        }

        #endregion //Data

#region Computed Properties

        public String SharedFolderId {
            get {
                // Reads sharing_info.shared_folder_id; null when the entry is not inside a shared
                // folder.
                CPList keypaths = new CPList();
                keypaths.Add("sharing_info");
                keypaths.Add("shared_folder_id");
                return ResolveStringForKeyPath(keypaths);
            }
        }

        /// <summary>
        /// Returns a string consisting of <id>/<path> that can be later parsed to retrieve an ID and Path containing the parent.
        ///  
        /// </summary>
        /// <value>
        /// The parent path identifier.
        /// </value>
        public string ParentPathIdentifier
        {
            get
            {
                string pathIdentifier = this.PathIdentifier;

                // This splits at the last "/" of the whole "<id>/<path>" string, so the parent
                // keeps the id of this file and not of the folder.
                int indexOfLastPathSeparator = NativeStringUtility.LastIndexOf(pathIdentifier, "/");

                // An index of 0 or less, meaning not found or only at the start, gives null rather
                // than an empty parent.
                if (indexOfLastPathSeparator > 0)
                {
                    // Take the pathIdentifier and grab everything up to the last path separator, the result is the path for the parent folder.
                    return NativeStringUtility.Substring(pathIdentifier, 0, indexOfLastPathSeparator);
                }

                return null;
            }
        }

	    /// <summary>
	    /// Returns the in-app url for this file; Dropbox files have none.
	    /// </summary>
	    /// <value></value>
	    public override string OpenInAppUrl
	    {
		    get
		    {
			    return DropboxFile.EncodeInAppUrl(this); 
		    }
	    }

	    /// <summary>
	    /// Returns the in-app url for a Dropbox file, which is always null.
	    /// </summary>
	    /// <param name="cloudFile"></param>
	    /// <returns></returns>
	    public static string EncodeInAppUrl(CloudFile cloudFile)
	    {
		    return null;
	    }
#endregion
#region View Properties

        /// <summary>
        /// Generic key-value storage for a values on the backing store.  Will return nil if BackingStore is nil.
        /// </summary>
        public override String SharedEditLink {

            // The getter reads the same key the setter writes, so values set here persist in the
            // backing JSON.
            get {
                return ResolveStringForKey("sharedEditLink");
            }
            set {
                SetValueForKey("sharedEditLink", value);
            }
        }

        /// <summary>
        /// Generic key-value storage for a values on the backing store.  Will return nil if BackingStore is nil.
        /// </summary>
        public override String SharedViewLink {

            get {
                return ResolveStringForKey("sharedViewLink");
            }

            set {
                SetValueForKey("sharedViewLink", value);
            }
        }

        /// <summary>
        /// Returns the file information to display within the dock preview
        /// </summary>
        public override ContentProperties ViewProperties {
            get {
                return GetViewProperties(this);
            }
        }

        /// <summary>
        /// Returns the file information to display within the dock preview
        /// </summary>
        public static ContentProperties GetViewProperties(CloudFile cloudFile) {
            /*
            * the owner's name/first/last followed by
            *  path exluding teh file name
            */
            ContentProperties props = new ContentProperties();
            // The owner is left unset when there is no author, rather than being set to an empty
            // string.
            if (!CPStringUtility.IsNullOrEmpty(cloudFile.Author)) {
                props.Owner = cloudFile.Author;
            }

            if (cloudFile.IsFolder) {
                props.ContentType = NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.Folder);
            }
            else {
                props.ContentType = cloudFile.Type;
            }

            String name = cloudFile.ProviderOwnerName;
            String email = cloudFile.ProviderOwnerEmail;
            // The name and email each go on their own line after the service label; a missing
            // value adds a single space instead.
            props.ContentLocation = NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.Dropbox) +
                  (CPStringUtility.IsNullOrEmpty(name) ? " " : "\n" + name) +
                  (CPStringUtility.IsNullOrEmpty(email) ? " " : "\n" + email);

            String folderPath = "";
            // The cast assumes every CloudFile passed in is a CPJSONObject, and a GenericCloudFile
            // only has "path_display" if it was cloned from provider JSON.
            String path = ((CPJSONObject)cloudFile).ResolveStringForKey("path_display");
            if (!CPStringUtility.IsNullOrEmpty(path)) {
                // The folder part is found by searching for the name, so a folder that also
                // contains the name text gives its first match. For "/A/b.txt" with name "b.txt"
                // the index is 3, minus one is 2, giving "/A".
                int nameIndex = NativeStringUtility.IndexOf(path, cloudFile.Name);
                // Subtract one to remove the / after the path 
                nameIndex--;

                // A file at the root gives index -1 here and so an empty folder path.
                if (nameIndex >= 0) {
                    folderPath += NativeStringUtility.Substring(path, 0, nameIndex);
                }
            }
                
            // The leading slash is removed so the location reads as "<owner>'s <account label>/A".
            if (!CPStringUtility.IsNullOrEmpty(folderPath) && NativeStringUtility.Substring(folderPath, 0, 1).Equals("/")) {
                folderPath = NativeStringUtility.Substring(folderPath, 1, folderPath.Length - 1);
            }

            folderPath = (CPStringUtility.IsNullOrEmpty(cloudFile.ProviderOwnerGivenName) ? "" : cloudFile.ProviderOwnerGivenName + "'s ") + NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.DropboxAccount) + "/" + folderPath;
            props.LocationPath = folderPath;

            return props;
        }

        /// <summary>
        /// Sets the name and email of the file owner
        /// </summary>
        /// <param name="userInfo"></param>
        public override void SetCloudFileOwnerInfo(CPJSONObject userInfo) {
            DropboxFile.SetOwnerInfo(this, userInfo);
        }

        /// <summary>
        /// Sets the name and email of the file owner
        /// </summary>
        /// <param name="cloudFile"></param>
        /// <param name="userInfo"></param>
        public static void SetOwnerInfo(CloudFile cloudFile, CPJSONObject userInfo) {
            // The display name and given name are read from userInfo under FileNameKey ("<name
            // key>.display_name"), so the account JSON must nest them under that same key.
            cloudFile.SetValueForKey("ProviderOwnerName", userInfo.ResolveStringForKeyPath(new CPList { FileNameKey, "display_name" }));
            cloudFile.SetValueForKey("ProviderOwnerGivenName", userInfo.ResolveStringForKeyPath(new CPList { FileNameKey, "given_name" }));
            cloudFile.SetValueForKey("ProviderOwnerEmail", userInfo.ResolveStringForKey("email"));
        }

        #endregion //View Properties
    }
}
