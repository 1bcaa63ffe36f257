/*
 * Describes the single extended-properties XML part of a package. The part always lives at
 * /docProps/app.xml, whichever application is writing. Its relationship type depends on the
 * conformance class. Reading and writing the XML itself is left to XmlPartManagerBase and to
 * concrete subclasses.
 */
using Infragistics.Documents.Core.Packaging;


namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal abstract class ExtendedPropertiesPartManager : XmlPartManagerBase
    {
        public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.extended-properties+xml";
        public const string DefaultPartName = "/docProps/app.xml";
        private const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/extended-properties";
        private const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/extendedProperties";

        public sealed override string ContentType
        {
            get { return ExtendedPropertiesPartManager.ContentTypeValue; }
        }

        /// <summary>
        /// The application is ignored: Excel, Word and PowerPoint packages all use the same
        /// /docProps/app.xml path.
        /// </summary>
        public sealed override string GetPartName(OfficeApplication application)
        {
            return ExtendedPropertiesPartManager.DefaultPartName;
        }

        /// <summary>
        /// Any conformance value other than strict, including unknown ones, falls back to the
        /// transitional relationship type.
        /// </summary>
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
        {
            switch (conformance)
            {
                case ST_ConformanceClass.transitional:
                    return ExtendedPropertiesPartManager.RelationshipTypeValueTransitional;
                case ST_ConformanceClass.strict:
                    return ExtendedPropertiesPartManager.RelationshipTypeValueStrict;
                default:
                    return ExtendedPropertiesPartManager.RelationshipTypeValueTransitional;
            }
        }

        /// <summary>
        /// Only one extended-properties part exists per package, so its name is used as given and
        /// never numbered.
        /// </summary>
        public sealed override bool IsNumbered
        {
            get { return false; }
        }
    }
}
