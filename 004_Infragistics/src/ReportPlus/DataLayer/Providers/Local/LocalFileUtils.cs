using System;
using System.IO;

namespace Infragistics.ReportPlus.DataLayer.Providers.Local
{
    /// <summary>
    /// Ids of local files and folders are "local:" followed by the path below the root folder,
    /// with "/" between the parts.
    /// </summary>
    public class LocalFileUtils
    {
        public const string IdPrefix = "local:";

        public static string GetPathFromId(string id)
        {
            if (id == null)
                return null;
            return id.StartsWith(IdPrefix, StringComparison.Ordinal) ? id.Substring(IdPrefix.Length) : id;
        }

        /// <summary>
        /// The extension without the dot, or an empty string.
        /// </summary>
        public static string GetFileExtension(string path)
        {
            string ext = Path.GetExtension(path);
            return string.IsNullOrEmpty(ext) ? "" : ext.Substring(1);
        }

        /// <summary>
        /// The full path of an item id below the root folder; ids that climb out of the root are
        /// refused (null).
        /// </summary>
        public static string GetFullPath(string rootDirectory, string id)
        {
            string relative = GetPathFromId(id).Replace('/', Path.DirectorySeparatorChar);
            string root = Path.GetFullPath(rootDirectory);
            string full = Path.GetFullPath(Path.Combine(root, relative));
            string rootWithSeparator = root.EndsWith(Path.DirectorySeparatorChar.ToString()) ? root : root + Path.DirectorySeparatorChar;
            return full.StartsWith(rootWithSeparator, StringComparison.Ordinal) ? full : null;
        }
    }
}
