/*
 * Describes the theme-manager XML part at /theme/theme/themeManager.xml. It exists only for Excel
 * and Word. Its relationship type is the officeDocument type, in its transitional or strict form
 * depending on conformance. XML reading and writing come from XmlPartManagerBase and concrete
 * subclasses.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal abstract class ThemeManagerPartManager : XmlPartManagerBase
    {
        public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.themeManager+xml";
        public const string DefaultPartName = "/theme/theme/themeManager.xml";
        public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument";
        public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/officeDocument";


#region ContentType
		public sealed override string ContentType
		{
			get { return ThemeManagerPartManager.ContentTypeValue; }
		}
#endregion // ContentType
	
        /// <summary>
        /// Excel and Word share the same path. PowerPoint and any other application get null, so no
        /// theme-manager part name exists for them.
        /// </summary>
        public sealed override string GetPartName( OfficeApplication application )
        {
            switch ( application )
            {
                case OfficeApplication.Excel:
                case OfficeApplication.Word:
                    return ThemeManagerPartManager.DefaultPartName;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Strict gets the purl.oclc.org form; transitional and any unrecognized value get the
        /// schemas.openxmlformats.org form.
        /// </summary>
        public sealed override string GetRelationshipType( ST_ConformanceClass conformance )
        {
            switch ( conformance )
            {
                case ST_ConformanceClass.transitional:
                    return ThemeManagerPartManager.RelationshipTypeValueTransitional;
                case ST_ConformanceClass.strict:
                    return ThemeManagerPartManager.RelationshipTypeValueStrict;
                default:
                    return ThemeManagerPartManager.RelationshipTypeValueTransitional;
            }
        }

        /// <summary>
        /// Unlike most members here this is not sealed, so a subclass can change whether the name
        /// gets numbered. As written, the single theme-manager part is used under its plain name.
        /// </summary>
        public override bool IsNumbered
        {
            get { return false; }
        }
    }
}
