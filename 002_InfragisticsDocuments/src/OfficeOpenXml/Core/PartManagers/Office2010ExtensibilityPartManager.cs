/*
 * Describes the customUI part at /customUI/customUI14.xml. It stores the part's round-trip data in
 * the document manager's Office2010Extensibility slot, kept apart from the customUI.xml data. Part
 * name and relationship type are fixed for every application and conformance class.
 */
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;


namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal class Office2010ExtensibilityPartManager : OfficeExtensibilityPartManagerBase
    {
        public const string DefaultPartName                     = "/customUI/customUI14.xml";
        private const string RelationshipTypeValueTransitional  = "http://schemas.microsoft.com/office/2007/relationships/ui/extensibility";

        #region Instance

        public static readonly Office2010ExtensibilityPartManager Instance = new Office2010ExtensibilityPartManager();
        private Office2010ExtensibilityPartManager()
        {
        }

        #endregion //Instance


        #region ExtensibilityInfo

        /// <summary>
        /// Load writes into this slot and Save reads from it. If this slot and the Office2007 slot
        /// were shared, the two customUI parts would overwrite each other's data.
        /// </summary>
        protected override RoundTripControlData ExtensibilityInfo
        {
            get { return this.DocumentManager.Office2010Extensibility; }
            set { this.DocumentManager.Office2010Extensibility = value; }
        }
        #endregion //ExtensibilityInfo


        #region GetPartName

        public sealed override string GetPartName(OfficeApplication application)
        {
            return Office2010ExtensibilityPartManager.DefaultPartName;
        }

        #endregion //GetPartName

        #region GetRelationshipType

        /// <summary>
        /// The conformance class is ignored: strict documents get the same relationship type as
        /// transitional ones.
        /// </summary>
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
        {
            return Office2010ExtensibilityPartManager.RelationshipTypeValueTransitional;
        }

        #endregion //GetRelationshipType
    }
}
