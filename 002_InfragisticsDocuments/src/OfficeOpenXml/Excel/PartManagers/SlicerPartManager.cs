/*
 * Provides a slicer part's sealed content type, Excel part name and relationship type. One
 * Microsoft 2007 relationship URI serves every conformance class, and the name is marked as
 * numbered.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers {
    internal abstract class SlicerPartManager : XmlPartManagerBase {

        /// <summary>
        /// Sits in the slicers folder, apart from slicerCaches. IsNumbered is true, but the string
        /// holds no index.
        /// </summary>
        public const string BasePartNameInExcel = "/xl/slicers/slicer.xml";
        public const string ContentTypeValue = "application/vnd.ms-excel.slicer+xml";
        /// <summary>
        /// Returned for strict, transitional and any other conformance value alike.
        /// </summary>
        public const string RelationshipTypeValue = "http://schemas.microsoft.com/office/2007/relationships/slicer";

        public sealed override string ContentType { get => ContentTypeValue; }

        /// <inheritdoc />
        public sealed override string GetPartName(OfficeApplication application) {
            // Excel gets this name. Every other application gets null.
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
