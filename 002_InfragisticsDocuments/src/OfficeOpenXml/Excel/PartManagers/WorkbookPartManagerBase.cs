/*
 * Seals the part name, relationship type and unnumbered flag for the main workbook part, and lists
 * four candidate content types. Unlike the other managers here, it does not override ContentType,
 * so this class does not fix which of the four applies. Its relationship type is the
 * officeDocument one, not a part-specific type.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers {
    internal abstract class WorkbookPartManagerBase : XmlPartManagerBase {

        /// <summary>
        /// The four content types differ along two axes: macro-enabled or not, and template or
        /// workbook. Picking one is not done in this class.
        /// </summary>
        public const string MacroEnabledTemplateContentTypeValue = "application/vnd.ms-excel.template.macroEnabled.main+xml";
        public const string MacroEnabledWorkbookContentTypeValue = "application/vnd.ms-excel.sheet.macroEnabled.main+xml";
        public const string TemplateContentTypeValue = "application/vnd.openxmlformats-officedocument.spreadsheetml.template.main+xml";
        public const string WorkbookContentTypeValue = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml";
        /// <summary>
        /// One fixed name; IsNumbered below is false. It is returned only for Excel.
        /// </summary>
        public const string DefaultPartName = "/xl/workbook.xml";
        public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument";
        public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/officeDocument";

        /// <summary>
        /// Other applications receive null.
        /// </summary>
        public sealed override string GetPartName(OfficeApplication application) {
            switch (application) {
                case OfficeApplication.Excel:
                    return DefaultPartName;

                default:
                    return null;
            }
        }

        /// <inheritdoc />
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance) {
            // Strict maps to the purl.oclc.org officeDocument URI. Transitional and any unlisted
            // value map to the openxmlformats officeDocument URI.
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
