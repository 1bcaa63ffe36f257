using System;
using System.Globalization;
using System.IO.Packaging;

namespace Infragistics.Documents.Core.Packaging
{
	/// <summary>
	/// Part name arithmetic and the W3CDTF date format of the document properties.
	/// </summary>
	internal static class PackageUtilities
	{
		/// <summary>
		/// The path of targetPartUri relative to the folder of sourceUri ("/" for the package
		/// root). For example "/xl/workbook.xml" to "/xl/worksheets/sheet1.xml" gives
		/// "worksheets/sheet1.xml", and "/" to "/xl/workbook.xml" gives "xl/workbook.xml".
		/// </summary>
		public static Uri GetRelativePath(Uri sourceUri, Uri targetPartUri)
		{
			string[] source = sourceUri.OriginalString.Split('/');
			string[] target = targetPartUri.OriginalString.Split('/');

			// The last segment of the source is its file name; only its folders count.
			int sourceFolders = source.Length - 1;
			int common = 0;
			while (common < sourceFolders && common < target.Length - 1 &&
				string.Equals(source[common], target[common], StringComparison.OrdinalIgnoreCase))
				common++;

			var path = new System.Text.StringBuilder();
			for (int i = common; i < sourceFolders; i++)
				path.Append("../");

			for (int i = common; i < target.Length; i++)
			{
				if (i > common)
					path.Append('/');

				path.Append(target[i]);
			}

			return new Uri(path.ToString(), UriKind.Relative);
		}

		/// <summary>
		/// The absolute part name that an internal relationship points at.
		/// </summary>
		public static Uri GetTargetPartPath(IPackageRelationship relationship)
		{
			Uri source = relationship.SourceUri ?? new Uri("/", UriKind.Relative);
			return PackUriHelper.ResolvePartUri(source, relationship.TargetUri);
		}

		public static string DateTimeToW3CDTFValue(DateTime value)
		{
			return value.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);
		}

		public static DateTime ParseW3CDTFValue(string value)
		{
			return DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
		}
	}
}
