/*
 * Describes a custom XML item part to the package layer: a plain application/xml content type, an
 * Excel-only base name under /customXml, a relationship type that depends on the conformance
 * class, and a numbered flag of true. Every override is sealed, so derived managers cannot change
 * these answers.
 */
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal abstract class CustomXmlItemPartManager : PartManagerBase
    {
        public const string BasePartNameInExcel = @"/customXml/item.xml";
        public const string RelationshipTypeValueTransitional = @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/customXml";
        public const string RelationshipTypeValueStrict = @"http://purl.oclc.org/ooxml/officeDocument/relationships/customXml";
        public const string ContentTypeValue = @"application/xml";

        public sealed override string ContentType
        {
            [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
            get
            {
                return ContentTypeValue;
            }
        }

        /// <summary>
        /// Any application other than Excel gets null, so no base name is defined for it.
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
        /// Strict yields the purl.oclc.org URI and transitional the schemas.openxmlformats.org one;
        /// an enum value outside both cases falls back to transitional.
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
