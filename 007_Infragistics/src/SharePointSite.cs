/*
 * Models a SharePoint site as a browsable folder. It reports the site type, uses its Title as the
 * name and its Url as the path identifier, and reports no size. Copy, move and delete are
 * disabled, and IsValidDestination returns false, so nothing can be placed directly into a site.
 */
using System;
namespace Infragistics
{
	public class SharePointSite : SharePointCloudFileBase
	{
		/// <summary>
		/// Cache for ModifiedDate; the flag makes the LastModifiedTime parse run only on the first
		/// read.
		/// </summary>
		private CPDateTime _mDate;
		private bool _mdateChecked;

		public SharePointSite(CPJSONObject json, string providerId) : base(json, providerId)
		{
		}

		public override string SectionKey
		{
			get
			{
				return SharePointSiteSectionKey;
			}
		}

		public override string OriginalType
		{
			get
			{
				return SPTypeSite;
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

		/// <summary>
		/// Unlike lists and items, a site is addressed by its plain Url rather than its OData id.
		/// </summary>
		public override string PathIdentifier
		{
			get
			{
				return ResolveStringForKey("Url");
			}
		}

		/// <summary>
		/// Sites report a size of 0 rather than an item count.
		/// </summary>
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

		/// <summary>
		/// Embed, download and open URLs are all null, so a site can only be browsed into.
		/// </summary>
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

		public override bool IsValidDestination()
		{
			return false;
		}

		public override CloudProviderType ProviderType
		{
			get
			{
				return CloudProviderType.SharePoint;
			}
		}
	}
}
