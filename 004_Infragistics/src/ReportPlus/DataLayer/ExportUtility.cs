using System;
using System.IO;
using System.Reflection;
using SkiaSharp;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Helpers shared by the dashboard exporters.
    /// </summary>
    public class ExportUtility
    {
        /// <summary>
        /// The logo used when the dashboard brings none: the image embedded in this assembly under
        /// the given resource name. No name, or no such resource, means no logo.
        /// </summary>
        public static SKBitmap GetDefaultExportLogo(string defaultLogoName)
        {
            if (string.IsNullOrEmpty(defaultLogoName))
            {
                return null;
            }
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(defaultLogoName))
            {
                return stream == null ? null : SKBitmap.Decode(stream);
            }
        }
    }
}
