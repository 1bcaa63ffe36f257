/*
 * Describes the XML ActiveX control part to the package layer: its content type, an Excel-only
 * base part name, a relationship type chosen by conformance class, and a numbered flag of true.
 * All overrides are sealed, so derived managers cannot alter these values, and unlike the binary
 * ActiveX manager the strict relationship URI differs from the transitional one.
 */
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal abstract class ActiveXPartManager : PartManagerBase
    {
        public const string BasePartNameInExcel = @"/xl/activeX.xml";
        public const string RelationshipTypeValueTransitional = @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/control";
        public const string RelationshipTypeValueStrict = @"http://purl.oclc.org/ooxml/officeDocument/relationships/control";
        public const string ContentTypeValue = @"application/vnd.ms-office.activeX+xml";

        public sealed override string ContentType
        {
            [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
            get
            {
                return ContentTypeValue;
            }
        }

        /// <summary>
        /// Any application other than Excel gets null, meaning no base name exists for it.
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
        /// Strict documents get the purl.oclc.org URI and transitional ones the
        /// schemas.openxmlformats.org URI; a value outside both cases falls back to transitional.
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
