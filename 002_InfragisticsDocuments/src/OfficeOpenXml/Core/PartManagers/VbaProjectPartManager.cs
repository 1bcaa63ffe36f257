/*
 * Describes the VBA project binary part for Excel and Word. It fixes the content type, a
 * per-application path and a single relationship type. Reading and writing the bytes are left to
 * concrete subclasses, because this class derives straight from PartManagerBase and not from the
 * XML base.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal abstract class VbaProjectPartManager : PartManagerBase
    {
        public const string ContentTypeValue = "application/vnd.ms-office.vbaProject";

        public const string DefaultPartNameInExcel = "/xl/vbaProject.bin";
        public const string DefaultPartNameInWord = "/word/vbaProject.bin";

        public const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2006/relationships/vbaProject";


#region ContentType
		public sealed override string ContentType
		{
			get { return VbaProjectPartManager.ContentTypeValue; }
		}
#endregion // ContentType
	
        /// <summary>
        /// Excel gives /xl/vbaProject.bin and Word gives /word/vbaProject.bin. PowerPoint and any
        /// other application get null.
        /// </summary>
        public sealed override string GetPartName( OfficeApplication application )
        {
            switch( application )
            {
                case OfficeApplication.Excel:
                    return VbaProjectPartManager.DefaultPartNameInExcel;
                case OfficeApplication.Word:
                    return VbaProjectPartManager.DefaultPartNameInWord;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Every conformance value, strict included, returns the same relationship type, because
        /// only one constant is defined.
        /// </summary>
        public sealed override string GetRelationshipType( ST_ConformanceClass conformance )
        {
            switch( conformance )
            {
                case ST_ConformanceClass.transitional:
                    return VbaProjectPartManager.RelationshipTypeValueTransitional;
                case ST_ConformanceClass.strict:
                    return VbaProjectPartManager.RelationshipTypeValueTransitional;
                default:
                    return VbaProjectPartManager.RelationshipTypeValueTransitional;
            }
        }

        /// <summary>
        /// A package holds one VBA project part, so its name is used without numbering.
        /// </summary>
        public sealed override bool IsNumbered
        {
            get { return false; }
        }
    }
}
