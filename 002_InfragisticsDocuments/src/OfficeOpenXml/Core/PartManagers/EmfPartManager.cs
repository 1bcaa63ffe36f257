/*
 * Describes EMF image parts: the shared instance gives a base part name for each application, the
 * EMF content type and ImageFormat.Emf. Loading, saving, numbering and the relationship type all
 * come from ImagePartManagerBase.
 */
using Infragistics.Imaging;


namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal sealed class EmfPartManager : ImagePartManagerBase
    {
        public const string ContentTypeValue = "image/x-emf";

        public const string BaseExcelPartNameValue = "/xl/media/image.emf";
        public const string BasePowerPointPartNameValue = "/ppt/media/image.emf";
        public const string BaseWordPartNameValue = "/word/media/image.emf";

        public static readonly EmfPartManager Instance = new EmfPartManager();

        /// <summary>
        /// The constructor is private, so the static Instance is the only object built directly.
        /// Per-part working copies come from CloneForSerialization, which copies this instance
        /// memberwise.
        /// </summary>
        EmfPartManager()
        {
        }

        public override string BaseExcelPartName
        {
            get 
            {
                return EmfPartManager.BaseExcelPartNameValue;
            }
        }

        public override string BasePowerPointPartName
        {
            get { return EmfPartManager.BasePowerPointPartNameValue; }
        }

        public override string BaseWordPartName
        {
            get { return EmfPartManager.BaseWordPartNameValue; }
        }

        public sealed override string ContentType
        {
            get
            {
                return "image/x-emf";
            }
        }

        /// <summary>
        /// The part file name is never consulted, so every part handled here reports Emf whatever
        /// its URI says.
        /// </summary>
        public override ImageFormat GetFormat(string partFileName)
        {
            return ImageFormat.Emf;
        }
    }
}
