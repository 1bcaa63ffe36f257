/*
 * Holds the shared behavior for image parts. Each format subclass supplies only its base part
 * names, content type and ImageFormat. This base picks the name for the calling application and
 * gives every image the same image relationship type. On load it wraps the raw part stream in an
 * ImageData tagged with the subclass's format. On save it asks an ImageData context to write
 * itself into the part stream.
 */
using System;
using Infragistics.Documents.Core;
using Infragistics.Imaging;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal abstract class ImagePartManagerBase : PartManagerBase
    {
        private const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image";
        private const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/image";

        public abstract string BaseExcelPartName { get; }
        public abstract string BasePowerPointPartName { get; }

        public abstract string BaseWordPartName { get; }

        /// <summary>
        /// Receives the active part's URI string from Load. The format subclasses shown here ignore
        /// it and return a fixed format.
        /// </summary>
        public abstract ImageFormat GetFormat(string partFileName);


        /// <summary>
        /// Applications other than Excel, Word and PowerPoint get null, meaning there is no part
        /// name for them.
        /// </summary>
        public sealed override string GetPartName(OfficeApplication application)
        {
            switch (application)
            {
                case OfficeApplication.Excel:
                    return this.BaseExcelPartName;
                case OfficeApplication.Word:
                    return this.BaseWordPartName;
                case OfficeApplication.PowerPoint:
                    return this.BasePowerPointPartName;
                default:
                    return null;
            }
        }

        public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
        {
            return ImagePartManagerBase.GetImageRelationshipType(conformance);
        }

        public sealed override bool IsNumbered
        {
            get { return true; }
        }

        /// <summary>
        /// Loading needs DocumentManager.ActivePart to be the part being read, because its URI is
        /// what gets passed to GetFormat. The ImageData keeps the subclass's format together with
        /// the part stream.
        /// </summary>
        public sealed override WorkItem<object> Load()
        {
            return WorkItem.FromResult((object)new ImageData(this.GetFormat(DocumentManager.ActivePart.Uri.ToString()), this.PartStream));
        }

        /// <summary>
        /// Overrides the base default of true for every image format.
        /// </summary>
        public sealed override bool NumberedPartsConsiderExtensionWhenDeterminingUniqueness
        {
            get { return false; }
        }

        /// <summary>
        /// A context that is not ImageData, or is null, writes nothing. Either way the method
        /// returns null instead of a work item.
        /// </summary>
        public sealed override WorkItem Save(object context)
        {
            ImageData imageData = context as ImageData;
            if (imageData != null)
            {
                imageData.Save(this.PartStream);
            }

            return null;
        }

        /// <summary>
        /// Public and static so callers can get the image relationship type without an image part
        /// manager. Strict gets the purl.oclc.org form; transitional and any other value get the
        /// schemas.openxmlformats.org form.
        /// </summary>
        public static string GetImageRelationshipType(ST_ConformanceClass conformance)
        {
            switch (conformance)
            {
                case ST_ConformanceClass.transitional:
                    return ImagePartManagerBase.RelationshipTypeValueTransitional;
                case ST_ConformanceClass.strict:
                    return ImagePartManagerBase.RelationshipTypeValueStrict;
                default:
                    return ImagePartManagerBase.RelationshipTypeValueTransitional;
            }
        }
    }
}
