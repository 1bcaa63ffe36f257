/*
 * Keeps the workbook's connections part as opaque round-trip data instead of parsing it. Load
 * reads the part through RoundTripDataPartManager and parks the result on the workbook's
 * ExternalConnectionsCache. Save later takes that cached object back and writes it to the new part
 * stream, so the two methods meet through that workbook property.
 */
using System;
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    internal sealed class ObjectModelConnectionsPartManager : ConnectionsPartManager
    {
        public static readonly ObjectModelConnectionsPartManager Instance = new ObjectModelConnectionsPartManager();

        private ObjectModelConnectionsPartManager() : base()
        { }

        public override WorkItem<Object> Load()
        {
            var data = RoundTripDataPartManager.Load(this.ExcelDocumentManager, this.PartStream, this.ContentType);
            // Storing the data on the workbook is what lets Save find it later; the work item
            // below returns the same object.
            ExcelDocumentManager.Workbook.ExternalConnectionsCache = data;
            return WorkItem.FromResult(data as Object);
        }

        // Save is overridden to write the part as it was loaded, so SaveCore is never reached.
        protected override WorkItem SaveCore(object context)
        {
            return null;
        }

        public override WorkItem Save(Object context)
        {
            var data = ExcelDocumentManager.Workbook.ExternalConnectionsCache;
            // A null cache means nothing is written and no work item is returned.
            if (data == null)
                return null;
            return RoundTripDataPartManager.Save(data, this.ExcelDocumentManager, this.PartStream, false);
        }

        /// <summary>
        /// The cast throws InvalidCastException if the base DocumentManager is another kind of
        /// manager.
        /// </summary>
        public ObjectModelExcelDocumentManager ExcelDocumentManager => GetExcelDocumentManager(this);

        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(PartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }
    }
}
