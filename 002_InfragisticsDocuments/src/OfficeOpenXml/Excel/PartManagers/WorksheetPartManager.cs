/*
 * Supplies a worksheet part's sealed content type, Excel part name and relationship type. The
 * relationship URI is chosen by conformance class, and the name is flagged as numbered, unlike the
 * single workbook, styles and shared strings names.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers {
    internal abstract class WorksheetPartManager : XmlPartManagerBase {

        /// <summary>
        /// Base name in the worksheets folder. IsNumbered is true, though this string has no index.
        /// </summary>
        public const string BasePartName = "/xl/worksheets/sheet.xml";
        public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml";
        public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet";
        public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/worksheet";

        public sealed override string ContentType { get => ContentTypeValue; }

        /// <inheritdoc />
        public sealed override string GetPartName(OfficeApplication application) {
            // Only Excel yields a name. Any other application returns null.
            switch (application) {
                case OfficeApplication.Excel:
                    return BasePartName;

                default:
                    return null;
            }
        }

        /// <inheritdoc />
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance) {
            // Strict gives the purl.oclc.org worksheet URI. Transitional and any other value give
            // the schemas.openxmlformats.org URI.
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
