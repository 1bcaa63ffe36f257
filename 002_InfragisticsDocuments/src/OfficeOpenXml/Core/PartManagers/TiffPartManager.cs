/*
 * Describes TIFF image parts: the shared instance gives a base part name for each application, the
 * image/tiff content type and ImageFormat.Tiff. Load, save, numbering and the relationship type
 * come from ImagePartManagerBase.
 */
using Infragistics.Imaging;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal sealed class TiffPartManager : ImagePartManagerBase
    {
        public const string ContentTypeValue = "image/tiff";

        public const string BaseExcelPartNameValue = "/xl/media/image.tiff";
        public const string BasePowerPointPartNameValue = "/ppt/media/image.tiff";
        public const string BaseWordPartNameValue = "/word/media/image.tiff";

        public static readonly TiffPartManager Instance = new TiffPartManager();

        /// <summary>
        /// The constructor is private, so Instance is the only object built directly. Per-part
        /// copies come from CloneForSerialization.
        /// </summary>
        TiffPartManager()
        {
        }

        public override string BaseExcelPartName
        {
            get
            {
                return TiffPartManager.BaseExcelPartNameValue;
            }
        }

        public override string BasePowerPointPartName
        {
            get { return TiffPartManager.BasePowerPointPartNameValue; }
        }

        public override string BaseWordPartName
        {
            get { return TiffPartManager.BaseWordPartNameValue; }
        }

        public sealed override string ContentType
        {
            get
            {
                return "image/tiff";
            }
        }

        /// <summary>
        /// The part file name is ignored; every part handled here reports Tiff.
        /// </summary>
        public override ImageFormat GetFormat(string partFileName)
        {
            return ImageFormat.Tiff;
        }
    }
}
