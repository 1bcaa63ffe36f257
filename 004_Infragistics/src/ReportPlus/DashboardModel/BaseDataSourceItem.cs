/*
 * Describes a data source item: its identity and display text, the Id of the data source it
 * belongs to, two content flags, three typed dictionaries, an optional nested ResourceItem and
 * optional ExportParams. As with data sources, instances are built empty, copied or read from
 * JSON, and the static FromJson chooses the subclass from "_type" and is also used recursively for
 * ResourceItem. Three internal helpers replace the export parameters with data, an error or a
 * resource. The default expiration is stored in Settings through the static BaseDataSource
 * helpers.
 */
using Infragistics.Reveal;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    // Base data source item contains the common fields and properties of a data source item.
    // There are two kinds of data source item, a DataSourceItem and a CompositeDataSourceItem.
    public abstract class BaseDataSourceItem : IJSONSerializable {
        public string Id { get; set; }

        public string Title { get; set; }
        public string Description { get; set; }
        public string Subtitle { get; set; }

        /// <summary>
        /// FromDataSourceItemInfo fills this from the Id of the info's data source.
        /// </summary>
        public string DataSourceId { get; set; }
        public bool HasTabularData { get; set; }
        public bool HasAsset { get; set; }
        public NativeTypedDictionary Properties { get; set; }
        public NativeTypedDictionary Settings { get; set; }
        public NativeTypedDictionary Parameters { get; set; }

        /// <summary>
        /// Can be either item kind. It stays null when the JSON has no "ResourceItem" key or its
        /// "_type" is unknown.
        /// </summary>
        public BaseDataSourceItem ResourceItem { get; set; }

        public bool IsTemplate { get; set; }

        public ExportParams ExportParameters { get; set; }

        /// <summary>
        /// ResourceItem and ExportParameters stay null here; only the three dictionaries are
        /// created.
        /// </summary>
        protected BaseDataSourceItem() {
            Properties = new NativeTypedDictionary();
            Settings = new NativeTypedDictionary();
            Parameters = new NativeTypedDictionary();
        }

        /// <summary>
        /// Besides the three dictionaries, the nested ResourceItem and ExportParameters are copied
        /// through CloneUtils.CloneObject and cast back.
        /// </summary>
        protected BaseDataSourceItem(BaseDataSourceItem other) {
            Id = other.Id;
            Title = other.Title;
            Description = other.Description;
            Subtitle = other.Subtitle;
            DataSourceId = other.DataSourceId;
            HasTabularData = other.HasTabularData;
            HasAsset = other.HasAsset;
            Properties = CloneUtils.CloneDictionary(other.Properties);
            Settings = CloneUtils.CloneDictionary(other.Settings);
            Parameters = CloneUtils.CloneDictionary(other.Parameters);
            ResourceItem = (BaseDataSourceItem)CloneUtils.CloneObject(other.ResourceItem);
            IsTemplate = other.IsTemplate;
            ExportParameters = (ExportParams)CloneUtils.CloneObject(other.ExportParameters);
        }

        /// <summary>
        /// HasTabularData and HasAsset are loaded without an explicit default, while IsTemplate
        /// falls back to false. ResourceItem is parsed recursively through FromJson, and
        /// ExportParameters is built from its nested JSON object.
        /// </summary>
        protected BaseDataSourceItem(IReadOnlyDictionary<string, object> json) {
            Id = JsonUtility.LoadString(json, "Id");
            Title = JsonUtility.LoadString(json, "Title");
            Description = JsonUtility.LoadString(json, "Description");
            Subtitle = JsonUtility.LoadString(json, "Subtitle");
            DataSourceId = JsonUtility.LoadString(json, "DataSourceId");
            HasTabularData = JsonUtility.LoadBool(json, "HasTabularData");
            HasAsset = JsonUtility.LoadBool(json, "HasAsset");

            Properties = JsonUtility.LoadTypedDictionary(json, "Properties");
            Settings = JsonUtility.LoadTypedDictionary(json, "Settings");
            Parameters = JsonUtility.LoadTypedDictionary(json, "Parameters");
            if (JsonUtility.ContainsKey(json, "ResourceItem")) {
                ResourceItem = FromJson(NativeDataLayerUtility.GetJsonObject(json["ResourceItem"]));
            }
            IsTemplate = JsonUtility.LoadBool(json, "IsTemplate", false);
            if (JsonUtility.ContainsKey(json, "ExportParameters")) {
                ExportParameters = new ExportParams(NativeDataLayerUtility.GetJsonObject(json["ExportParameters"]));
            }
        }

        /// <summary>
        /// "CompositeDataSourceItemType" and "DataSourceItemType" map to their classes, and a
        /// missing or unknown type returns null.
        /// </summary>
        public static BaseDataSourceItem FromJson(IReadOnlyDictionary<string, object> json) {
            string type = json.ContainsKey("_type") ? (string)json["_type"] : null;
            if (type == "CompositeDataSourceItemType") return new CompositeDataSourceItem(json);
            else if (type == "DataSourceItemType") return new DataSourceItem(json);
            else return null;
        }

        /// <summary>
        /// Each of these three helpers replaces ExportParameters entirely, so only the most recent
        /// call's data, error or resource is kept.
        /// </summary>
        internal void AddDataExportParams(IDataTableResult data) {
            this.ExportParameters = ExportParams.FromData(data);
        }
        internal void AddErrorExportParams(string message) {
            this.ExportParameters = ExportParams.FromError(message);
        }
        internal void AddResourceExportParams(string base64, Dictionary<string, object> resourceContent) {
            this.ExportParameters = ExportParams.FromResource(base64, resourceContent);
        }

        /// <summary>
        /// Uses the same Settings key and rules as BaseDataSource.DefaultExpiration; for example, a
        /// negative stored value reads as null.
        /// </summary>
        public int? DefaultExpiration
        {
            get
            {
                return BaseDataSource.GetDefaultExpiration(this.Settings);
            }
            set
            {
                this.Settings = BaseDataSource.SetDefaultExpiration(this.Settings, value);
            }
        }

        /// <summary>
        /// Always builds a DataSourceItem with HasTabularData set to true. ProcessDataOnServer is
        /// written under the server aggregation mode key only when it holds a value.
        /// dsiInfo.DataSource is dereferenced to get its Id.
        /// </summary>
        public static BaseDataSourceItem FromDataSourceItemInfo(DataSourceItemInfo dsiInfo)
        {
            DataSourceItem item = new DataSourceItem();
            item.Id = dsiInfo.Id;
            item.DataSourceId = dsiInfo.DataSource.Id;
            item.Title = dsiInfo.Title;
            item.HasTabularData = true;
            item.DefaultExpiration = dsiInfo.DefaultRefreshRate;
            if (!NativeNullableUtility.IsNullBool(dsiInfo.ProcessDataOnServer))
            {
                item.Properties.SetBoolValue(ProviderKeys.ServerAggregationMode, NativeNullableUtility.UnwrapBool(dsiInfo.ProcessDataOnServer));
            }
            return item;
        }

        /// <summary>
        /// The custom query key is removed from both Parameters and Properties, since it may sit in
        /// either one.
        /// </summary>
        public void RemoveCustomQueryProperty() {
            this.Parameters.RemoveKey(EngineConstants.RPCustomQuery);
            this.Properties.RemoveKey(EngineConstants.RPCustomQuery);
        }

        /// <summary>
        /// Returns null when the item or its Properties is null; otherwise the stored object is
        /// cast to string.
        /// </summary>
        public static string GetStringPropertyValue(BaseDataSourceItem dsItem, string key) {
            if (dsItem != null && dsItem.Properties != null)
            {
                return (string)dsItem.Properties.GetObjectValue(key);
            }
            return null;
        }

        public abstract Dictionary<string, object> ToJson();
    }
}
