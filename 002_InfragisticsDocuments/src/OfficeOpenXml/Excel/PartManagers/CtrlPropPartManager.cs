/*
 * Describes a control properties part: its content type, a part name for Excel and a relationship
 * type per conformance class, all sealed. Unlike the other managers in this folder, it derives
 * from PartManagerBase rather than XmlPartManagerBase. Its content type sits under the
 * vnd.ms-excel tree, not the openxmlformats one.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers
{
    internal abstract class CtrlPropPartManager : PartManagerBase
    {

        public const string BasePartNameInExcel = "/xl/ctrlProp.xml";
        public const string ContentTypeValue = "application/vnd.ms-excel.controlproperties+xml";
        public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/ctrlProp";
        /// <summary>
        /// This string equals the transitional constant, so the switch below returns the same URI
        /// for strict, transitional and any other conformance value.
        /// </summary>
        public const string RelationshipTypeValueStrict = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/ctrlProp";

        public sealed override string ContentType { get => ContentTypeValue; }

        public sealed override string GetPartName(OfficeApplication application)
        {
            // Only Excel yields a name. Other applications receive null.
            switch (application)
            {
                case OfficeApplication.Excel:
                    return BasePartNameInExcel;

                default:
                    return null;
            }
        }

        public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
        {
            switch (conformance)
            {
                case ST_ConformanceClass.transitional:
                    return RelationshipTypeValueTransitional;

                case ST_ConformanceClass.strict:
                    return RelationshipTypeValueStrict;

                default:
                    return RelationshipTypeValueTransitional;
            }
        }

        /// <summary>
        /// Numbered. The part name is built from the constant above.
        /// </summary>
        public sealed override bool IsNumbered { get => true; }

    }
}
