namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    using System;
    using Infragistics.Documents.Core;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
    using PartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.PartManagerBase;
    using XmlPartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase;

    /// <summary>
    /// The ObjectModelChartUserShapePartManager class implements the part manager for
    /// loading and saving chartUserShapes*.xml part data in the WorkbookFormat.Excel2007
    /// format.
    /// </summary>
    internal sealed class ObjectModelChartUserShapePartManager : ChartUserShapePartManager
    {
        /// <summary>
        /// The constructor is private so that the static Instance is the only object of this type.
        /// </summary>
        private ObjectModelChartUserShapePartManager()
        {
        }

        /// <summary>
        /// Deserializes an Excel2007 part
        /// </summary>
        /// <returns>A work item containing the result of the operation</returns>
        public override WorkItem<object> Load()
        {
            // User shapes are never parsed. They only pass through as bytes.
            return WorkItem.FromResult((object)new BinaryData(Infragistics.Documents.Core.Utilities.StreamToArray(this.PartStream)));
        }

        /// <summary>
        /// Serializes an Excel2007 part
        /// </summary>
        /// <param name="context">The object being serialized</param>
        /// <returns>A work item containing the result of the operation</returns>
        public override WorkItem Save(object context)
        {
            // Only the Excel2007ChartData passed in by the chart part manager is accepted. With
            // any other context, the part is left empty.
            Excel2007ChartData data = context as Excel2007ChartData;
            if (data == null)
            {
                return null;
            }

            if (data.UserShape != null)
            {
                this.PartStream.Write(data.UserShape.Item2.Buffer, 0, data.UserShape.Item2.Buffer.Length);
            }

            return null;
        }

        #region Special Instances
        /// <summary>
        /// The instance of this part manager.
        /// </summary>
        public static readonly ObjectModelChartUserShapePartManager Instance = new ObjectModelChartUserShapePartManager();
        #endregion
    }
}
