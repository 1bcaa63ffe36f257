/*
 * Describes the customUI part at /customUI/customUI.xml. It maps the shared extensibility load and
 * save onto the document manager's Office2007Extensibility slot. A single instance serves as the
 * prototype. Part name and relationship type are fixed, whatever the application or conformance.
 */
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;


namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal class Office2007ExtensibilityPartManager : OfficeExtensibilityPartManagerBase
	{
		public const string DefaultPartName						= "/customUI/customUI.xml";
		private const string RelationshipTypeValueTransitional	= "http://schemas.microsoft.com/office/2006/relationships/ui/extensibility";
        #region Instance

		public static readonly Office2007ExtensibilityPartManager Instance = new Office2007ExtensibilityPartManager();
		private Office2007ExtensibilityPartManager()
		{
		}

		#endregion //Instance


        #region ExtensibilityInfo

        /// <summary>
        /// Load writes into this slot and Save reads from it. Round-tripping the part therefore
        /// depends on Office2007Extensibility keeping its value between those two calls.
        /// </summary>
        protected override RoundTripControlData ExtensibilityInfo
        {
            get { return this.DocumentManager.Office2007Extensibility; }
            set { this.DocumentManager.Office2007Extensibility = value; }
        }
        #endregion //ExtensibilityInfo


        #region GetPartName

        public sealed override string GetPartName(OfficeApplication application)
		{
			return Office2007ExtensibilityPartManager.DefaultPartName;
		}

		#endregion //GetPartName

		#region GetRelationshipType

		/// <summary>
		/// The conformance class is ignored: this part has only the one relationship type.
		/// </summary>
		public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
		{
			return Office2007ExtensibilityPartManager.RelationshipTypeValueTransitional;
		}

		#endregion //GetRelationshipType
	}
}
