/*
 * Answers the fixed package questions for a comments part: its content type, the part name used
 * under Excel, and which relationship type URI applies for a conformance class. All three answers
 * are sealed, so derived managers inherit them unchanged.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers {
    internal abstract class CommentsPartManager : XmlPartManagerBase {

        /// <summary>
        /// Base name for comments parts. IsNumbered below reports true, yet this string holds no
        /// index of its own.
        /// </summary>
        public const string BasePartName = "/xl/comments.xml";
        public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.spreadsheetml.comments+xml";
        public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/comments";
        public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/comments";

        public sealed override string ContentType { get => ContentTypeValue; }

        /// <inheritdoc />
        public sealed override string GetPartName(OfficeApplication application) {
            // Only Excel yields a name. Every other OfficeApplication value returns null, so a
            // caller must handle a null part name.
            switch (application) {
                case OfficeApplication.Excel:
                    return BasePartName;

                default:
                    return null;
            }
        }

        /// <inheritdoc />
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance) {
            // Strict maps to the purl.oclc.org URI. Transitional, and any enum value not listed,
            // fall through to the schemas.openxmlformats.org URI.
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
