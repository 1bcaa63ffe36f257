namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    using System;
    using Infragistics.Documents.Core;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using PartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.PartManagerBase;

    /// <summary>
    /// The ObjectModelActiveXBinaryPartManager class implements the part manager for
    /// loading and saving activeX binary part data in the WorkbookFormat.Excel2007
    /// format.
    /// </summary>
    internal sealed class ObjectModelActiveXBinaryPartManager : ActiveXBinaryPartManager
    {
        /// <summary>
        /// The constructor is private so that the static Instance is the only object of this type;
        /// per-part state lives in PartStream and DocumentManager, not in fields here.
        /// </summary>
        private ObjectModelActiveXBinaryPartManager()
        {
        }

        /// <summary>
        /// Deserializes an Excel2007 part
        /// </summary>
        /// <returns>A work item containing the result of the operation</returns>
        public override WorkItem<object> Load()
        {
            // The part is not parsed. Its bytes are read whole into a BinaryData so Save can write
            // the same bytes back unchanged.
            return WorkItem.FromResult((object)new BinaryData(Infragistics.Documents.Core.Utilities.StreamToArray(this.PartStream)));
        }

        /// <summary>
        /// Serializes an Excel2007 part
        /// </summary>
        /// <param name="context">The object being serialized</param>
        /// <returns>A work item containing the result of the operation</returns>
        public override WorkItem Save(object context)
        {
            // Any context other than BinaryData is ignored and nothing is written, so the part
            // stays empty rather than the save failing.
            BinaryData data = context as BinaryData;
            if (data == null)
            {
                return null;
            }

            // The whole buffer is written in one call. The result is null because the write
            // completes at once and no later step needs to wait on it.
            this.PartStream.Write(data.Buffer, 0, data.Buffer.Length);
            return null;
        }

        /// <summary>
        /// The Excel specific document manager associated with this part manager.
        /// </summary>
        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get
            {
                // The cast in GetExcelDocumentManager throws if the document manager is not an
                // ObjectModelExcelDocumentManager. This manager is therefore only usable under
                // that manager.
                return ObjectModelActiveXBinaryPartManager.GetExcelDocumentManager(this);
            }
        }

        #region Private Methods
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(PartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }
        #endregion

        #region Special Instances
        /// <summary>
        /// The instance of this manager class.
        /// </summary>
        public static readonly ObjectModelActiveXBinaryPartManager Instance = new ObjectModelActiveXBinaryPartManager();
        #endregion
    }
}
