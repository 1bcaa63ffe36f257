/*
 * Supplies a table part's content type, Excel part name and relationship type, sealing them. The
 * relationship URI is chosen by conformance class, and the name is reported as numbered.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers {
    internal abstract class TablePartManager : XmlPartManagerBase {

        /// <summary>
        /// Placed in the tables folder. IsNumbered is true, while the string itself has no index.
        /// </summary>
        public const string BasePartName = "/xl/tables/table.xml";
        public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.spreadsheetml.table+xml";
        public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/table";
        public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/table";

        public sealed override string ContentType { get => ContentTypeValue; }

        /// <inheritdoc />
        public sealed override string GetPartName(OfficeApplication application) {
            // Any application other than Excel maps to null, not to a default name.
            switch (application) {
                case OfficeApplication.Excel:
                    return BasePartName;

                default:
                    return null;
            }
        }

        /// <inheritdoc />
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance) {
            // For example, strict returns the purl.oclc.org table URI. Transitional, and an
            // unknown value through the default branch, return the 2006 openxmlformats URI.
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
