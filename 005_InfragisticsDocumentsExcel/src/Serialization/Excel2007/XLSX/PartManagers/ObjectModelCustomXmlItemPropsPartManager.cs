/*
 * Handles the properties part that goes with a custom XML item, treating it as raw bytes. Load
 * copies the stream into a BinaryData and registers it on the workbook. Save writes back a
 * BinaryData context, which ObjectModelCustomXmlItemPartManager passes as Item2 when it creates
 * this part.
 */
using System;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    internal sealed class ObjectModelCustomXmlItemPropsPartManager : CustomXmlItemPropsPartManager
    {
        public static readonly ObjectModelCustomXmlItemPropsPartManager Instance = new ObjectModelCustomXmlItemPropsPartManager();

        private ObjectModelCustomXmlItemPropsPartManager() : base()
        { }

        public override WorkItem<object> Load()
        {
            // The full stream is read into memory, so the registered BinaryData holds the complete
            // part.
            var data = new BinaryData(Core.Utilities.StreamToArray(this.PartStream));
            this.ExcelDocumentManager.Workbook.AddCustomXmlPropertiesPart(data);
            return WorkItem.FromResult((object)data);
        }

        public override WorkItem Save(object context)
        {
            // A null context or one that is not BinaryData writes nothing; otherwise the whole
            // buffer is written at once, so there is no follow-up work item to return.
            var data = context as BinaryData;
            if (data == null)
                return null;
            this.PartStream.Write(data.Buffer, 0, data.Buffer.Length);
            return null;
        }

        public ObjectModelExcelDocumentManager ExcelDocumentManager => GetExcelDocumentManager(this);

        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(PartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }
    }
}
