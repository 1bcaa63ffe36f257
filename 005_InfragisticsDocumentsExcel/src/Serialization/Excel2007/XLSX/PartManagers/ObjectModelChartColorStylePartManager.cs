namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    using System;
    using Infragistics.Documents.Core;
    using Infragistics.Documents.Excel;
    using Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
    using PartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.PartManagerBase;
    using XmlPartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase;

    /// <summary>
    /// The ObjectModelChartColorStylePartManager class implements the part manager for
    /// loading and saving colors*.xml part data in the WorkbookFormat.Excel2007
    /// format.
    /// </summary>
    internal sealed class ObjectModelChartColorStylePartManager : ChartColorStylePartManager
    {
        private ObjectModelChartColorStylePartManager()
        {
        }

        /// <summary>
        /// Whether to write an XML declaration.
        /// </summary>
        protected override bool ShouldWriteXmlDeclaration
        {
            // The part is written without an XML declaration. When the bytes are round-tripped, a
            // declaration present in the loaded data is carried in those bytes instead.
            get { return false; }
        }

        /// <summary>
        /// Deserializes an Excel2007 part
        /// </summary>
        /// <returns>A work item containing the result of the operation</returns>
        public override WorkItem<object> Load()
        {
            // The colour style is kept as raw bytes. This is the BinaryData that
            // CreateExcel2007ChartData picks up from the chart part's relationships.
            return WorkItem.FromResult((object)new BinaryData(Infragistics.Documents.Core.Utilities.StreamToArray(this.PartStream)));
        }

        /// <summary>
        /// Serializes an Excel2007 part
        /// </summary>
        /// <param name="context">The object being serialized</param>
        /// <returns>A work item containing the result of the operation</returns>
        public override WorkItem Save(object context)
        {
            // There are two save paths. A CT_ColorStyle object goes through the XML pipeline in
            // SaveCore, while chart round-trip data is copied byte for byte.
            CT_ColorStyle f_ct_colorStyle = context as CT_ColorStyle;
            if (f_ct_colorStyle != null)
            {
                return base.Save(context);
            }

            Excel2007ChartData data = context as Excel2007ChartData;
            if (data == null)
            {
                return null;
            }

            // ColorStyle is a tuple: Item1 is passed to CreatePart by the chart part manager, and
            // Item2 holds the bytes. When it is null, the part is left empty.
            if (data.ColorStyle != null)
            {
                this.PartStream.Write(data.ColorStyle.Item2.Buffer, 0, data.ColorStyle.Item2.Buffer.Length);
            }

            return null;
        }

        /// <summary>
        /// Serializes the context into the part stream.
        /// </summary>
        /// <param name="context">The context to serialize.</param>
        /// <returns>A work item that represents the result of the operation.</returns>
        protected override WorkItem SaveCore(object context)
        {
            CT_ColorStyle f_ct_colorStyle = context as CT_ColorStyle;
            if (f_ct_colorStyle != null)
            {
                // The namespace string is the colorStyle namespace used as the root element of
                // this part.
                f_ct_colorStyle.Save(this, this.ExcelDocumentManager.SaveManager, this.XmlWriteManager, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/colorStyle");
            }

            return null;
        }

        /// <summary>
        /// The Excel specific document manager associated with this part manager.
        /// </summary>
        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get
            {
                return ObjectModelChartColorStylePartManager.GetExcelDocumentManager(this);
            }
        }

        #region Private Methods
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(XmlPartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }
        #endregion

        #region Special Instances
        /// <summary>
        /// The instance of this part manager.
        /// </summary>
        public static readonly ObjectModelChartColorStylePartManager Instance = new ObjectModelChartColorStylePartManager();
        #endregion
    }
}
