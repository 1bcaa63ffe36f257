/*
 * Supplies a drawing part's content type, its Excel part name and its relationship type URI, all
 * sealed. The URI depends on whether the package is strict or transitional, and the name is
 * flagged as numbered. Any application other than Excel gets no name.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers {
    internal abstract class DrawingPartManager : XmlPartManagerBase {

        /// <summary>
        /// Sits in the drawings subfolder. IsNumbered is true, though this string carries no index.
        /// </summary>
        public const string BasePartName = "/xl/drawings/drawing.xml";
        public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.drawing+xml";
        public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/drawing";
        public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/drawing";

        public sealed override string ContentType { get => ContentTypeValue; }

        /// <inheritdoc />
        public sealed override string GetPartName(OfficeApplication application) {
            // Only Excel has a drawing part name here. Any other application returns null.
            switch (application) {
                case OfficeApplication.Excel:
                    return BasePartName;

                default:
                    return null;
            }
        }

        /// <inheritdoc />
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance) {
            // Strict selects the purl.oclc.org drawing URI. Transitional and any value outside the
            // two named cases return the 2006 openxmlformats URI.
            switch (conformance) {
                case ST_ConformanceClass.transitional:
                    return RelationshipTypeValueTransitional;

                case ST_ConformanceClass.strict:
                    return RelationshipTypeValueStrict;

                default:
                    return RelationshipTypeValueTransitional;
            }
        }

        public sealed override bool IsNumbered { get => true; }

    }
}
