/*
 * Gives an external link part its content type, part name and relationship type, sealing each
 * against override. The name exists only for Excel, the relationship URI follows conformance
 * class, and the name is marked as numbered.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers {
    internal abstract class ExternalLinkPartManager : XmlPartManagerBase {

        /// <summary>
        /// Lives in the externalLinks folder. IsNumbered is true, while the string holds no index.
        /// </summary>
        public const string BasePartName = "/xl/externalLinks/externalLink.xml";
        public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.spreadsheetml.externalLink+xml";
        public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLink";
        public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/externalLink";

        public sealed override string ContentType { get => ContentTypeValue; }

        /// <inheritdoc />
        public sealed override string GetPartName(OfficeApplication application) {
            // Returns null for every application except Excel, so a caller cannot assume a name
            // exists.
            switch (application) {
                case OfficeApplication.Excel:
                    return BasePartName;

                default:
                    return null;
            }
        }

        /// <inheritdoc />
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance) {
            // Two explicit cases plus a default. The default matches transitional, so an unknown
            // conformance value gets the schemas.openxmlformats.org URI, not the strict one.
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
