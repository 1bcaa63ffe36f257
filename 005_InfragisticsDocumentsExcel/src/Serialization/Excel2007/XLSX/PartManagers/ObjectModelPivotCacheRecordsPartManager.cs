/*
 * Keeps a pivot cache records part as raw bytes. Load copies the whole part stream into a
 * BinaryData, and Save writes that buffer back unchanged. The records therefore pass through a
 * load and save without being interpreted, and SaveCore is bypassed because Save is overridden.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    internal sealed class ObjectModelPivotCacheRecordsPartManager : PivotCacheRecordsPartManager
    {
        #region Constructor (Private)

        private ObjectModelPivotCacheRecordsPartManager()
        {
        }
        #endregion Constructor (Private)

        #region Methods

        #region Overrides

        public override Infragistics.Documents.Core.WorkItem<object> Load()
        {
            // The whole stream is read into memory at once and wrapped in a completed work item.
            return WorkItem.FromResult( (object)new BinaryData( Infragistics.Documents.Core.Utilities.StreamToArray( this.PartStream ) ) );
        }

        // Save is overridden to write the part as it was loaded, so SaveCore is never reached.
        protected override Infragistics.Documents.Core.WorkItem SaveCore(object context)
        {
            return null;
        }

        public override Infragistics.Documents.Core.WorkItem Save(object context)
        {
            BinaryData data = context as BinaryData;
            // Any context other than a BinaryData, including null, writes nothing to the part.
            if (data == null)
                return null;

            // The buffer is written whole from offset 0, reproducing the bytes that Load read.
            this.PartStream.Write(data.Buffer, 0, data.Buffer.Length);
            return null;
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
        public static readonly ObjectModelPivotCacheRecordsPartManager Instance = new ObjectModelPivotCacheRecordsPartManager();

        #endregion Fields

        #region Helpers

        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(PartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }
        #endregion // Helpers
    }
}
