using Infragistics;
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Reveal.Sdk.Data.Json
{
    /// <summary>
    /// Represents a <see cref="RVDataSourceItem"/> for named queries using <see cref="RVJsonDataSource"/>.
    /// </summary>
    public class RVJsonDataSourceItem : RVResourceBasedDataSourceItem
    {
        /// <summary>
        /// Initializes instance of RVJsonDataSourceItem.
        /// </summary>
        /// <param name="resourceItem">Associated <see cref="RVResourceItem"/> object.</param>
        public RVJsonDataSourceItem(IRVResourceItem resourceItem) : base(new RVJsonDataSource(), resourceItem) { }

        /// <summary>
        /// For internal use.
        /// </summary>
        public RVJsonDataSourceItem(IRVResourceItem resourceItem, BaseDataSourceItem modelDataSourceItem) : base(new RVJsonDataSource(), resourceItem, modelDataSourceItem) {
            var parameters = modelDataSourceItem.Parameters;
            // The config is stored as a dictionary object and is turned back into a JSON string
            // here; a missing config leaves Config null.
            var config = parameters.GetObjectValue("config");
            if (config != null) {
                // The cast needs the stored config to be a string-keyed dictionary.
                var serializedConfig = NativeJSONUtility.Serialize((Dictionary<String, Object>)config);
                this.Config = serializedConfig;
            }
        }

        /// <summary>
        /// Represents json configuration object to be transform to specific object.
        /// </summary>
        public String Config { get; set; }

        /// <inheritdoc/>
        public override BaseDataSourceItem CreateModelDataSourceItem() {
            var result = base.CreateModelDataSourceItem();
            result.DataSourceId = ProviderKeys.JsonDataKey;
            result.HasTabularData = true;
            if (this.Config != null) {
                // The JSON string is parsed before storing, so Config must hold valid JSON or
                // saving fails here.
                var config = NativeJSONUtility.Deserialize(this.Config);
                result.Parameters.SetObjectValue("config", config);
            }
            return result;
        }
    }
}
