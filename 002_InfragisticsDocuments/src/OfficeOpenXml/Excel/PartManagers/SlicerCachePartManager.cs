/*
 * Gives a slicer cache part its content type, Excel part name and relationship type, all sealed.
 * Unlike most managers here, it has one relationship URI in the Microsoft 2007 namespace, used for
 * every conformance class. Its content type is under vnd.ms-excel.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers {
    internal abstract class SlicerCachePartManager : XmlPartManagerBase {

        /// <summary>
        /// Lives in the slicerCaches folder. IsNumbered is true, while this string has no index.
        /// </summary>
        public const string BasePartNameInExcel = "/xl/slicerCaches/slicerCache.xml";
        public const string ContentTypeValue = "application/vnd.ms-excel.slicerCache+xml";
        /// <summary>
        /// The only relationship type this manager returns, whatever conformance value is passed.
        /// </summary>
        public const string RelationshipTypeValue = "http://schemas.microsoft.com/office/2007/relationships/slicerCache";

        public sealed override string ContentType { get => ContentTypeValue; }

        /// <inheritdoc />
        public sealed override string GetPartName(OfficeApplication application) {
            // Returns a name only for Excel. All other applications get null.
            switch (application) {
                case OfficeApplication.Excel:
                    return BasePartNameInExcel;

                default:
                    return null;
            }
        }

        /// <inheritdoc />
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance) {
            // "conformance" isn't relevant
            return RelationshipTypeValue;
        }

        public sealed override bool IsNumbered { get => true; }

    }
}
