/*
 * Holds the sealed content type, Excel part name and relationship type selection for a pivot cache
 * records part. It is the sibling of the pivot cache definition manager in the same pivotCache
 * folder. Like that manager, it reports the name as numbered.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers
{
    internal abstract class PivotCacheRecordsPartManager : XmlPartManagerBase
    {

        /// <summary>
        /// Same pivotCache folder as the definition part, with a distinct file name. IsNumbered is
        /// true, while the string itself has no index.
        /// </summary>
        public const string BasePartNameInExcel = "/xl/pivotCache/pivotCacheRecords.xml";
        public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.spreadsheetml.pivotCacheRecords+xml";
        public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotCacheRecords";
        public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/pivotCacheRecords";

        public sealed override string ContentType { get => ContentTypeValue; }

        public sealed override string GetPartName(OfficeApplication application)
        {
            // Only OfficeApplication.Excel returns a name. Anything else returns null.
            switch (application)
            {
                case OfficeApplication.Excel:
                    return BasePartNameInExcel;

                default:
                    return null;
            }
        }

        public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
        {
            // For example, transitional returns the schemas.openxmlformats.org records URI. Strict
            // returns the purl.oclc.org one, and an unlisted value falls back to transitional.
            switch (conformance)
            {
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
