using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DashboardModel;

namespace Reveal.Sdk.Data.Csv
{
    /// <summary>
    /// Represents <see cref="RVDashboardDataSource"/> for working with CSV files on disk.
    /// </summary>
    public class RVCsvDataSource : RVDashboardDataSource
    {
        /// <summary>
        /// Initializes instance of RVCsvDataSource.
        /// </summary>
        public RVCsvDataSource() { }

        /// <summary>
        /// For internal use.
        /// </summary>
        public RVCsvDataSource(BaseDataSource modelDataSource) : base(modelDataSource) { }

        /// <inheritdoc/>
        protected override string ProviderKey =>
            "CSVLOCALFILEPROVIDER";

        /// <inheritdoc/>
        protected override BaseDataSource ToModelDataSource() {
            var result = base.ToModelDataSource();
            // The model id must be the CSV key rather than the provider key.
            result.Id = ProviderKeys.CSVDataSourceKey; // corrects the id from "CSVLOCALFILEPROVIDER" to ProviderKeys.CSVDataSourceKey
            return result;
        }
    }
}
