namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    using Infragistics.Documents.Core;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Excel;
    using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
    using PartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.PartManagerBase;
    using XmlPartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase;

    /// <summary>
    /// The ObjectModelCalcChainPartManager class implements the part manager for
    /// serializing and deserializing calcChain.xml parts in
    /// the WorkbookFormat.Excel2007 format.
    /// </summary>
    internal sealed class ObjectModelCalcChainPartManager : CalcChainPartManager
    {
        /// <summary>
        /// Only the save path is overridden here. Loading is left to CalcChainPartManager.
        /// </summary>
        private ObjectModelCalcChainPartManager()
        {
        }

        /// <summary>
        /// Serializes an Excel2007 part.
        /// </summary>
        /// <param name="context">The object being serialized</param>
        /// <returns>A work item containing the result of the operation</returns>
        protected override WorkItem SaveCore(object context)
        {
            // The calculation chain is not written.
            return null;
        }

        #region Special Instances
        /// <summary>
        /// The instance of this part manager.
        /// </summary>
        public static readonly ObjectModelCalcChainPartManager Instance = new ObjectModelCalcChainPartManager();
        #endregion
    }
}
