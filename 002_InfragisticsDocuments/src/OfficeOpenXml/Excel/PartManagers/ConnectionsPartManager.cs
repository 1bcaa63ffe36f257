/*
 * Fixes the content type, part name and relationship type of a connections part and seals them
 * against override. The part name depends on the application and the relationship URI on
 * conformance class. The name is reported as unnumbered.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers {
    internal abstract class ConnectionsPartManager : XmlPartManagerBase {

        public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.spreadsheetml.connections+xml";
        /// <summary>
        /// Used only when the application is Excel. With IsNumbered false below, it is a single
        /// fixed name, unlike the numbered names of comment or table parts.
        /// </summary>
        public const string DefaultPartName = "/xl/connections.xml";
        public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/connections";
        public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/connections";

        public sealed override string ContentType { get => ContentTypeValue; }

        /// <inheritdoc />
        public sealed override string GetPartName(OfficeApplication application) {
            // Any application other than Excel gets null rather than a fallback name.
            switch (application) {
                case OfficeApplication.Excel:
                    return DefaultPartName;

                default:
                    return null;
            }
        }

        /// <inheritdoc />
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance) {
            // For example, strict returns the purl.oclc.org connections URI. An unlisted
            // conformance value is treated the same as transitional.
            switch (conformance) {
                case ST_ConformanceClass.transitional:
                    return RelationshipTypeValueTransitional;

                case ST_ConformanceClass.strict:
                    return RelationshipTypeValueStrict;

                default:
                    return RelationshipTypeValueTransitional;
            }
        }

        public sealed override bool IsNumbered { get => false; }

    }
}
