/*
 * Supplies a pivot table part's content type, its Excel part name and its relationship type URI,
 * sealing all three. The URI switches on conformance class, and the part name is flagged as
 * numbered.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers {
    internal abstract class PivotTablePartManager : XmlPartManagerBase {

        /// <summary>
        /// Placed in the pivotTables folder. IsNumbered is true, though the string carries no
        /// index.
        /// </summary>
        public const string BasePartNameInExcel = "/xl/pivotTables/pivotTable.xml";
        public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.spreadsheetml.pivotTable+xml";
        public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotTable";
        public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/pivotTable";

        public sealed override string ContentType { get => ContentTypeValue; }

        /// <inheritdoc />
        public sealed override string GetPartName(OfficeApplication application) {
            // Non-Excel applications get null instead of a name, so callers must check before use.
            switch (application) {
                case OfficeApplication.Excel:
                    return BasePartNameInExcel;

                default:
                    return null;
            }
        }

        /// <inheritdoc />
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance) {
            // Strict maps to the purl.oclc.org URI. Transitional, and any enum value outside the
            // two named cases, map to the openxmlformats URI.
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
