/*
 * Describes theme XML parts in two settings chosen at construction: inside a theme manager, or
 * directly inside an Excel or Word document. That choice picks the base part name. Content type,
 * relationship type and numbering are the same for both. Loading marks the document manager as
 * having loaded a theme part, then hands the parsing to XmlPartManagerBase.
 */
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal abstract class ThemePartManager : XmlPartManagerBase
    {
        public const string ContentTypeValue                    = "application/vnd.openxmlformats-officedocument.theme+xml";

        public const string BasePartNameInExcelDocument         = "/xl/theme/theme.xml";
        public const string BasePartNameInWordDocument          = "/word/theme/theme.xml";
        public const string BasePartNameInWordThemeManager      = "/theme/theme/theme.xml";

        public const string RelationshipTypeValueTransitional   = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/theme";
        public const string RelationshipTypeValueStrict         = "http://purl.oclc.org/ooxml/officeDocument/relationships/theme";


        #region Member Vars

        /// <summary>
        /// Fixed at construction and copied as-is by CloneForSerialization, so every clone of a
        /// given prototype resolves names in the same setting.
        /// </summary>
        private readonly bool _isForThemeManager;
        #endregion //Member Vars

        #region Constructor

        /// <summary>
        /// Protected, so concrete subclasses pick the setting by passing true for a theme under a
        /// theme manager and false for one in the document itself.
        /// </summary>
        protected ThemePartManager(bool isForThemeManager)
        {
            _isForThemeManager = isForThemeManager;
        }
        #endregion //Constructor

        #region ContentType

        public sealed override string ContentType
        {
            get { return ThemePartManager.ContentTypeValue; }
        }

        #endregion ContentType

		
		#region GetPartName

		/// <summary>
		/// With the theme-manager flag set, Excel and Word both give /theme/theme/theme.xml.
		/// Without it, Excel gives /xl/theme/theme.xml and Word gives /word/theme/theme.xml.
		/// PowerPoint and any other application give null in both settings.
		/// </summary>
		public sealed override string GetPartName(OfficeApplication application)
		{
		    // The flag, not the application, decides which folder the theme goes in. An Excel
		    // document inside a theme manager therefore still uses the /theme/theme path.
		    if (_isForThemeManager)
		    {
                switch (application)
                {
                    case OfficeApplication.Excel:
                        return ThemePartManager.BasePartNameInWordThemeManager;
                    case OfficeApplication.Word:
                        return ThemePartManager.BasePartNameInWordThemeManager;
                    default:
                        return null;
                }

            }
		    else
		    {
                switch (application)
                {
                    case OfficeApplication.Excel:
                        return ThemePartManager.BasePartNameInExcelDocument;
                    case OfficeApplication.Word:
                        return ThemePartManager.BasePartNameInWordDocument;
                    default:
                        return null;
                }

            }
		}
		#endregion //GetPartName

		#region GetRelationshipType

		public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
		{
			switch (conformance)
			{
				case ST_ConformanceClass.transitional:
					return ThemePartManager.RelationshipTypeValueTransitional;
				case ST_ConformanceClass.strict:
					return ThemePartManager.RelationshipTypeValueStrict;
				default:
					return ThemePartManager.RelationshipTypeValueTransitional;
			}
		}
		#endregion //GetRelationshipType

		

		#region IsNumbered

		/// <summary>
		/// True in both settings, so a package can hold several theme parts built from the same
		/// base name.
		/// </summary>
		public sealed override bool IsNumbered
        {
            get { return true; }
        }

        #endregion //IsNumbered

        #region Load

        /// <summary>
        /// The flag is set before base.Load runs, so it is already true even if the XML load that
        /// follows fails or completes later.
        /// </summary>
        public override WorkItem<object> Load()
        {
            this.DocumentManager.IsThemePartLoaded = true;
            return base.Load();
        }
        #endregion //Load

    }
}
