/*
 * Carries slicer parts through a load and save as raw bytes. Load copies the whole part stream
 * into a BinaryData, and Save writes that same buffer to the new part stream. Nothing inside the
 * part is read, so its content is kept exactly as loaded.
 */
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    internal sealed class ObjectModelSlicerPartManager : SlicerPartManager
    {
        private ObjectModelSlicerPartManager() { }

        public static readonly ObjectModelSlicerPartManager Instance = new ObjectModelSlicerPartManager();

        public override WorkItem<object> Load()
        {
            // The whole stream is read at once, and the resulting BinaryData is the part's loaded
            // data.
            return WorkItem.FromResult<object>(new BinaryData(Utilities.StreamToArray(PartStream)));
        }

        // Save is overridden to write the part as it was loaded, so SaveCore is never reached.
        protected override WorkItem SaveCore(object context)
        {
            return null;
        }

        public override WorkItem Save(object context)
        {
            var data = context as BinaryData;
            // When the context is not BinaryData, including null, the part stream is left empty.
            if (data == null)
                return null;

            PartStream.Write(data.Buffer, 0, data.Buffer.Length);

            return null;
        }

        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get { return GetExcelDocumentManager(this); }
        }

        /// <summary>
        /// The cast throws if the DocumentManager is not an ObjectModelExcelDocumentManager.
        /// </summary>
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(PartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }
    }
}
