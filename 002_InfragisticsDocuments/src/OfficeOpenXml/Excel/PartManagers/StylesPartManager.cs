/*
 * Fixes the styles part's content type, its part name and its relationship type, each sealed. The
 * name is unnumbered and is returned only for Excel. The relationship URI follows conformance
 * class.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers {
    internal abstract class StylesPartManager : XmlPartManagerBase {

        public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml";
        /// <summary>
        /// IsNumbered below is false, so this is a single fixed name directly under xl.
        /// </summary>
        public const string DefaultPartName = "/xl/styles.xml";
        public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles";
        public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/styles";

        public sealed override string ContentType { get => ContentTypeValue; }

        /// <inheritdoc />
        public sealed override string GetPartName(OfficeApplication application) {
            // Only Excel yields the styles part name. Other applications get null.
            switch (application) {
                case OfficeApplication.Excel:
                    return DefaultPartName;

                default:
                    return null;
            }
        }

        /// <inheritdoc />
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance) {
            // Strict selects the purl.oclc.org styles URI. Transitional, and any value outside the
            // two named cases, select the openxmlformats URI.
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
