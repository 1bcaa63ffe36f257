/*
 * A SharePoint list entry whose path identifier is its OData id prefixed with "ListFolder:".
 * GetListId recovers the list GUID from such an identifier or from a bare OData id, as
 * SharePointListItem uses it.
 */
using System;
namespace Infragistics
{
	public class SharePointList : SharePointListBase
	{
		public SharePointList(CPJSONObject json, string providerId) : base(json, providerId)
		{
		}

		public override string SectionKey
		{
			get
			{
				return SharePointListSectionKey;
			}
		}

		public override string PathIdentifier
		{
			get
			{
				return "ListFolder:" + SharePointCloudFileBase.GetODataId(this);
			}
		}

		public static string ExtractPath(string path)
		{
			return path.Replace("ListFolder:", "");
		}

		public static bool IsListFolder(string fileId)
		{
			return NativeStringUtility.StartsWith(fileId, "ListFolder:");
		}

		public static string GetListId(string pathIdentifier)
		{
			if (pathIdentifier == null)
			{
				return null;
			}

			string idBeginStr = "/_api/web/lists(guid'";
			string path = ExtractPath(pathIdentifier);
			int idIndex = NativeStringUtility.IndexOf(path.ToLower(), idBeginStr);
			if (idIndex < 0)
			{
				return null;
			}
			int retIndex = idIndex + idBeginStr.Length;
			path = NativeStringUtility.Substring(path, retIndex, path.Length - retIndex);
			int end = NativeStringUtility.IndexOf(path, "')");
			if (end <= 0)
			{
				return null;
			}
			return NativeStringUtility.Substring(path, 0, end);
		}
	}
}
