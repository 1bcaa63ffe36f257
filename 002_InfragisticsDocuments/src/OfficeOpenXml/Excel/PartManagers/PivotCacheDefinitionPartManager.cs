/*
 * Reports the fixed content type, Excel part name and conformance-specific relationship type of a
 * pivot cache definition part, all sealed. It pairs with the pivot cache records manager, which
 * uses the same pivotCache folder. Both managers flag their names as numbered.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers {
    internal abstract class PivotCacheDefinitionPartManager : XmlPartManagerBase {

        /// <summary>
        /// Shares the pivotCache folder with the records part. IsNumbered is true, but this string
        /// has no index in it.
        /// </summary>
        public const string BasePartNameInExcel = "/xl/pivotCache/pivotCacheDefinition.xml";
        public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.spreadsheetml.pivotCacheDefinition+xml";
        public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotCacheDefinition";
        public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/pivotCacheDefinition";

        public sealed override string ContentType { get => ContentTypeValue; }

        /// <inheritdoc />
        public sealed override string GetPartName(OfficeApplication application) {
            // A name is produced for Excel only. Every other application maps to null.
            switch (application) {
                case OfficeApplication.Excel:
                    return BasePartNameInExcel;

                default:
                    return null;
            }
        }

        /// <inheritdoc />
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance) {
            // Strict yields the purl.oclc.org URI. Transitional and any unrecognised conformance
            // value yield the 2006 openxmlformats URI.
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
