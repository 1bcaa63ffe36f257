/*
 * Carries custom XML item parts through load and save as raw bytes, without parsing them. Load
 * copies the whole part stream into a BinaryData and registers it on the workbook. Save takes a
 * pair of item bytes and properties bytes and writes both, the properties through
 * ObjectModelCustomXmlItemPropsPartManager.
 */
using System;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    internal sealed class ObjectModelCustomXmlItemPartManager : CustomXmlItemPartManager
    {
        public static readonly ObjectModelCustomXmlItemPartManager Instance = new ObjectModelCustomXmlItemPartManager();

        private ObjectModelCustomXmlItemPartManager() : base()
        { }

        public override WorkItem<object> Load()
        {
            var data = new BinaryData(Core.Utilities.StreamToArray(this.PartStream));
            this.ExcelDocumentManager.Workbook.AddCustomXmlPart(data);
            return WorkItem.FromResult((object)data);
        }

        public override WorkItem Save(object context)
        {
            // Item1 holds the item's own bytes and Item2 the bytes of its properties part; a null
            // context or any other type makes the check below return null, and nothing is written.
            var pair = context as Tuple<BinaryData, BinaryData>;
            if (pair == null)
                return null;
            // The properties part is created first, with Item2 as its context. Only after that
            // work item completes does Then write Item1 into this part's stream, the whole buffer
            // from offset 0.
            return this.DocumentManager.CreatePart(ObjectModelCustomXmlItemPropsPartManager.Instance, pair.Item2)
                .Then(() =>
                {
                    var data = pair.Item1;
                    this.PartStream.Write(data.Buffer, 0, data.Buffer.Length);
                });
        }

        public ObjectModelExcelDocumentManager ExcelDocumentManager => GetExcelDocumentManager(this);

        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(PartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }
    }
}
