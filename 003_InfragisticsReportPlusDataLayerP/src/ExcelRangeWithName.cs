using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel
{
    /// <summary>
    /// A named range of a workbook with the cells it covers.
    /// </summary>
    public class ExcelRangeWithName
    {
        public string Name { get; set; }
        public ExcelRange ExcelRange { get; set; }
    }
}
