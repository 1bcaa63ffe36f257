/*
 * Gives the fixed content type, part name and relationship type of the graphic frame document
 * part. Unlike the other Word part managers here, it has one relationship URI that serves both
 * conformance classes.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Word.PartManagers
{
    internal abstract class GraphicFrameDocPartManager : XmlPartManagerBase
    {
        public const string ContentTypeValue = "application/vnd.ms-office.DrsE2oDoc+xml";
        public const string DefaultPartName = "/drs/e2oDoc.xml";
        public const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2006/relationships/graphicFrameDoc";

        public sealed override string ContentType
        {
            get { return ContentTypeValue; }
        }

        /// <summary>
        /// Returns the path only for Word; other applications get null.
        /// </summary>
        public sealed override string GetPartName(OfficeApplication application)
        {
            if (application == OfficeApplication.Word)
                    return DefaultPartName;

            return null;
        }

        /// <summary>
        /// Both named cases and the fallback return the same transitional URI, so the conformance
        /// argument never changes the result.
        /// </summary>
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
        {
            switch (conformance)
            {
                case ST_ConformanceClass.transitional: return RelationshipTypeValueTransitional;
                case ST_ConformanceClass.strict: return RelationshipTypeValueTransitional;
            }

            return RelationshipTypeValueTransitional;
        }

        public override bool IsNumbered
        {
            get { return false; }
        }
    }
}
