
/*
 * Wraps a Google Drive item's JSON metadata as a CloudFile, reading most properties directly by
 * key and deriving the copy, delete, move, download and pin flags from the id and type. A static
 * set of virtual folders (My Drive, Shared Drives, Shared with me, Starred, Trash) is built
 * lazily; each has its own mime type, an id and an optional search query, and IsFolder and
 * SpecialFileForId look items up in it. Ids starting with "fp_" mark virtual folders and the
 * literal "root" marks My Drive, and both block copy, move, delete and pin. PathIdentifier appends
 * a shared drive id after a separator, which IsInSharedDrive and ExtractId split apart again.
 * GetViewProperties and SetOwnerInfo are static so callers can apply them to any CloudFile.
 */
namespace Infragistics
{
    public class GoogleFile : CloudFile
    {
        public static string RootKey = "root";

        //special folder id's
        public const string GoogleDriveRootId = "root";
        /// <summary>
        /// The "fp_" prefix is what IsCustomFolder checks, so this id is treated as a virtual
        /// folder rather than a real Drive item.
        /// </summary>
        public const string GoogleDriveSharedDrivesId = "fp_sharedDrives";

        //special folder MimeTypes
        public const string GoogleMimeTypeDriveRoot = "application/vnd.infragistics-file-providers.googleDriveRoot";
        public const string GoogleMimeTypeSharedWithMe = "application/vnd.infragistics-file-providers.sharedWithMeFolder";
        public const string GoogleMimeTypeStarred = "application/vnd.infragistics-file-providers.starredFolder";
        public const string GoogleMimeTypeTrash = "application/vnd.infragistics-file-providers.trashFolder";
        public const string GoogleMimeTypeSharedDrives = "application/vnd.infragistics-file-providers.sharedDrives";

        /// <summary>
        /// Cached result of parsing "modifiedTime"; it may be null when the key is missing or
        /// unparseable.
        /// </summary>
        private CPDateTime _mDate;

        /// <summary>
        /// A separate flag is needed because a null _mDate cannot tell "not parsed yet" from
        /// "parsed to null", and without it a failed parse would be retried on every read.
        /// </summary>
        private bool _mdateChecked;
        /// <summary>
        /// Filled on first read from the first owner's displayName; if that resolves to null, it is
        /// looked up again on the next read.
        /// </summary>
        private string _author;

        /// <summary>
        /// When the JSON describes the user's own top-level folder, the object is turned into the
        /// My Drive entry. For example, a folder with no parents, owners[0].me true and shared
        /// false gets the root mime type, the localized My Drive name and the id "root".
        /// </summary>
        public GoogleFile(CPJSONObject json, string providerId) : base(json, providerId)
        {
            if (IsMyDrive)
            {
                SetValueForKey("mimeType", GoogleMimeTypeDriveRoot);
                SetValueForKey(CloudFile.FileNameKey, NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.MyDrive));
                // The id is set to "root", so PathIdentifier on this object equals
                // GoogleDriveRootId.
                SetValueForKey("id", GoogleDriveRootId);
            }
        }

        private static CPDictionary _specialFoldersLookup;

        /// <summary>
        /// Returns the cached virtual folder for "root", "fp_sharedDrives", "fp_sharedWithMe",
        /// "fp_starred" or "fp_trash", and null for any other id; the same instance is returned on
        /// every call.
        /// </summary>
        public static GoogleFile SpecialFileForId(string fileId)
        {
            EnsureSpecialFolders();

            if (NativeDictionaryUtility.ContainsKey(_specialFoldersLookup, fileId))
            {
                return (GoogleFile)_specialFoldersLookup[fileId];
            }
            return null;
        }

        private static void EnsureSpecialFolders()
        {
            if (_specialFolders == null)
            {
                //add root and special folders
                _specialFoldersLookup = new CPDictionary();
                _specialFolders = new CPList();
                // The last argument is a Drive search query that lists the folder's contents;
                // Shared Drives has none. The order of these calls is the order of the
                // SpecialFolders list.
                CreateSpecialFolder(GoogleMimeTypeDriveRoot, NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.MyDrive), GoogleDriveRootId, "'root' in parents and trashed=false");
                CreateSpecialFolder(GoogleMimeTypeSharedDrives, NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.SharedDrives), GoogleDriveSharedDrivesId, null);
                CreateSpecialFolder(GoogleMimeTypeSharedWithMe, NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.SharedWithMe), "fp_sharedWithMe", "sharedWithMe = true");
                CreateSpecialFolder(GoogleMimeTypeStarred, NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.Starred), "fp_starred", "starred = true and trashed=false");
                CreateSpecialFolder(GoogleMimeTypeTrash, NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.Trash), "fp_trash", "trashed = true");
            }
        }

        private static CPList _specialFolders;

        /// <summary>
        /// Returns the live shared list, not a copy, so anything added to it changes IsFolder for
        /// every instance.
        /// </summary>
        public static CPList SpecialFolders
        {
            get
            {
                EnsureSpecialFolders();
                return _specialFolders;
            }
        }

        /// <summary>
        /// Builds the JSON for a virtual folder, with no provider id, and registers it in both the
        /// list and the id lookup. A repeated id would replace the lookup entry but appear twice in
        /// the list.
        /// </summary>
        private static GoogleFile CreateSpecialFolder(string mimeType, string name, string id, string query)
        {
            CPJSONObject jsonObject = new CPJSONObject();
            jsonObject.SetValueForKey("mimeType", mimeType);
            jsonObject.SetValueForKey(CloudFile.FileNameKey, name);
            jsonObject.SetValueForKey("id", id);
            jsonObject.SetValueForKey("query", query);
            GoogleFile gFile = new GoogleFile(jsonObject, null);
            _specialFolders.Add(gFile);
            _specialFoldersLookup[id] = gFile;
            return gFile;
        }

        /// <summary>
        /// True for the native Drive folder mime type, or for a mime type equal to that of any
        /// registered virtual folder; a missing mime type gives false.
        /// </summary>
        public override bool IsFolder
        {
            get
            {
                string mime = ResolveStringForKey("mimeType");
                if (mime != null)
                {
                    if (mime.Equals("application/vnd.google-apps.folder"))
                    {
                        return true;
                    }

                    // While the virtual folders are being built, this list holds only the ones
                    // created so far.
                    int count = SpecialFolders.Count;
                    for (int i = 0; i < count; i++)
                    {
                        GoogleFile specialFolder = (GoogleFile)SpecialFolders[i];
                        if (mime.Equals(specialFolder.MimeType))
                        {
                            return true;
                        }
                    }

                }
                return false;
            }
        }

        /// <summary>
        /// Maps My Drive, Shared with me, Starred and Trash to their named types; Shared Drives and
        /// real files fall through to base.Type.
        /// </summary>
        public override string Type
        {
            get {
                if (MimeType.Equals(GoogleMimeTypeDriveRoot))
                {
                    return GoogleDriveMyDrive;
                }
                if (MimeType.Equals(GoogleMimeTypeSharedWithMe))
                {
                    return GoogleDriveSharedWithMe;
                }
                if (MimeType.Equals(GoogleMimeTypeStarred))
                {
                    return GoogleDriveStarred;
                }
                if (MimeType.Equals(GoogleMimeTypeTrash))
                {
                    return GoogleDriveTrash;
                }
                return base.Type;
            }
        }

        /// <summary>
        /// Only the literal "root" id matches. The rewritten My Drive object and the virtual My
        /// Drive both carry that id.
        /// </summary>
        public static bool IsRootFolder(CloudFile file)
        {
            return file.PathIdentifier == GoogleFile.GoogleDriveRootId;
        }

        public override bool CopyEnabled
        {
            get
            {
                return !IsCustomFolder(this) && !IsRootFolder(this);
            }
        }

        public override bool DeleteEnabled
        {
            get
            {
                // Items already in the trash cannot be deleted again, on top of the rules used for
                // copying.
                return !IsCustomFolder(this) && !IsRootFolder(this) && !IsInTrash;
            }
        }
        public override bool DownloadEnabled
        {
            get
            {
                return IsDownloadEnabled(this);
            }
        }

        /// <summary>
        /// Allows download only for real, non-root, non-folder items whose Type is not empty and is
        /// not a native Docs, Sheets or Slides type.
        /// </summary>
        public static bool IsDownloadEnabled(CloudFile file)
        {
            return !IsCustomFolder(file) && !IsRootFolder(file) && !file.IsFolder && !IsAppFile(file) && !CPStringUtility.IsNullOrEmpty(file.Type);
        }

        public override bool MoveEnabled
        {
            get
            {
                return !GoogleFile.IsCustomFolder(this) && !GoogleFile.IsRootFolder(this);
            }
        }

        public override string Name
        {
            get
            {
                return ResolveStringForKey(CloudFile.FileNameKey);
            }
        }

        /// <summary>
        /// Component 0 is the item's own id, because PathIdentifier puts the id before any shared
        /// drive id.
        /// </summary>
        public static string ExtractId(string pathIdentifier)
        {
            return CloudFile.ExtractPathIdentifierComponent(pathIdentifier, 0);
        }

        /// <summary>
        /// Returns true only when the identifier holds a separator and a non-empty second
        /// component. For example, id + separator + "d1" gives true, while a bare id gives false
        /// without being split.
        /// </summary>
        public static bool IsInSharedDrive(string pathIdentifier)
        {
            if (pathIdentifier == null || !NativeStringUtility.Contains(pathIdentifier, CloudFile.PATH_SEPARATOR))
            {
                return false;
            }

            string driveId = CloudFile.ExtractPathIdentifierComponent(pathIdentifier, 1);
            return driveId != null && driveId.Length > 0;
        }

        public override string PathIdentifier
        {
            // Produces "id<separator>driveId" for items in a shared drive and the bare id
            // otherwise. An id that already contains the separator is returned as it is, so the
            // drive id is never appended twice.
            get
            {
                string driveId = SharedDriveId;

                string pid = ResolveStringForKey("id");
                if (driveId == null || NativeStringUtility.Contains(pid, CloudFile.PATH_SEPARATOR))
                {
                    return pid;
                }
                else
                {
                    return pid + CloudFile.PATH_SEPARATOR + driveId;
                }
            }
        }

        public override long Size
        {
            get
            {
                // The size is stored as a string in the JSON and is parsed here; a missing key
                // gives 0.
                string sizestr = ResolveStringForKey("size");
                if (sizestr != null)
                {
                    return NativeRequestUtility.Utility().TryParseLong(sizestr);
                }
                return 0;
            }
        }

        public override CPDateTime ModifiedDate
        {
            get
            {
                if (!_mdateChecked)
                {
                    _mdateChecked = true;
                    // Parsed once as a UTC time in RFC 3339 with milliseconds; later reads return
                    // the cached value even when it is null.
                    _mDate = CPDateTime.CreateFromUTCTimeString(ResolveStringForKey("modifiedTime"), DateUtility.GetRFC3339FormatStringWithtMilliseconds());
                }

                return _mDate;
            }
        }

        public override string MimeType
        {
            get
            {
                return ResolveStringForKey("mimeType");
            }
        }

        /// <summary>
        /// Reads the same key as OpenUrl.
        /// </summary>
        public string AlternateLink
        {
            get
            {
                return ResolveStringForKey("webViewLink");
            }
        }

        /// <summary>
        /// Only the first parent is used; an item with no parents returns null.
        /// </summary>
        public string ParentPathIdentifier
        {
            get
            {
                CPList parents = Parents;
                if (parents.Count > 0)
                {
                    return (string)parents[0];
                }
                return null;
            }
        }

        /// <summary>
        /// Never returns null: a missing "parents" key yields a new empty list on each call, so
        /// changes to it are not stored.
        /// </summary>
        public CPList Parents
        {
            get
            {
                CPList parents = ResolveListForKey("parents");
                if (parents == null)
                {
                    return new CPList();
                }
                return parents;
            }
        }

        /// <summary>
        /// Never returns null: a missing "owners" key yields a new empty list on each call.
        /// </summary>
        public CPList Owners
        {
            get
            {
                CPList owners = ResolveListForKey("owners");
                if (owners == null)
                {
                    return new CPList();
                }
                return owners;
            }
        }

        public bool IsSharedFile
        {
            get {
                return ResolveBoolForKey("shared");
            }
        }

        /// <summary>
        /// True only for an unshared folder with no parents whose first owner is marked "me"; other
        /// owners are not checked.
        /// </summary>
        public bool IsMyDrive
        {
            get
            {
                bool isme = false;
                CPList owners = Owners;
                if (owners.Count > 0)
                {
                    CPJSONObject owner = CPJSONObject.CreateFromJSONObject(owners[0]);
                    isme = owner.ResolveBoolForKey("me");
                }
                // IsFolder is evaluated first, which is the call that reaches the virtual folder
                // set during construction.
                return IsFolder && Parents.Count == 0 && isme && !IsSharedFile;
            }
        }

        public override bool IsInTrash
        {
            get
            {
                return ResolveBoolForKey("trashed");
            }
        }

        public override string Author
        {
            get
            {
                if (_author == null)
                {
                    CPList owners = Owners;
                    if ((owners != null) && (owners.Count > 0))
                    {
                        CPJSONObject owner = CPJSONObject.CreateFromJSONObject(owners[0]);
                        _author = owner.ResolveStringForKey("displayName");
                    }
                }
                return _author;
            }
        }

        public override string ProviderOwnerName
        {
            get
            {
                // These three ProviderOwner keys are not part of the Drive JSON; SetOwnerInfo
                // writes them.
                return ResolveStringForKey("ProviderOwnerName");
            }
        }

        public override string ProviderOwnerGivenName
        {
            get
            {
                return ResolveStringForKey("ProviderOwnerGivenName");
            }
        }

        public override string ProviderOwnerEmail
        {
            get
            {
                return ResolveStringForKey("ProviderOwnerEmail");
            }
        }


        public override string EmbedUrl
        {
            get { return null; }
        }

        public override string DownloadUrl
        {
            get
            {
                return ResolveStringForKey("webContentLink");
            }
        }

        public override string OpenUrl
        {
            get
            {
                return ResolveStringForKey("webViewLink");
            }
        }

        /// <summary>
        /// Returns the first parent's id rather than a readable path.
        /// </summary>
        public override string ResolveFilePath()
        {
            return ParentPathIdentifier;
        }

        /// <summary>
        /// The destination is this folder's own identifier, including any shared drive suffix; the
        /// file argument is not used.
        /// </summary>
        public override string ResolveDestinationPathWithFile(CloudFile file)
        {
            return PathIdentifier;
        }

        /// <summary>
        /// Matches identifiers starting with "fp_". For example, "fp_trash" gives true and "root"
        /// gives false, so root needs the separate IsRootFolder check.
        /// </summary>
        private static bool IsCustomFolder(CloudFile file)
        {
            return file.PathIdentifier.Length >= 3 && NativeStringUtility.StartsWith(file.PathIdentifier, "fp_");
        }

        private static bool IsAppFile(CloudFile cloudFile)
        {
            string type = cloudFile.Type;
            return GoogleTypeDoc.Equals(type) || GoogleTypeSpreadSheet.Equals(type) || GoogleTypeSlides.Equals(type);
        }

        /// <summary>
        /// Only virtual folders are refused, so My Drive ("root") remains a valid destination.
        /// </summary>
        public override bool IsValidDestination()
        {
            return !IsCustomFolder(this);
        }

        public override bool PinEnabled()
        {
            return !IsCustomFolder(this) && !IsRootFolder(this);
        }

        public override string OpenInAppUrl
        {
            get
            {
                return EncodeInAppUrl(this);
            }
        }

        /// <summary>
        /// Prefixes the Office URI scheme chosen for the file, followed by "://", onto its OpenUrl;
        /// returns null when the file has no such scheme.
        /// </summary>
        public static string EncodeInAppUrl(CloudFile cloudFile)
        {
            string schemeName = CloudFile.GetMSOfficeUriSchemeName(cloudFile);
            string type = cloudFile.Type;
            if (schemeName != null)
            {
                return schemeName + "://" + cloudFile.OpenUrl;
            }
            else
            {
                return null;
            }
        }

        public override CloudProviderType ProviderType
        {
            get { return CloudProviderType.Google; }
        }

        public override string ResourceVersionIdentifier
        {
            get
            {
                return ResolveStringForKey("version");
            }
        }

        /// <summary>
        /// Null for items outside shared drives, which keeps PathIdentifier as the bare id.
        /// </summary>
        public string SharedDriveId
        {
            get
            {
                return ResolveStringForKey("driveId");
            }
        }

        /// <summary>
        /// The setters write into the underlying JSON, so the getters read the same value back.
        /// </summary>
        public override string SharedEditLink
        {
            get
            {
                return ResolveStringForKey("sharedEditLink");
            }
            set
            {
                SetValueForKey("sharedEditLink", value);
            }
        }

        public override string SharedViewLink
        {
            get
            {
                return ResolveStringForKey("sharedViewLink");
            }
            set
            {
                SetValueForKey("sharedViewLink", value);
            }
        }

        public override ContentProperties ViewProperties
        {
            get
            {
                return GetViewProperties(this);
            }
        }

        public override string LocationPath
        {
            get
            {
                return ResolveStringForKey("locationPath");
            }
            set
            {
                SetValueForKey("locationPath", value);
            }
        }

        /// <summary>
        /// Builds display properties for any CloudFile. Owner is set only when Author is non-empty.
        /// Folders get the localized "Folder" label, and otherwise Type is used, with the three
        /// native Google type names replaced by localized labels regardless of case.
        /// </summary>
        public static ContentProperties GetViewProperties(CloudFile cloudFile)
        {
            ContentProperties newProperties = new ContentProperties();
            if (!CPStringUtility.IsNullOrEmpty(cloudFile.Author))
            {
                newProperties.Owner = cloudFile.Author;
            }

            if (cloudFile.IsFolder)
            {
                newProperties.ContentType = NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.Folder);
            }
            else
            {
                string type = cloudFile.Type;
                if (type.ToLower().Equals("googledoc"))
                {
                    type = NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.GoogleDoc);
                }
                else if (type.ToLower().Equals("googlespreadsheet"))
                {
                    type = NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.GoogleSheet);
                }
                else if (type.ToLower().Equals("googleslides"))
                {
                    type = NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.GoogleSlide);
                }

                newProperties.ContentType = type;
            }

            string ownerName = cloudFile.ProviderOwnerName;
            string ownerEmail = cloudFile.ProviderOwnerEmail;
            // Each owner line is added after a newline when it is present and replaced by a space
            // when it is absent. For example, an owner name N with no email gives the Google
            // label, then "\nN", then " ".
            newProperties.ContentLocation = NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.Google) + (CPStringUtility.IsNullOrEmpty(ownerName) ? " " : "\n" + ownerName) + (CPStringUtility.IsNullOrEmpty(ownerEmail) ? " " : "\n" + ownerEmail);

            string locationPath = CPStringUtility.IsNullOrEmpty(cloudFile.LocationPath) ? "" : cloudFile.LocationPath;
            // Only one leading slash is removed before the account prefix is added.
            if ((!CPStringUtility.IsNullOrEmpty(locationPath)) && NativeStringUtility.Substring(locationPath, 0, 1).Equals("/"))
            {
                locationPath = NativeStringUtility.Substring(locationPath, 1, locationPath.Length-1);
            }
            // For example, LocationPath "/Docs/Q1" and given name G give "G's " + account label +
            // "/Docs/Q1", and an empty path gives just the label followed by "/".
            locationPath = (CPStringUtility.IsNullOrEmpty(cloudFile.ProviderOwnerGivenName) ? "" : cloudFile.ProviderOwnerGivenName + "'s ") + NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.GoogleAccount) + "/" + locationPath;

            newProperties.LocationPath = locationPath;

            return newProperties;
        }

        public override void SetCloudFileOwnerInfo(CPJSONObject userInfo)
        {
            SetOwnerInfo(this, userInfo);
        }

        /// <summary>
        /// Copies the user's name (stored under the same key used for file names), given_name and
        /// email into the ProviderOwner keys that the owner getters and GetViewProperties read.
        /// </summary>
        public static void SetOwnerInfo(CloudFile cloudFile, CPJSONObject userInfo)
        {
            cloudFile.SetValueForKey("ProviderOwnerName", userInfo.ResolveStringForKey(CloudFile.FileNameKey));
            cloudFile.SetValueForKey("ProviderOwnerGivenName", userInfo.ResolveStringForKey("given_name"));
            cloudFile.SetValueForKey("ProviderOwnerEmail", userInfo.ResolveStringForKey("email"));
        }
    }
}
