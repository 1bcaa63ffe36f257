namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// 
    /// </summary>
    public enum RPExportDataObjectType {
        /// <summary>
        /// The data table
        /// </summary>
        DataTable,

        /// <summary>
        /// The image
        /// </summary>
        Image
    }
}
