
/*
 * Wraps an Infragistics item's JSON as a CloudFile that is never a folder and never allows copy,
 * delete, download or move, and whose date, mime type, author and URLs are all null. Its
 * PathIdentifier joins the owner's user id, given at construction, with the item id, and
 * ExtractOwnerUserId and ExtractItemId split that composite back apart. Owner name and email come
 * from Owner keys in the JSON.
 */
namespace Infragistics
{
    public class InfragisticsFile : CloudFile
    {
        /// <summary>
        /// Set once in the constructor; it becomes the first component of PathIdentifier.
        /// </summary>
        private string _ownerUserId;

        public InfragisticsFile(CPJSONObject json, string ownerUserId, string providerId) : base(json, providerId)
        {
            _ownerUserId = ownerUserId;
        }

        public override bool IsFolder
        {
            get
            {
                return false;
            }
        }

        public override bool CopyEnabled
        {
            get
            {
                return false;
            }
        }

        public override bool DeleteEnabled
        {
            get
            {
                return false;
            }
        }

        public override bool DownloadEnabled
        {
            get
            {
                return false;
            }
        }

        public override bool MoveEnabled
        {
            get
            {
                return false;
            }
        }

        public override string Name
        {
            get
            {
                return ResolveStringForKey(CloudFile.FileNameKey);
            }
        }

        public override string PathIdentifier
        {
            get
            {
                // For example, owner "u1" and id "42" give "u1" + separator + "42"; a missing id
                // gives null rather than an identifier with only the owner part.
                string pid = InternalPathIdentifier;

                if (pid != null)
                {
                    return _ownerUserId + CloudFile.PATH_SEPARATOR + pid;
                }

                return null;
            }
        }

        /// <summary>
        /// Virtual so that a subclass can supply a different raw id while keeping the owner prefix.
        /// </summary>
        public virtual string InternalPathIdentifier
        {
            get
            {
                return ResolveStringForKey("id");
            }
        }

        /// <summary>
        /// Components 0 and 1 follow the owner-then-item order in which PathIdentifier builds the
        /// identifier.
        /// </summary>
        public static string ExtractOwnerUserId(string pathIdentifier)
        {
            return CloudFile.ExtractPathIdentifierComponent(pathIdentifier, 0);
        }

        public static string ExtractItemId(string pathIdentifier)
        {
            return CloudFile.ExtractPathIdentifierComponent(pathIdentifier, 1);
        }

        public override long Size
        {
            get
            {
                // Read directly as a long, unlike GoogleFile, which parses a string.
                return ResolveLongForKey("size");
            }
        }

        public override CPDateTime ModifiedDate
        {
            get
            {
                return null;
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

        public override string Author
        {
            get
            {
                return null;
            }
        }

        public override string ProviderOwnerName
        {
            get
            {
                return ResolveStringForKey("OwnerFullName");
            }
        }

        public override string ProviderOwnerGivenName
        {
            get
            {
                return ResolveStringForKey("OwnerFirstName");
            }
        }

        public override string ProviderOwnerEmail
        {
            get
            {
                return ResolveStringForKey("OwnerEmail");
            }
        }

        public override string EmbedUrl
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
                return null;
            }
        }

        public override bool SupportsFolderSize
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The destination is this item's own composite identifier; the file argument is not used.
        /// </summary>
        public override string ResolveDestinationPathWithFile(CloudFile file)
        {
            return PathIdentifier;
        }

        public override CloudProviderType ProviderType
        {
            get
            {
                return CloudProviderType.Infragistics;
            }
        }
    }
}
