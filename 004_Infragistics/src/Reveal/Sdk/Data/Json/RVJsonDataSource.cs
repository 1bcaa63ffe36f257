using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DashboardModel;

namespace Reveal.Sdk.Data.Json
{
    /// <summary>
    /// Represents <see cref="RVDashboardDataSource"/> for working with JSON files on disk.
    /// </summary>
    public class RVJsonDataSource : RVDashboardDataSource
    {
        /// <summary>
        /// Initializes instance of RVJsonDataSource.
        /// </summary>
        public RVJsonDataSource() { }

        /// <summary>
        /// For internal use.
        /// </summary>
        public RVJsonDataSource(BaseDataSource modelDataSource) : base(modelDataSource) { }

        /// <inheritdoc/>
        protected override string ProviderKey => "JSON";

        /// <inheritdoc/>
        protected override BaseDataSource ToModelDataSource() {
            var result = base.ToModelDataSource();
            // The stored id is replaced by the JSON key, so the id differs from the ProviderKey
            // value used elsewhere.
            result.Id = ProviderKeys.JsonDataKey;
            return result;
        }
    }
}
