/*
 * A document library entry. Its path identifier tags the library's OData id with a "LibFolder:"
 * prefix and points it at the root folder; the static helpers detect and strip that tagging.
 */
using System;
namespace Infragistics
{
	public class SharePointLibrary : SharePointListBase
	{
		public SharePointLibrary(CPJSONObject json, string providerId) : base(json, providerId)
		{
		}

		public override string SectionKey
		{
			get
			{
				return SharePointLibrarySectionKey;
			}
		}

		public override string PathIdentifier
		{
			get
			{
				return "LibFolder:" + SharePointCloudFileBase.GetODataId(this) + "/RootFolder";
			}
		}

		public static bool IsLibraryPath(string path)
		{
			return NativeStringUtility.StartsWith(path, "LibFolder:");
		}

		public static string ExtractPath(string path)
		{
			return NativeStringUtility.Replace(path, "LibFolder:", "");
		}

		/// <summary>
		/// For example, "LibFolder:X/RootFolder" yields "X". Every occurrence of either piece is
		/// removed, not only those at the ends.
		/// </summary>
		public static string ExtractBasePath(string path)
		{

			path = NativeStringUtility.Replace(path, "LibFolder:", "");
			return NativeStringUtility.Replace(path, "/RootFolder", "");
		}
	}
}
