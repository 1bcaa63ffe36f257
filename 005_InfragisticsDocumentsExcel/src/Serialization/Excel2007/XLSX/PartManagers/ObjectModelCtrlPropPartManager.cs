/*
 * Passes form-control property parts through unchanged as round-trip data. Load reads the part
 * with RoundTripDataPartManager and returns it, and Save writes back a RoundTripControlData handed
 * in as context, using the same helper.
 */
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    internal sealed class ObjectModelCtrlPropPartManager : CtrlPropPartManager
    {
        public static readonly ObjectModelCtrlPropPartManager Instance = new ObjectModelCtrlPropPartManager();

        private ObjectModelCtrlPropPartManager() : base()
        { }

        /// <summary>
        /// Unlike the connections manager, this stores nothing on the workbook; the data reaches
        /// the caller only as the result of the returned work item.
        /// </summary>
        public override WorkItem<object> Load()
        {
            // Load round trip data
            return WorkItem.FromResult((object)RoundTripDataPartManager.Load(this.ExcelDocumentManager, this.PartStream, this.ContentType));
        }

        public override WorkItem Save(object context)
        {
            // Save round trip data
            if (!(context is RoundTripControlData data))
                return null;
            // Reached only with a RoundTripControlData context; a null or other context returns
            // null above without writing.
            return RoundTripDataPartManager.Save(data, this.ExcelDocumentManager, this.PartStream, false);
        }

        public ObjectModelExcelDocumentManager ExcelDocumentManager => GetExcelDocumentManager(this);

        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(PartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }
    }
}
