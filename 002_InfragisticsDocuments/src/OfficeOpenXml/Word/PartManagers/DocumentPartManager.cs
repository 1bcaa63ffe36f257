/*
 * Supplies the fixed identity of the main WordprocessingML document part: its content type, its
 * part name inside a Word package, and the relationship type that points to it under each
 * conformance class.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Word.PartManagers
{
    internal abstract class DocumentPartManager : XmlPartManagerBase
    {
        public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml";
        public const string DefaultPartName = "/word/document.xml";
        public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument";
        public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/officeDocument";

        public sealed override string ContentType
        {
            get { return ContentTypeValue; }
        }

        /// <summary>
        /// Any application other than Word gets null, so this part has a default name only in a
        /// Word package.
        /// </summary>
        public sealed override string GetPartName(OfficeApplication application)
        {
            if (application == OfficeApplication.Word)
                return DefaultPartName;

            return null;
        }

        /// <summary>
        /// Strict and transitional each have their own relationship URI; any other value falls back
        /// to the transitional one.
        /// </summary>
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
        {
            switch (conformance)
            {
                case ST_ConformanceClass.transitional: return RelationshipTypeValueTransitional;
                case ST_ConformanceClass.strict: return RelationshipTypeValueStrict;
            }

            return RelationshipTypeValueTransitional;
        }

        /// <summary>
        /// Returns false for every subclass that keeps this override.
        /// </summary>
        public override bool IsNumbered
        {
            get { return false; }
        }
    }
}
