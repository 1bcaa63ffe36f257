using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DashboardModel;

namespace Reveal.Sdk.Data.Excel
{
    /// <summary>
    /// Represents <see cref="RVDashboardDataSource"/> for working with Google Sheets.
    /// </summary>
    public class RVGoogleSheetDataSource : RVExcelDataSource
    {
        /// <summary>
        /// Initializes instance of RVGoogleSheetDataSource.
        /// </summary>
        public RVGoogleSheetDataSource() : base() { }

        /// <summary>
        /// For internal use.
        /// </summary>
        public RVGoogleSheetDataSource(BaseDataSource modelDataSource)
            : base(modelDataSource) { }

        /// <inheritdoc/>
        protected override string ProviderKey =>
            "GOOGLESHEETLOCALFILEPROVIDER";

        /// <inheritdoc/>
        protected override BaseDataSource ToModelDataSource()
        {
            var result = base.ToModelDataSource();
            // The model id must be the Google Sheet key; the base already set the Excel key, so
            // this overrides it.
            result.Id = ProviderKeys.GoogleSheetDataSourceKey; // corrects the id from "GOOGLESHEETLOCALFILEPROVIDER" to ProviderKeys.GoogleSheetDataSourceKey
            return result;
        }
    }
}
