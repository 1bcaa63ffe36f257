/*
 * Describes GIF image parts: the shared instance gives a base part name for each application, the
 * GIF content type and ImageFormat.Gif. Loading, saving, numbering and the relationship type all
 * come from ImagePartManagerBase.
 */
using Infragistics.Imaging;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal sealed class GifPartManager : ImagePartManagerBase
    {
        public const string ContentTypeValue = "image/gif";

        public const string BaseExcelPartNameValue = "/xl/media/image.gif";
        public const string BasePowerPointPartNameValue = "/ppt/media/image.gif";
        public const string BaseWordPartNameValue = "/word/media/image.gif";

        public static readonly GifPartManager Instance = new GifPartManager();

        /// <summary>
        /// The constructor is private, so the static Instance is the only object built directly.
        /// Per-part copies come from CloneForSerialization, which copies it memberwise.
        /// </summary>
        GifPartManager()
        {
        }

        public override string BaseExcelPartName
        {
            get
            {
                return GifPartManager.BaseExcelPartNameValue;
            }
        }

        public override string BasePowerPointPartName
        {
            get { return GifPartManager.BasePowerPointPartNameValue; }
        }

        public override string BaseWordPartName
        {
            get { return GifPartManager.BaseWordPartNameValue; }
        }

        public sealed override string ContentType
        {
            get
            {
                return "image/gif";
            }
        }

        /// <summary>
        /// The part file name is ignored; every part handled here reports Gif.
        /// </summary>
        public override ImageFormat GetFormat(string partFileName)
        {
            return ImageFormat.Gif;
        }
    }
}
