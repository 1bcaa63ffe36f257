/*
 * Supplies the fixed content type, the Word part name and the per-conformance relationship type of
 * the WordprocessingML numbering part, in the same pattern as the other Word part managers.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Word.PartManagers
{
    internal abstract class NumberingPartManager : XmlPartManagerBase
    {
        public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.wordprocessingml.numbering+xml";
        public const string DefaultPartName = "/word/numbering.xml";
        public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/numbering";
        public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/numbering";

        public sealed override string ContentType
        {
            get { return ContentTypeValue; }
        }

        /// <summary>
        /// Only Word gets the default path; every other application gets null.
        /// </summary>
        public sealed override string GetPartName(OfficeApplication application)
        {
            if (application == OfficeApplication.Word)
                return DefaultPartName;

            return null;
        }

        /// <summary>
        /// Strict maps to its own URI, and transitional or any unrecognised value gets the
        /// transitional URI.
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
