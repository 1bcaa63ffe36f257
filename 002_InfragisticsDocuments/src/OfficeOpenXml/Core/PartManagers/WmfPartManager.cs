/*
 * Describes WMF image parts: the shared instance gives a base part name for each application, the
 * image/x-wmf content type and ImageFormat.Wmf. Load, save, numbering and the relationship type
 * come from ImagePartManagerBase.
 */
using Infragistics.Imaging;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal sealed class WmfPartManager : ImagePartManagerBase
    {
        public const string ContentTypeValue = "image/x-wmf";

        public const string BaseExcelPartNameValue = "/xl/media/image.wmf";
        public const string BasePowerPointPartNameValue = "/ppt/media/image.wmf";
        public const string BaseWordPartNameValue = "/word/media/image.wmf";

        public static readonly WmfPartManager Instance = new WmfPartManager();

        /// <summary>
        /// The constructor is private, so Instance is the only object built directly. Per-part
        /// copies come from CloneForSerialization.
        /// </summary>
        WmfPartManager()
        {
        }

        public override string BaseExcelPartName
        {
            get
            {
                return WmfPartManager.BaseExcelPartNameValue;
            }
        }

        public override string BasePowerPointPartName
        {
            get { return WmfPartManager.BasePowerPointPartNameValue; }
        }

        public override string BaseWordPartName
        {
            get { return WmfPartManager.BaseWordPartNameValue; }
        }

        public sealed override string ContentType
        {
            get
            {
                return "image/x-wmf";
            }
        }

        /// <summary>
        /// The part file name is ignored; every part handled here reports Wmf.
        /// </summary>
        public override ImageFormat GetFormat(string partFileName)
        {
            return ImageFormat.Wmf;
        }

    }
}
