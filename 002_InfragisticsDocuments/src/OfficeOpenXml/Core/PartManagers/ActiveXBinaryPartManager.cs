/*
 * Describes the binary ActiveX control part to the package layer: a fixed content type, a base
 * part name that exists only for Excel, a relationship type picked by conformance class, and a
 * numbered flag of true. Every override is sealed, so derived managers inherit these answers
 * unchanged.
 */
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal abstract class ActiveXBinaryPartManager : PartManagerBase
    {
        public const string BasePartNameInExcel = @"/xl/activeX.bin";
        /// <summary>
        /// The transitional and strict constants hold the same URI, so the conformance class never
        /// changes the relationship type returned below.
        /// </summary>
        public const string RelationshipTypeValueTransitional = @"http://schemas.microsoft.com/office/2006/relationships/activeXControlBinary";
        public const string RelationshipTypeValueStrict = @"http://schemas.microsoft.com/office/2006/relationships/activeXControlBinary";
        public const string ContentTypeValue = @"application/vnd.ms-office.activeX";

        public sealed override string ContentType
        {
            [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
            get
            {
                return ContentTypeValue;
            }
        }

        /// <summary>
        /// Only Excel has a base name for this part; any other application gets null, so no
        /// location is defined for it here.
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
        /// Maps the listed conformance classes to their constants; an enum value outside both cases
        /// falls back to transitional instead of throwing.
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
