/*
 * Wraps one Box item's JSON and answers the generic cloud-file questions from its keys, such as
 * type, name, size, owner and parent. Path identifiers join a "file" or "folder" type to the item
 * id with CloudFile.PATH_SEPARATOR, and ExtractType and ExtractItemId split them again. Several
 * getters cache what they resolve from the backing store. Owner fields are read back from keys
 * that SetOwnerInfo writes, so SetCloudFileOwnerInfo has to run before ViewProperties if the owner
 * name and email are to appear in the location text.
 */
using System;


namespace Infragistics
{
    /// <summary>
    /// Represents a file in a Box account.
    /// </summary> 
    public class BoxFile : CloudFile
    {
        
        public BoxFile( CPJSONObject json, string providerId ) : base( json, providerId )
        {
            
        }
        
        
        public override bool IsFolder
        {
            get
            {
                // The Box "type" value is compared exactly, so only the lowercase "folder" counts
                // as a folder; a missing type means a file.
                String type = this.ResolveStringForKey(FileTypeKey);
                return ( ( type != null ) && ( type.Equals("folder")) );
            }
        }

        public override bool CopyEnabled
        {
            get
            {
                return true;
            }
        }

        public override bool DeleteEnabled
        {
            get
            {
                return true;
            }
        }

        public override bool DownloadEnabled
        {
            get
            {
                return IsDownloadEnabled( this );
            }
        }

        /// <summary>
        /// Static so that other CloudFile instances can share the rule that folders can't be
        /// downloaded and every other item can.
        /// </summary>
        public static bool IsDownloadEnabled( CloudFile file )
        {
            return !file.IsFolder;
        }

        public override bool MoveEnabled
        {
            get
            {
                return true;
            }
        }

        public override string Name
        {
            get
            {
                return this.ResolveStringForKey(FileNameKey);
            }
        }

        
        /// <summary>
        /// An identifier that already contains the separator is returned as it is; a bare id gets
        /// the "file__" prefix, so "123" becomes "file__123".
        /// </summary>
        public static String ConvertToNewFormat( String pathIdentifier )
        {
            if ( NativeStringUtility.Contains(pathIdentifier, CloudFile.PATH_SEPARATOR))
            {
                return pathIdentifier;
            }
            return "file__" + pathIdentifier;
        }

        // Only Files and Folders have path identifiers
        public override String PathIdentifier 
        {
            get
            {
            	String _id = this.ResolveStringForKey("id");
                if (_id != null)
                {
                    // The type part comes from IsFolder, so a folder with id 42 becomes "folder" +
                    // separator + "42". ExtractType and ExtractItemId read components 0 and 1
                    // back.
                    return (this.IsFolder ? "folder" : "file") + CloudFile.PATH_SEPARATOR + _id;
                }
                return null;                
            }
        }


        public String ParentPathIdentifier
        {
            get
            {
                // Reads parent.id in one key-path lookup. The result is always built with the
                // folder type, and a missing or empty id gives null.
                String parentId = this.ResolveStringForKeyPath(new CPList{ "parent", "id" } );
                if ( !CPStringUtility.IsNullOrEmpty( parentId ) )
                {
                    return "folder" + CloudFile.PATH_SEPARATOR + parentId;
                }
                return null;
            }
        }


        public static String ExtractType( String pathIdentifier )
        {
            return CloudFile.ExtractPathIdentifierComponent(pathIdentifier, 0);
        }


        public static String ExtractItemId( String pathIdentifier )
        {
            return CloudFile.ExtractPathIdentifierComponent(pathIdentifier, 1);
        }


        public override long Size
        {
            get
            {
                return this.ResolveLongForKey("size");
            }
        }
        
        
        private CPDateTime _mDate;

        private bool _mdateChecked;

    
        public override CPDateTime ModifiedDate
        {
            get
            {
                // _mdateChecked is set before parsing, so the string is parsed only once; a
                // missing "modified_at" caches null and isn't looked up again.
                if (!_mdateChecked)
                {
                    _mdateChecked = true;
                    var mods = this.ResolveStringForKey("modified_at");
                    if (mods == null)
                    {
                        _mDate = null;
                    }
                    else
                    {
                        // The value is read as UTC using the RFC 3339 format with a timezone part.
                        _mDate = CPDateTime.CreateFromUTCTimeString(mods, CPDateTime.GetRFC3339FormatStringWithTimezone());
                    }

                }
                return _mDate;
            }
        }

        public override string MimeType
        {
            get
            {
                return null;
            }
        }

        public override bool IsInTrash
        {
            get
            {
                return false;
            }
        }

        public override String EmbedUrl
        {
            get
            {
                return null;
            }
        }

        public override string DownloadUrl
        {
            get
            {
                return null;
            }
        }


        public override string OpenUrl
        {
            get
            {
            	String id = this.ResolveStringForKey("id");
                // If "id" is missing, string concatenation treats null as empty and the bare
                // prefix is returned.
                return "https://app.box.com/file/" + id;
            }
        }


        public override String Author
        {
            get
            {
                // OwnedBy resolves "owned_by" on demand; a missing owner object gives a null
                // author.
                CPJSONObject ownedBy = OwnedBy;
                if ( ownedBy == null )
                {
                    return null;
                }
                return ownedBy.ResolveStringForKey(FileNameKey);
            }
        }

        public override string ProviderOwnerName
        {
            get
            {
                // These three keys aren't Box fields: SetOwnerInfo writes them into the backing
                // store after the item is loaded.
                return this.ResolveStringForKey("ProviderOwnerName");
            }
        }

        public override string ProviderOwnerGivenName
        {
            get
            {
                return this.ResolveStringForKey("ProviderOwnerGivenName");
            }
        }

        public override string ProviderOwnerEmail
        {
            get
            {
                return this.ResolveStringForKey("ProviderOwnerEmail");
            }
        }

        private CPJSONObject OwnedBy
        {
            get
            {
                // The lookup is cached only once it finds an object; while "owned_by" is absent it
                // is resolved again on each access.
                if (_ownedBy == null)
                {
                    _ownedBy = this.ResolveJSONForKey("owned_by");
                }
                return _ownedBy;
            }
        }

        private CPJSONObject _ownedBy;

        private string _ownerId;

        private string _parentId;

        public String OwnerId
        {
            get
            {
                // The owner id is cached after the first non-null read; OwnedBy has to resolve to
                // an object here, since it is dereferenced without a check.
                if (_ownerId == null)
                {
                    _ownerId = OwnedBy.ResolveStringForKey("id");
                }
                return _ownerId;
            }
        }


        
        public String ParentId
        {
            get
            {
                // A missing "parent" object returns null without caching, so later calls look it
                // up again.
                if ( _parentId == null )
                {
                    CPJSONObject parent = this.ResolveJSONForKey("parent");
                    if ( parent == null )
                    {
                        return null;
                    }
                    _parentId = parent.ResolveStringForKey("id");
                }
                return _parentId;
            }
        }

        /// <summary>
        /// Files give null and folders give the constant "folder" rather than a path.
        /// </summary>
        public override String ResolveFilePath()
        {
            if ( !IsFolder )
            {
                return null;
            }
            
            return "folder";
        }

        
        public override String ResolveDestinationPathWithFile( CloudFile file )
        {
            // The destination is this item's own path identifier; the file argument doesn't change
            // the result.
            return PathIdentifier;
        }

        
        public override CloudProviderType ProviderType
        {
            get
            {
                return CloudProviderType.Box;
            }
        }


        public override string ResourceVersionIdentifier
        {
            get
            {
                return this.ResolveStringForKey("etag");
            }
        }


        public override String OpenInAppUrl
        {
            get
            {
                return EncodeInAppUrl( this );
            }
        }


        public static string EncodeInAppUrl( CloudFile file )
        {
            return null;
        }


        public override String SharedEditLink
        {
            get
            {
                return this.ResolveStringForKey("sharedEditLink");
            }
            set
            {
                // Shared links are written into the same backing store that the getters read,
                // under "sharedEditLink" and "sharedViewLink".
                this.SetValueForKey("sharedEditLink", ( Object ) value);
            }
        }



        public override String SharedViewLink
        {
            get
            {
                return this.ResolveStringForKey("sharedViewLink");
            }
            set
            {
                this.SetValueForKey("sharedViewLink", value);
            }
        }


        public override ContentProperties ViewProperties
        {
            get
            {
                return GetViewProperties(this);
            }
        }

        /// <summary>
        /// Builds owner, content type, a location line and a folder path; it takes a CloudFile and
        /// reads only base-class members, so other file types can reuse it.
        /// </summary>
        public static ContentProperties GetViewProperties( CloudFile cloudFile )
        {
            ContentProperties props = new ContentProperties();   
            if ( !CPStringUtility.IsNullOrEmpty( cloudFile.Author ) )
            {
                props.Owner = cloudFile.Author;
            }
            
            if ( cloudFile.IsFolder )
            {
                // Folders get a localized "Folder" label; other items use the file's Type.
                props.ContentType = NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.Folder);
            }
            else
            {
                props.ContentType = cloudFile.Type;
            }
            
            string ownerName = cloudFile.ProviderOwnerName;
            string ownerEmail = cloudFile.ProviderOwnerEmail;
            // The localized Box label is followed by the owner name and the email, each on its own
            // line; a missing value adds a single space instead.
            props.ContentLocation = NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.Box) + 
                                    (CPStringUtility.IsNullOrEmpty(ownerName) ? " " : "\n" + ownerName) + 
                                    (CPStringUtility.IsNullOrEmpty(ownerEmail) ? " " : "\n" + ownerEmail);
            
            String locationPath = "";
            var pathCollection = cloudFile.ResolveListForKeyPath(new CPList{"path_collection", "entries"});
            if ( pathCollection != null )
            {
                // Entries whose integer id resolves to 0 are skipped. With entries 0, 12 "Docs"
                // and 34 "Reports", the path becomes "/Docs/Reports".
                for ( int i = 0; i < pathCollection.Count; i++ )
                {
                    var pathItem = CPJSONObject.CreateFromJSONObject(pathCollection[ i ]);
                    if ( pathItem.ResolveIntegerForKey("id") != 0 )
                    {
                        locationPath += "/" + pathItem.ResolveStringForKey(FileNameKey);
                    }
                }
            }
            
            // An empty path ends with "/" after the account label. Otherwise the joined path
            // follows it, as in G's, the label, then "/Docs/Reports" for a given name G.
            if ( CPStringUtility.IsNullOrEmpty( locationPath ) )
            {
                locationPath = ( CPStringUtility.IsNullOrEmpty( cloudFile.ProviderOwnerGivenName ) ? "" : cloudFile.ProviderOwnerGivenName + "'s " ) + NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.BoxAccount) +"/";
            }
            else
            {
                locationPath = ( CPStringUtility.IsNullOrEmpty( cloudFile.ProviderOwnerGivenName ) ? "" : cloudFile.ProviderOwnerGivenName + "'s " ) + NativeRequestLocalizeUtil.Localize(RequestsLocalizationKeys.BoxAccount) + locationPath;
            }
            props.LocationPath = locationPath;
            
            return props;    
        }


        public override void SetCloudFileOwnerInfo( CPJSONObject userInfo )
        {
            SetOwnerInfo( this, userInfo );
        }


        public static void SetOwnerInfo( CloudFile cloudFile, CPJSONObject userInfo )
        {
            // The user's "name" goes into both the owner name and the given name, and "login"
            // becomes the email.
            cloudFile.SetValueForKey("ProviderOwnerName", userInfo.ResolveStringForKey(FileNameKey));
            cloudFile.SetValueForKey("ProviderOwnerGivenName", userInfo.ResolveStringForKey(FileNameKey));
            cloudFile.SetValueForKey("ProviderOwnerEmail", userInfo.ResolveStringForKey("login"));
        }

    }
}
