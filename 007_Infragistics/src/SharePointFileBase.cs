/*
 * Shared base for SharePoint files and folders. It supplies JSON-backed names, URLs and owner
 * fields. It also defines the composite path identifier: list id, list item id and a REST URL,
 * joined by PATH_SEPARATOR. Static helpers build that identifier, split it back into its three
 * parts, and turn it into a GetItemById URL or a parent-folder identifier. Another helper extracts
 * the parent web URL. Subclasses change only the REST URL part, by overriding
 * InternalPathIdentifier.
 */
using System;
namespace Infragistics
{
	public abstract class SharePointFileBase : SharePointCloudFileBase
	{
		private CPDateTime _mDate;

		private bool _mdateChecked;

		public SharePointFileBase(CPJSONObject json, string providerId) : base(json, providerId)
		{
		}

		public override string Name
		{
			get
			{
				return ResolveStringForKey("Name");
			}
		}

		/// <summary>
		/// Only LastModifiedTime is consulted here. The result is cached after the first read, null
		/// included.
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
				string url = ResolveStringForKey("ServerRedirectedEmbedUrl");
				if (url == null)
				{
					return null;
				}
				// Strips the interactive-preview action from the redirected embed URL; a missing
				// key gives null.
				return NativeStringUtility.Replace(url, "&action=interactivepreview", "");
			}
		}

		public override string DownloadUrl
		{
			get
			{
				return ResolveStringForKey("EncodedAbsUrl");
			}
		}

		/// <summary>
		/// Opening falls back to the embed URL unless a subclass overrides it.
		/// </summary>
		public override string OpenUrl
		{
			get
			{
				return EmbedUrl;
			}
		}

		/// <summary>
		/// Builds listId + PATH_SEPARATOR + itemId + PATH_SEPARATOR + REST URL from
		/// ListItemAllFields. Missing ids become empty strings, but without an
		/// InternalPathIdentifier the whole result is null.
		/// </summary>
		public override string PathIdentifier
		{
			get
			{
				string ipi = InternalPathIdentifier;
				if (ipi != null)
				{
					string listId = ResolveStringForKeyPath(new CPList { "ListItemAllFields", "ParentList", "Id" });
					object itemId = ResolveObjectForPath(new CPList { "ListItemAllFields", "Id" });
					return (listId != null ? listId : "") + PATH_SEPARATOR + (itemId != null ? NativeStringUtility.ToString(itemId) : "") + PATH_SEPARATOR + ipi;
				}
				return null;
			}
		}

		/// <summary>
		/// Defaults to the OData id; SharePointFolder overrides this for newer servers.
		/// </summary>
		public virtual string InternalPathIdentifier
		{
			get
			{
				return SharePointCloudFileBase.GetODataId(this);
			}
		}

		/// <summary>
		/// Each Extract helper splits on PATH_SEPARATOR and returns null for null input or fewer
		/// than three parts. Part 0 is the list id, part 1 the item id and part 2 the REST URL.
		/// </summary>
		public static string ExtractListId(string pathIdentifier)
		{
			if (pathIdentifier == null)
			{
				return null;
			}
			string[] parts = NativeStringUtility.Split(pathIdentifier, PATH_SEPARATOR);
			if (parts.Length < 3)
			{
				return null;
			}
			return parts[0];
		}

		public static string ExtractListItemId(string pathIdentifier)
		{
			if (pathIdentifier == null)
			{
				return null;
			}
			string[] parts = NativeStringUtility.Split(pathIdentifier, PATH_SEPARATOR);
			if (parts.Length < 3)
			{
				return null;
			}
			return parts[1];
		}

		public static string ExtractPath(string pathIdentifier)
		{
			if (pathIdentifier == null)
			{
				return null;
			}
			string[] parts = NativeStringUtility.Split(pathIdentifier, PATH_SEPARATOR);
			if (parts.Length < 3)
			{
				return null;
			}
			return parts[2];
		}

		public static string GetItemByIdUrl(string pathIdentifier)
		{
			if (pathIdentifier == null)
			{
				return null;
			}
			string[] parts = NativeStringUtility.Split(pathIdentifier, PATH_SEPARATOR);
			if (parts.Length < 3)
			{
				return null;
			}
			// The base URL comes from the lower-cased REST URL, so the returned prefix is lower
			// case.
			string[] baseUrls = NativeStringUtility.Split(parts[2].ToLower(), "_api/web");
			if (baseUrls.Length == 0)
			{
				return null;
			}
			string listId = parts[0];
			listId = NativeStringUtility.Replace(listId, "{", "");
			listId = NativeStringUtility.Replace(listId, "}", "");
			return baseUrls[0] + "_api/web/Lists(guid'" + listId + "')/GetItemById(" + parts[1] + ")";
		}

		/// <summary>
		/// Prefers the GetItemById URL. Otherwise it uses the OData id of ParentList, or failing
		/// that of ListItemAllFields, with "/ParentList" removed.
		/// </summary>
		public static string ResolveBaseUrlByFile(CloudFile file)
		{
			string baseUrl = GetItemByIdUrl(file.PathIdentifier);
			if (baseUrl == null)
			{
				var parentInfo = file.ResolveJSONForKey("ParentList");
				if (parentInfo != null)
				{
					baseUrl = parentInfo.ResolveStringForKey("odata.id").Replace("/ParentList", "");
				}
				else
				{
					parentInfo = file.ResolveJSONForKey("ListItemAllFields");
					baseUrl = parentInfo.ResolveStringForKey("odata.id").Replace("/ParentList", "");
				}
			}
			return baseUrl;
		}

		/// <summary>
		/// Treats the presence of __metadata as the marker for servers older than 2016.
		/// </summary>
		public static bool IsSharePointVersionLessThan2016(CPJSONObject obj)
		{
			return obj.ContainsKey("__metadata");
		}

		/// <summary>
		/// A trailing slash on siteUrl is removed first. The 2013 form prefixes filePath with the
		/// path part of siteUrl and leaves it unescaped; the other form escapes it into a
		/// decodedurl argument.
		/// </summary>
		public static string CreatePathIdentifier(string siteUrl, string listId, string itemId, string filePath, bool use2013FriendlyId)
		{
			if (NativeStringUtility.EndsWith(siteUrl, "/"))
			{
				siteUrl = NativeStringUtility.Substring(siteUrl, 0, siteUrl.Length - 1);
			}

			string url;
			if (use2013FriendlyId)
			{
				string path = CPStringUtility.GetPathFromURL(siteUrl) + filePath;
				url = siteUrl + "/_api/web/GetFileByServerRelativeUrl('" + path + "')";
			}
			else
			{
				// % must be escaped before #, or the % added by %23 would be escaped again. For
				// example, "/Docs/50%#1.txt" becomes "/Docs/50%25%231.txt".
				filePath = NativeStringUtility.Replace(filePath, "%", "%25");
				filePath = NativeStringUtility.Replace(filePath, "#", "%23");
				url = siteUrl + "/_api/web/GetFileByServerRelativePath(decodedurl='" + filePath + "')";
			}
			return listId + PATH_SEPARATOR + itemId + PATH_SEPARATOR + url;
		}

		public override CloudProviderType ProviderType
		{
			get
			{
				return CloudProviderType.SharePoint;
			}
		}

		public static string GetParentWebUrlFromPathIdentifier(string pathIdentifier)
		{

			// Returns null when "__http" is absent, or when "/_api/" is absent or at index 0. The
			// web URL starts PATH_SEPARATOR.Length characters after "__http" is found and ends
			// before "/_api/".
			int index = NativeStringUtility.IndexOf(pathIdentifier, "__http");
			if (index < 0)
			{
				return null;
			}
			int index2 = NativeStringUtility.IndexOf(pathIdentifier, "/_api/");
			if (index2 <= 0)
			{
				return null;
			}
			int parentIndex = index + PATH_SEPARATOR.Length;
			return NativeStringUtility.Substring(pathIdentifier, parentIndex, index2 - parentIndex);
		}

		public string ParentWebUrl
		{
			get
			{
				return GetParentWebUrlFromPathIdentifier(PathIdentifier);
			}
		}

		/// <summary>
		/// All three parts must be non-empty. For example,
		/// "...GetFileByServerRelativePath(decodedurl='/sites/a/Docs/f.txt')" becomes
		/// "...GetFolderByServerRelativePath(decodedurl='/sites/a/Docs')". The Folder method is
		/// swapped in, the text is cut at the last slash, and "')" is re-added.
		/// </summary>
		public static string ResolveParentPathFromPathIdentifier(string pathIdentifier)
		{
			string listId = ExtractListId(pathIdentifier);
			if (CPStringUtility.IsNullOrEmpty(listId))
			{
				return null;
			}
			string listItemId = ExtractListItemId(pathIdentifier);
			if (CPStringUtility.IsNullOrEmpty(listItemId))
			{
				return null;
			}
			string path = ExtractPath(pathIdentifier);
			if (CPStringUtility.IsNullOrEmpty(path))
			{
				return null;
			}
			path = NativeStringUtility.Replace(path, "GetFileByServerRelativePath", "GetFolderByServerRelativePath");
			path = NativeStringUtility.Replace(path, "GetFileByServerRelativeUrl", "GetFolderByServerRelativeUrl");
			int lastindex = NativeStringUtility.LastIndexOf(path, "/");
			return listId + PATH_SEPARATOR + listItemId + PATH_SEPARATOR + NativeStringUtility.Substring(path, 0, lastindex) + "')";
		}
	}
}
