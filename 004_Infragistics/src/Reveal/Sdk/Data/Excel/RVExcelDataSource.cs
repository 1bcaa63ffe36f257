using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DashboardModel;

namespace Reveal.Sdk.Data.Excel
{
    /// <summary>
    /// Represents <see cref="RVDashboardDataSource"/> for working with Excel files on disk.
    /// </summary>
    public class RVExcelDataSource : RVDashboardDataSource
    {
        /// <summary>
        /// Initializes instance of RVExcelDataSource.
        /// </summary>
        public RVExcelDataSource() { }

        /// <summary>
        /// For internal use.
        /// </summary>
        public RVExcelDataSource(BaseDataSource modelDataSource) : base(modelDataSource) { }

        /// <inheritdoc/>
        protected override string ProviderKey =>
            "EXCELLOCALFILEPROVIDER";

        /// <inheritdoc/>
        protected override BaseDataSource ToModelDataSource() {
            var result = base.ToModelDataSource();
            // The model id must be the Excel data source key rather than the provider key so saved
            // dashboards resolve to this source.
            result.Id = ProviderKeys.ExcelDataSourceKey; // corrects the id from "EXCELLOCALFILEPROVIDER" to ProviderKeys.ExcelDataSourceKey
            return result;
        }
    }
}
