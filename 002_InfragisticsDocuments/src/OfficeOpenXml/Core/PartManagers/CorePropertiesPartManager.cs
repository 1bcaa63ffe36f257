/*
 * Describes the core document properties part, an XML part, to the package layer: one fixed part
 * name used whatever the application, its content type, its relationship type and a numbered flag
 * of false. The overrides are sealed, so every derived manager shares these answers.
 */
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal abstract class CorePropertiesPartManager : XmlPartManagerBase
    {
        public const string DefaultPartName = @"/docProps/core.xml";
        public const string ContentTypeValue = @"application/vnd.openxmlformats-package.core-properties+xml";
        /// <summary>
        /// These relationship constants are private and hold the same URI, so callers reach them
        /// only through GetRelationshipType and get one answer for either conformance class.
        /// </summary>
        private const string RelationshipTypeValueTransitional = @"http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties";
        private const string RelationshipTypeValueStrict = @"http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties";

        public sealed override string ContentType
        {
            [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
            get
            {
                return ContentTypeValue;
            }
        }

        /// <summary>
        /// The application argument is ignored; every application gets /docProps/core.xml.
        /// </summary>
        public sealed override string GetPartName(OfficeApplication application)
        {
            return DefaultPartName;
        }

        /// <summary>
        /// Both listed cases and the fallback for any other enum value return the same URI.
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

        /// <summary>
        /// False, in contrast to the ActiveX and custom XML managers, which report true.
        /// </summary>
        public sealed override bool IsNumbered
        {
            [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
            get
            {
                return false;
            }
        }
    }
}
