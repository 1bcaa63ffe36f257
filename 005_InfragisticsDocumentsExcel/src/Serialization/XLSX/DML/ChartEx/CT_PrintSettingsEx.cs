using Chart = Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Collection of properties that determine how the chart prints on a page.
    /// </summary>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_PrintSettings"/>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_PrintSettings"/>
    internal class CT_PrintSettingsEx : Chart.CT_PrintSettings
    {
        /// <summary>
        /// Gets or sets the PageSetupEx
        /// </summary>
        public CT_PageSetup PageSetupEx
        {
            get;
            set;
        }
    }
}
