/*
 * Base class for SharePoint cloud entries. Its two static helpers let the other SharePoint types
 * read an object's OData identifier and cut a REST URL back to its web URL.
 */
using System;
namespace Infragistics
{
	public abstract class SharePointCloudFileBase : CloudFile
	{
		public SharePointCloudFileBase(CPJSONObject json, string providerId) : base(json, providerId)
		{
		}

		public static string GetParentWebUrl(string apiUrl)
		{

			string key = "/_api/";
			int index = NativeStringUtility.IndexOf(apiUrl.ToLower(), key);
			if (index < 0)
			{
				return null;
			}
			return NativeStringUtility.Substring(apiUrl, 0, index);
		}

		public static string GetODataId(CPJSONObject obj)
		{
			if (obj == null) { return null; }
			// The verbose JSON form nests the id under __metadata; otherwise the flat odata.id key
			// is read.
			if (obj.ContainsKey("__metadata"))
			{
				return obj.ResolveJSONForKey("__metadata").ResolveStringForKey("id");
			}
			return obj.ResolveStringForKey("odata.id");
		}
	}
}
