/*
 * Keeps slicer cache parts as opaque bytes: Load reads the whole part stream into a BinaryData,
 * and Save writes that buffer back unchanged. Nothing inside the part is parsed or linked into the
 * object model.
 */
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    internal sealed class ObjectModelSlicerCachePartManager : SlicerCachePartManager
    {
        private ObjectModelSlicerCachePartManager() { }

        public static readonly ObjectModelSlicerCachePartManager Instance = new ObjectModelSlicerCachePartManager();

        public override WorkItem<object> Load()
        {
            // The entire stream is copied into the buffer, and it becomes the part's data.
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
            // Any context other than BinaryData, null included, writes nothing to the part.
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
        /// Casts the base DocumentManager; a manager of another type makes the cast throw.
        /// </summary>
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(PartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }
    }
}
