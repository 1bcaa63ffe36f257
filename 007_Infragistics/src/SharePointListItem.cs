/*
 * Models a row in a SharePoint list. It is not a folder, can be deleted but not copied or moved,
 * and reports no size. Its display URL is built from the parent web, the parent list's root folder
 * and the item's Id. The parent list's OData id, read from the nested ParentList object, drives
 * both ParentWebUrl and ListId.
 */
using System;
namespace Infragistics
{
	public class SharePointListItem : SharePointCloudFileBase
	{
		/// <summary>
		/// Cached ModifiedDate; _mdateChecked ensures parsing runs only on the first read.
		/// </summary>
		private CPDateTime _mDate;

		private bool _mdateChecked;

		public SharePointListItem(CPJSONObject json, string providerId) : base(json, providerId)
		{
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
				return true;
			}
		}

		public override bool MoveEnabled
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Items are named by DisplayName, while lists and sites use Title.
		/// </summary>
		public override string Name
		{
			get
			{
				return ResolveStringForKey("DisplayName");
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
				return ResolveStringForKey("ServerRedirectedEmbedUrl");
			}
		}

		public override string DownloadUrl
		{
			get
			{
				return ResolveStringForKey("EncodedAbsUrl");
			}
		}

		public override string OpenUrl
		{
			get
			{
				// The site URL is reduced by URLByRemovingPath because the root folder's
				// server-relative URL is appended next. For example, root folder
				// "/sites/a/Lists/T" and Id 7 end the URL in
				// "/sites/a/Lists/T/DispForm.aspx?ID=7".
				string siteUrl = CPStringUtility.URLByRemovingPath(ParentWebUrl);
				return siteUrl
					   + ResolveStringForKeyPath(new CPList { "ParentList", "RootFolder", "ServerRelativeUrl" })
					   + "/DispForm.aspx?ID=" + ResolveStringForKey("Id");
			}
		}

		public override string OriginalType
		{
			get
			{
				return ResolveStringForKey("ContentType");
			}
		}

		/// <summary>
		/// With IsFolder false in this class, Type returns ContentType.
		/// </summary>
		public override string Type
		{
			get
			{
				if (IsFolder)
				{
					return TypeFolder;
				}
				return OriginalType;
			}
		}

		public override CloudProviderType ProviderType
		{
			get
			{
				return CloudProviderType.SharePoint;
			}
		}

		/// <summary>
		/// Reads the key "ID", whereas OpenUrl uses "Id".
		/// </summary>
		public string ListItemID
		{
			get
			{
				return ResolveStringForKey("ID");
			}
		}

		/// <summary>
		/// Both ParentWebUrl and ListId derive from the parent list's OData id rather than from
		/// this item's own id.
		/// </summary>
		public string ParentWebUrl
		{
			get
			{
				return SharePointCloudFileBase.GetParentWebUrl(ListODataId);
			}
		}

		public string ListId
		{
			get
			{
				return SharePointList.GetListId(ListODataId);
			}
		}

		/// <summary>
		/// Null when ParentList is missing, since GetODataId returns null for a null object.
		/// </summary>
		private string ListODataId
		{
			get
			{
				return SharePointCloudFileBase.GetODataId(ResolveJSONForKey("ParentList"));
			}
		}
	}
}
