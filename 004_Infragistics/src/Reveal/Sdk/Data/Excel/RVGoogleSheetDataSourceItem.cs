using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DashboardModel;

namespace Reveal.Sdk.Data.Excel
{
    /// <summary>
    /// Represents a <see cref="RVDataSourceItem"/> for named queries using <see cref="RVGoogleSheetDataSource"/>.
    /// </summary>
    public class RVGoogleSheetDataSourceItem : RVExcelDataSourceItem
    {
        /// <summary>
        /// Initializes instance of RVGoogleSheetDataSourceItem.
        /// </summary>
        /// <param name="resourceItem">Associated <see cref="RVResourceItem"/> object.</param>
        public RVGoogleSheetDataSourceItem(IRVResourceItem resourceItem) : base(resourceItem)
        {
            // Replaces the Excel source set by the base constructor so the item saves under Google
            // Sheets.
            this.DataSource = new RVGoogleSheetDataSource();
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        public RVGoogleSheetDataSourceItem(IRVResourceItem resourceItem, BaseDataSourceItem modelDataSourceItem) : base(resourceItem, modelDataSourceItem) { }
    }
}
