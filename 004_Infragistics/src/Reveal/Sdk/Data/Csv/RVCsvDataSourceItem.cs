using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DashboardModel;
using System.Text;

namespace Reveal.Sdk.Data.Csv
{
    /// <summary>
    /// Represents a <see cref="RVDataSourceItem"/> for named queries using <see cref="RVCsvDataSource"/>.
    /// </summary>
    public class RVCsvDataSourceItem : RVResourceBasedDataSourceItem
    {
        /// <summary>
        /// Initializes instance of RVCsvDataSourceItem.
        /// </summary>
        /// <param name="resourceItem">Associated <see cref="RVResourceItem"/> object.</param>
        public RVCsvDataSourceItem(IRVResourceItem resourceItem) : base(new RVCsvDataSource(), resourceItem) { }

        /// <summary>
        /// For internal use.
        /// </summary>
        public RVCsvDataSourceItem(IRVResourceItem resourceItem, BaseDataSourceItem modelDataSourceItem) : base(new RVCsvDataSource(), resourceItem, modelDataSourceItem) {
            // Missing values are left null and are written back as null on save.
            this.DateFormat = (string)modelDataSourceItem.Parameters.GetObjectValue(EngineConstants.ParamDateFormat);
            this.Encoding = (string)modelDataSourceItem.Parameters.GetObjectValue(EngineConstants.ParamEncoding);
            this.Separator = (string)modelDataSourceItem.Parameters.GetObjectValue(EngineConstants.ParamSeparator);
        }

        /// <summary>
        /// Indicates the date format used in CSV file.
        /// </summary>
        public string DateFormat { get; set; }

        /// <summary>
        /// Used encoding.
        /// </summary>
        public string Encoding { get; set; }

        /// <summary>
        /// Separator used in CSV file.
        /// </summary>
        public string Separator { get; set; }

        /// <inheritdoc/>
        public override BaseDataSourceItem CreateModelDataSourceItem() {
            var result = base.CreateModelDataSourceItem();
            result.DataSourceId = ProviderKeys.CSVDataSourceKey;
            result.HasTabularData = true;
            // These literal keys must match the EngineConstants names used when reading, or values
            // will not round-trip.
            result.Parameters.SetObjectValue("DateFormat", this.DateFormat);
            result.Parameters.SetObjectValue("Encoding", this.Encoding);
            result.Parameters.SetObjectValue("Separator", this.Separator);
            return result;
        }
    }
}
