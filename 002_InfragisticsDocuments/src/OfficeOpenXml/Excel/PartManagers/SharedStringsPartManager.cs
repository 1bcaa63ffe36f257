/*
 * Fixes the shared strings part's content type, part name and relationship type, all sealed. It
 * reports an unnumbered name that is returned only for Excel. The relationship URI follows whether
 * the package is strict or transitional.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers {
    internal abstract class SharedStringsPartManager : XmlPartManagerBase {

        public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.spreadsheetml.sharedStrings+xml";
        /// <summary>
        /// With IsNumbered false below, this is one fixed name directly under xl, unlike numbered
        /// names such as the worksheet base name.
        /// </summary>
        public const string DefaultPartName = "/xl/sharedStrings.xml";
        public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/sharedStrings";
        public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/sharedStrings";

        public sealed override string ContentType { get => ContentTypeValue; }

        /// <inheritdoc />
        public sealed override string GetPartName(OfficeApplication application) {
            // Only Excel gets a part name. Any other application returns null.
            switch (application) {
                case OfficeApplication.Excel:
                    return DefaultPartName;

                default:
                    return null;
            }
        }

        /// <inheritdoc />
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance) {
            // Strict gives the purl.oclc.org sharedStrings URI. Transitional and any unknown value
            // give the 2006 openxmlformats URI.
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
