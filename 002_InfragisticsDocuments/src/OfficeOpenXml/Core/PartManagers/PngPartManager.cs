/*
 * Describes PNG image parts: the shared instance gives a base part name for each application, the
 * image/png content type and ImageFormat.Png, with load and save inherited from
 * ImagePartManagerBase.
 */
using Infragistics.Imaging;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal sealed class PngPartManager : ImagePartManagerBase
    {
        public const string ContentTypeValue = "image/png";

        public const string BaseExcelPartNameValue = "/xl/media/image.png";
        public const string BasePowerPointPartNameValue = "/ppt/media/image.png";
        public const string BaseWordPartNameValue = "/word/media/image.png";

        public static readonly PngPartManager Instance = new PngPartManager();

        /// <summary>
        /// The constructor is private, so Instance is the only object built directly. Per-part
        /// copies come from CloneForSerialization.
        /// </summary>
        PngPartManager()
        {
        }

		public override string BaseExcelPartName
		{
			get		
            { 
                return BaseExcelPartNameValue;
            }
		}

		public override string BasePowerPointPartName
		{
			get { return BasePowerPointPartNameValue; }
		}


        public override string BaseWordPartName
        {
            get { return BaseWordPartNameValue; }
        }
        public sealed override string ContentType
        {
            get
            {
                return "image/png";
            }
        }

        /// <summary>
        /// The part file name is ignored; every part handled here reports Png.
        /// </summary>
        public override ImageFormat GetFormat(string partFileName)
        {
            return ImageFormat.Png;
        }
    }
}
