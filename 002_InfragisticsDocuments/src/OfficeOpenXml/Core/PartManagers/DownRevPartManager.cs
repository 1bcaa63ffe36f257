/*
 * Describes an XML part at one fixed location, /drs/downrev.xml, used for every application,
 * together with its content type, a single relationship URI returned for any conformance class,
 * and a numbered flag of false.
 */
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal abstract class DownRevPartManager : XmlPartManagerBase
    {
        public const string DefaultPartName = @"/drs/downrev.xml";
        public const string ContentTypeValue = @"application/vnd.ms-office.DrsDownRev+xml";
        private const string RelationshipTypeValueTransitional = @"http://schemas.microsoft.com/office/2006/relationships/downRev";

        public sealed override string ContentType
        {
            [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
            get
            {
                return ContentTypeValue;
            }
        }

        public sealed override string GetPartName(OfficeApplication application)
        {
            return DefaultPartName;
        }

        /// <summary>
        /// Strict, transitional and any other enum value all return the same constant, so the
        /// argument never changes the result.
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
                        return RelationshipTypeValueTransitional;
                    }
            }
            return RelationshipTypeValueTransitional;
        }

        /// <summary>
        /// Not sealed, unlike the other overrides, so a derived manager may replace the false
        /// answer.
        /// </summary>
        public override bool IsNumbered
        {
            [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
            get
            {
                return false;
            }
        }
    }
}
