/*
 * Common base for SharePoint lists and libraries, which appear as folders that cannot be deleted,
 * copied or moved. Values come from the list's REST JSON: Title is the name, ItemCount the size,
 * and the OData id the default path identifier. BaseTemplate is mapped to an SP type label for
 * OriginalType, while Type always reports a folder. SharePointList and SharePointLibrary override
 * PathIdentifier and SectionKey.
 */
using System;
namespace Infragistics
{
	public class SharePointListBase : SharePointCloudFileBase
	{
		/// <summary>
		/// BaseType values in string form; the BaseType property itself is read as an integer.
		/// </summary>
		public const string BaseTypeList = "0";

		public const string BaseTypeLibrary = "1";

		private CPDateTime _mDate;

		private bool _mdateChecked;

		public SharePointListBase(CPJSONObject json, string providerId) : base(json, providerId)
		{
		}

		public override string OriginalType
		{
			get
			{
				// Maps the BaseTemplate number to an SP type label. For example, 101 gives the
				// document library label and 2002 the personal one. The value 100 and any unlisted
				// number fall to the generic type.
				switch (BaseTemplate)
				{
					case 1100:
						return SPTypeIssueTracking;
					case 100:
					default:
						return SPTypeGeneric;
					case 101:
						return SPTypeDocumentLibrary;
					case 102:
						return SPTypeSurvey;
					case 103:
						return SPTypeLinks;
					case 104:
						return SPTypeAnnouncements;
					case 105:
						return SPTypeContacts;
					case 106:
						return SPTypeEvents;
					case 107:
						return SPTypeTasks;
					case 108:
						return SPTypeDiscussionBoard;
					case 109:
						return SPTypePictureLibrary;
					case 115:
						return SPTypeXMLFormLibrary;
					case 119:
						return SPTypeWikiPageLibrary;
					case 150:
						return SPTypeProjectTasks;
					case 301:
						return SPTypeBlogPosts;
					case 302:
						return SPTypeBlogCategories;
					case 303:
						return SPTypeBlogComments;
					case 600:
						return SPTypeExternalList;
					case 851:
						return SPTypeAssetLibrary;
					case 2002:
						return SPTypePersonalDocumentLibrary;
					case 2003:
						return SPTypePrivateDocumentLibrary;
				}
			}
		}

		public override string Type
		{
			get
			{
				return TypeFolder;
			}
		}

		public override bool IsFolder
		{
			get
			{
				return true;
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
				return ResolveStringForKey("Title");
			}
		}

		public override string PathIdentifier
		{
			get
			{
				return SharePointCloudFileBase.GetODataId(this);
			}
		}

		public override long Size
		{
			get
			{
				return ResolveIntegerForKey("ItemCount");
			}
		}

		public int BaseType
		{
			get
			{
				return ResolveIntegerForKey("BaseType");
			}
		}

		public int BaseTemplate
		{
			get
			{
				return ResolveIntegerForKey("BaseTemplate");
			}
		}

		public int ItemCount
		{
			get
			{
				return ResolveIntegerForKey("ItemCount");
			}
		}

		/// <summary>
		/// Caches the parsed LastModifiedTime after the first read; it is null when the key is
		/// absent.
		/// </summary>
		public override CPDateTime ModifiedDate
		{
			get
			{
				if (!_mdateChecked)
				{
					_mdateChecked = true;
					string datestr = ResolveStringForKey("LastModifiedTime");
					if (datestr != null)
					{
						_mDate = CPDateTime.CreateFromUTCTimeString(datestr, DateUtility.GetRFC3339FormatStringWithtMillisecondsDigits(7));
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

		/// <summary>
		/// Opening uses the server-relative URL, the same value ResolveFilePath returns.
		/// </summary>
		public override string OpenUrl
		{
			get
			{
				return ResolveStringForKey("ServerRelativeUrl");
			}
		}

		/// <summary>
		/// Joins the list's ServerRawRelativeUrl with the last "/" segment of the file name. For
		/// example, name "a/b.txt" with "/sites/x/Docs" gives "/sites/x/Docs/b.txt".
		/// </summary>
		public override string ResolveDestinationPathWithFile(CloudFile file)
		{
			string[] names = NativeStringUtility.Split(file.Name, "/");
			string filename = names[names.Length - 1];
			return ResolveStringForKey("ServerRawRelativeUrl") + "/" + filename;
		}

		public override string ResolveFilePath()
		{
			return ResolveStringForKey("ServerRelativeUrl");
		}

		public override CloudProviderType ProviderType
		{
			get
			{
				return CloudProviderType.SharePoint;
			}
		}

		/// <summary>
		/// The list's own Id from its JSON. SharePointListItem.ListId, by contrast, parses the id
		/// out of the parent list's OData id.
		/// </summary>
		public string ListId
		{
			get
			{
				return ResolveStringForKey("Id");
			}
		}

		/// <summary>
		/// The OData id cut before "/_api/"; null when that marker is absent.
		/// </summary>
		public string ParentWebUrl
		{
			get
			{
				return SharePointCloudFileBase.GetParentWebUrl(SharePointCloudFileBase.GetODataId(this));
			}
		}
	}
}
