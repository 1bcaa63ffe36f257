/*
 * Describes JPEG image parts: the shared instance gives a base part name for each application, the
 * image/jpeg content type and ImageFormat.Jpeg. Everything else, including load and save, comes
 * from ImagePartManagerBase.
 */
using Infragistics.Imaging;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal sealed class JpegPartManager : ImagePartManagerBase
    {
        public const string ContentTypeValue = "image/jpeg";

        public const string BaseExcelPartNameValue = "/xl/media/image.jpeg";
        public const string BasePowerPointPartNameValue = "/ppt/media/image.jpeg";
        public const string BaseWordPartNameValue = "/word/media/image.jpeg";

        /// <summary>
        /// A second JPEG content-type string. ContentType still reports image/jpeg, so new parts
        /// never get this value from this class.
        /// </summary>
        public const string AlternateContentTypeValue = "image/jpg";


        public static readonly JpegPartManager Instance = new JpegPartManager();

        /// <summary>
        /// The constructor is private, so Instance is the only object built directly. Per-part
        /// copies come from CloneForSerialization.
        /// </summary>
        JpegPartManager()
        {
        }

        public override string BaseExcelPartName
        {
            get
            {
                return JpegPartManager.BaseExcelPartNameValue;
            }
        }

        public override string BasePowerPointPartName
        {
            get { return JpegPartManager.BasePowerPointPartNameValue; }
        }

        public override string BaseWordPartName
        {
            get { return JpegPartManager.BaseWordPartNameValue; }
        }

        public sealed override string ContentType
        {
            get
            {
                return "image/jpeg";
            }
        }

        /// <summary>
        /// The part file name is ignored; every part handled here reports Jpeg.
        /// </summary>
        public override ImageFormat GetFormat(string partFileName)
        {
            return ImageFormat.Jpeg;
        }
    }
}
