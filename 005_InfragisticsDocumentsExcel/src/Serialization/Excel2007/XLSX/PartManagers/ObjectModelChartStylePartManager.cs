namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    using System;
    using Infragistics.Documents.Core;
    using Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
    using PartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.PartManagerBase;
    using XmlPartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase;

    /// <summary>
    /// The ObjectModelChartStylePartManager class implements the part manager for
    /// loading and saving chartStyle*.xml part data in the WorkbookFormat.Excel2007
    /// format.
    /// </summary>
    internal sealed class ObjectModelChartStylePartManager : ChartStylePartManager
    {
        /// <summary>
        /// The constructor is private so that the static Instance is the only object of this type.
        /// </summary>
        private ObjectModelChartStylePartManager()
        {
        }

        /// <summary>
        /// The Excel specific document manager associated with this part manager.
        /// </summary>
        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get
            {
                return ObjectModelChartStylePartManager.GetExcelDocumentManager(this);
            }
        }

        #region Private Methods
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(XmlPartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }
        #endregion

        /// <summary>
        /// Deserializes an Excel2007 part
        /// </summary>
        /// <returns>A work item containing the result of the operation</returns>
        public override WorkItem<object> Load()
        {
            // The chart style is kept as raw bytes. It becomes data.Style when
            // CreateExcel2007ChartData collects the chart's relationships.
            return WorkItem.FromResult((object)new BinaryData(Infragistics.Documents.Core.Utilities.StreamToArray(this.PartStream)));
        }

        /// <summary>
        /// Serializes the context into the part stream.
        /// </summary>
        /// <param name="context">The context to serialize.</param>
        /// <returns>A work item that represents the result of the operation.</returns>
        protected override WorkItem SaveCore(object context)
        {
            // SaveCore handles only a CT_ChartStyle. Any other context writes nothing.
            CT_ChartStyle f_ct_chartStyle = context as CT_ChartStyle;
            if (f_ct_chartStyle != null)
            {
                // The namespace string is the chartStyle namespace used as the root element of
                // this part.
                f_ct_chartStyle.Save(this, this.ExcelDocumentManager.SaveManager, this.XmlWriteManager, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/chartStyle");
            }

            return null;
        }

        /// <summary>
        /// Serializes an Excel2007 part.
        /// </summary>
        /// <param name="context">The object being serialized</param>
        /// <returns>A work item containing the result of the operation</returns>
        public override WorkItem Save(object context)
        {
            // A CT_ChartStyle is serialized as XML through base.Save and SaveCore. Chart
            // round-trip data has its captured style bytes copied directly.
            CT_ChartStyle f_ct_chartStyle = context as CT_ChartStyle;
            if (f_ct_chartStyle != null)
            {
                return base.Save(context);
            }

            Excel2007ChartData data = context as Excel2007ChartData;
            if (data == null)
            {
                return null;
            }

            // When Style is null, nothing is written. This should not normally occur, because the
            // chart part manager creates this part only when Style is set.
            if (data.Style != null)
            {
                this.PartStream.Write(data.Style.Item2.Buffer, 0, data.Style.Item2.Buffer.Length);
            }

            return null;
        }

        /// <summary>
        /// Whether to write an XML declaration.
        /// </summary>
        protected override bool ShouldWriteXmlDeclaration
        {
            // The part is written without an XML declaration, matching the colour style part.
            get { return false; }
        }

        #region Special Instances
        /// <summary>
        /// The instance of this part manager.
        /// </summary>
        public static readonly ObjectModelChartStylePartManager Instance = new ObjectModelChartStylePartManager();
        #endregion
    }
}
