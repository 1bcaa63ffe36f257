/*
 * Describes a custom XML item properties part to the package layer: its own content type, an
 * Excel-only base name under /customXml, a relationship type chosen by conformance class, and a
 * numbered flag of true. All overrides are sealed, so derived managers share exactly these
 * answers.
 */
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal abstract class CustomXmlItemPropsPartManager : PartManagerBase
    {
        public const string BasePartNameInExcel = @"/customXml/itemProps.xml";
        public const string RelationshipTypeValueTransitional = @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/customXmlProps";
        public const string RelationshipTypeValueStrict = @"http://purl.oclc.org/ooxml/officeDocument/relationships/customXmlProps";
        public const string ContentTypeValue = @"application/vnd.openxmlformats-officedocument.customXmlProperties+xml";

        public sealed override string ContentType
        {
            [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
            get
            {
                return ContentTypeValue;
            }
        }

        /// <summary>
        /// Any application other than Excel gets null, meaning this manager defines no location for
        /// it.
        /// </summary>
        public sealed override string GetPartName(OfficeApplication application)
        {
            if (application == OfficeApplication.Excel)
            {
                return BasePartNameInExcel;
            }
            return null;
        }

        /// <summary>
        /// Strict maps to the purl.oclc.org URI and transitional to the schemas.openxmlformats.org
        /// URI; an enum value outside both cases falls back to transitional rather than throwing.
        /// </summary>
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
        {
            switch (conformance)
            {
                case ST_ConformanceClass.transitional:
                    {
                        return RelationshipTypeValueTransitional;
                    }
                case ST_ConformanceClass.strict:
                    {
                        return RelationshipTypeValueStrict;
                    }
            }
            return RelationshipTypeValueTransitional;
        }

        public sealed override bool IsNumbered
        {
            [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
            get
            {
                return true;
            }
        }
    }
}
