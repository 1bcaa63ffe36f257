/*
 * Models a SharePoint folder that can be deleted but not copied or moved. It reports ItemCount as
 * its size and reuses the view and owner logic of SharePointFile. Its InternalPathIdentifier
 * switches to a GetFolderById URL on newer servers, and that URL feeds the composite
 * PathIdentifier built in SharePointFileBase.
 */
using System;
namespace Infragistics
{
	public class SharePointFolder : SharePointFileBase
	{
		public SharePointFolder(CPJSONObject json, string providerId) : base(json, providerId)
		{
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

		public override long Size
		{
			get
			{
				return ResolveIntegerForKey("ItemCount");
			}
		}

		public override bool SupportsFolderSize
		{
			get
			{
				return true;
			}
		}

		public override string InternalPathIdentifier
		{
			get
			{
				// Pre-2016 JSON keeps the OData id. Otherwise the folder is addressed by
				// ListItemAllFields.UniqueId under the web URL. A missing object, id or web URL
				// gives null.
				if (IsSharePointVersionLessThan2016(this))
				{
					return SharePointCloudFileBase.GetODataId(this);
				}
				CPJSONObject all = ResolveJSONForKey("ListItemAllFields");
				if (all == null)
				{
					return null;
				}
				string folderId = all.ResolveStringForKey("UniqueId");
				if (folderId == null)
				{
					return null;
				}
				// The web URL comes from SPWebUrl when present; otherwise it is the OData id up to
				// "/_api/".
				string webEncodedUrl = ResolveStringForKey("SPWebUrl");
				if (webEncodedUrl == null)
				{
					string url = SharePointCloudFileBase.GetODataId(this);
					if (url == null)
					{
						return null;
					}

					string key = "/_api/";
					int index = NativeStringUtility.IndexOf(url, key);
					if (index < 0)
					{
						return null;
					}
					webEncodedUrl = NativeStringUtility.Substring(url, 0, index);
				}
				return webEncodedUrl + "/_api/web/GetFolderById('" + folderId + "')";
			}
		}

		/// <summary>
		/// Case-insensitive check for any of the three folder REST forms; a null path throws.
		/// </summary>
		public static bool IsFolderPath(string path)
		{
			string lowerCase = path.ToLower();
			return NativeStringUtility.Contains(lowerCase, "/_api/web/getfolderbyid('") || NativeStringUtility.Contains(lowerCase, "/_api/web/getfolderbyserverrelativeurl('") || NativeStringUtility.Contains(lowerCase, "/_api/web/getfolderbyserverrelativepath(");
		}

		public override void SetCloudFileOwnerInfo(CPJSONObject userInfo)
		{
			SharePointFile.SetOwnerInfo(this, userInfo);
		}

		public override ContentProperties ViewProperties
		{
			get
			{
				return SharePointFile.GetViewProperties(this);
			}
		}
	}
}
