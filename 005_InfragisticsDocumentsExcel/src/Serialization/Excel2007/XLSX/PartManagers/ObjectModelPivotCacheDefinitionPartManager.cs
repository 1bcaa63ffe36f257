/*
 * Delegates a pivot cache definition part to RoundTripDataPartManager. Load passes it the part
 * stream and content type and returns its result as the loaded data. Save passes the
 * RoundTripControlData context back to it for writing into the part stream. Because Save itself is
 * overridden, the base save path and SaveCore are bypassed.
 */
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	internal sealed class ObjectModelPivotCacheDefinitionPartManager : PivotCacheDefinitionPartManager
	{
		#region Constructor (Private)

		private ObjectModelPivotCacheDefinitionPartManager()
		{
		}

		#endregion Constructor (Private)

		#region Methods

		#region Overrides

        public override Infragistics.Documents.Core.WorkItem<object> Load()
        {
            // The loading work happens here, and FromResult wraps the data already produced in a
            // completed work item.
            return WorkItem.FromResult((object)RoundTripDataPartManager.Load(this.ExcelDocumentManager, this.PartStream, this.ContentType));
        }

        // Save is overridden to write the part as it was loaded, so SaveCore is never reached.
        protected override Infragistics.Documents.Core.WorkItem SaveCore(object context)
        {
            return null;
        }

        public override Infragistics.Documents.Core.WorkItem Save(object context)
		{
			RoundTripControlData rtcd = context as RoundTripControlData;
			// Any other context, including null, writes nothing to the part and returns null.
			if ( rtcd == null )
				return null;

			return RoundTripDataPartManager.Save(rtcd, this.ExcelDocumentManager, this.PartStream, false);
		}

		#endregion

		#endregion

		#region Properties

		public ObjectModelExcelDocumentManager ExcelDocumentManager
		{
			get { return GetExcelDocumentManager(this); }
		}

		#endregion Properties

		#region Fields

		/// <summary>
		/// The constructor is private, so this is the only instance.
		/// </summary>
		public static readonly ObjectModelPivotCacheDefinitionPartManager Instance = new ObjectModelPivotCacheDefinitionPartManager();

		#endregion Fields

		#region Helpers

		private static ObjectModelExcelDocumentManager GetExcelDocumentManager(PartManagerBase partManager)
		{
			return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
		}

		#endregion // Helpers
	}

}
