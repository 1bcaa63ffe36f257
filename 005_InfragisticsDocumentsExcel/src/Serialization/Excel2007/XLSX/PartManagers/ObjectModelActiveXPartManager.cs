namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    using Infragistics.Documents.Core;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using PartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.PartManagerBase;

    /// <summary>
    /// The ObjectModelActiveXPartManager class implements the part manager for
    /// loading and saving activeX part data in the WorkbookFormat.Excel2007
    /// format.
    /// </summary>
    internal sealed class ObjectModelActiveXPartManager : ActiveXPartManager
    {
        /// <summary>
        /// The constructor is private so that the static Instance is the only object of this type.
        /// </summary>
        private ObjectModelActiveXPartManager()
        {
        }

        /// <summary>
        /// Deserializes an Excel2007 part
        /// </summary>
        /// <returns>A work item containing the result of the operation</returns>
        public override WorkItem<object> Load()
        {
            // Loading goes through RoundTripDataPartManager, together with the content type, so
            // the control part can be reproduced on save rather than mapped into the object model.
            return WorkItem.FromResult((object)RoundTripDataPartManager.Load(this.ExcelDocumentManager, this.PartStream, this.ContentType));
        }

        /// <summary>
        /// Serializes an Excel2007 part
        /// </summary>
        /// <param name="context">The object being serialized</param>
        /// <returns>A work item containing the result of the operation</returns>
        public override WorkItem Save(object context)
        {
            // Only RoundTripControlData produced by Load is written back. Any other context
            // returns null and leaves the part empty.
            RoundTripControlData control = context as RoundTripControlData;
            if (control == null)
            {
                return null;
            }

            // The last argument is passed as false. Its meaning is defined by
            // RoundTripDataPartManager.Save.
            return RoundTripDataPartManager.Save(control, this.ExcelDocumentManager, this.PartStream, false);
        }

        /// <summary>
        /// The Excel specific document manager associated with this part manager.
        /// </summary>
        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get
            {
                return ObjectModelActiveXPartManager.GetExcelDocumentManager(this);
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
        public static readonly ObjectModelActiveXPartManager Instance = new ObjectModelActiveXPartManager();
        #endregion
    }
}
