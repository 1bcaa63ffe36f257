/*
 * Describes one entry in a tree of data sources and items: identity, display text, capability
 * flags, a typed property bag, and an optional data source and data source item. Items round-trip
 * through dictionary JSON. ToJson stamps "_type" with the runtime class name, and FromJson uses
 * that tag to pick the matching subclass, falling back to MetadataItem. Of the extra properties,
 * only Expiration is saved, loaded and copied; ShowIcon only receives its default, and
 * AllowAccess, ServerSideAggregation and ImagePath are neither serialized nor copied.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Api
{
    public class MetadataItem : IDashboardModelObject, IJSONSerializable
    {
        public String Id { get; set; }
        public BaseDataSource DataSource { get; set; }
        public BaseDataSourceItem DataSourceItem { get; set; }
        /// <summary>
        /// Uses the data source's Provider when there is one, otherwise the item's own Id.
        /// </summary>
        public String ProviderType
        {
            get
            {
                if (DataSource != null)
                {
                    return DataSource.Provider;
                }
                else
                {
                    return Id;
                }
            }
        }
        public String DisplayName { get; set; }
        public String Description { get; set; }
        public String ItemType { get; set; }
        public string IconId { get; set; }
        public string GroupId { get; set; }
        public bool IsContainer { get; set; }
        public bool HasData { get; set; }
        public bool HasResource { get; set; }
        public bool HasPreLoadSupport { get; set; }
        public NativeTypedDictionary Properties { get; set; }
        public int Expiration { get; set; }
        public bool AllowAccess { get; set; }
        public bool? ServerSideAggregation { get; set; }
        public String ImagePath { get; set; }
        public bool ShowIcon { get; set; }
        /// <summary>
        /// Defaults: Expiration 1440 and ShowIcon true.
        /// </summary>
        private void InitAdditionalProperties()
        {
            Expiration = 1440;
            ShowIcon = true;
        }
        private void CopyAdditionalProperties(MetadataItem other)
        {
            Expiration = other.Expiration;
        }
        private void AdditionalPropertiesToJson(Dictionary<String, Object> json)
        {
            JsonUtility.SaveInt(json, "Expiration", Expiration);
        }
        private void AdditionalPropertiesFromJson(Dictionary<String, Object> json)
        {
            Expiration = JsonUtility.LoadInt(json, "Expiration", Expiration);
        }
        /// <summary>
        /// True unless the data source's properties hold ServerAggregationReadOnly set to true;
        /// having no data source or no such key also gives true.
        /// </summary>
        public bool IsServerSideAggregationOptional
        {
            get
            {
                // default value is true
                return DataSource == null || !DataSource.Properties.ContainsKey(ProviderKeys.ServerAggregationModeReadOnly) || !DataSource.Properties.GetBoolValue(ProviderKeys.ServerAggregationModeReadOnly);
            }
        }
        /// <summary>
        /// True unless the data source's properties hold ServerAggregationDefault set to false.
        /// </summary>
        public bool ServerSideAggregationDefaultValue
        {
            get
            {
                // default value is true
                return DataSource == null || !DataSource.Properties.ContainsKey(ProviderKeys.ServerAggregationModeDefaultValue) || DataSource.Properties.GetBoolValue(ProviderKeys.ServerAggregationModeDefaultValue);
            }
        }

        /// <summary>
        /// Only this constructor creates an empty Properties bag; the JSON constructor keeps
        /// whatever LoadTypedDictionary returns.
        /// </summary>
        public MetadataItem()
        {
            Properties = new NativeTypedDictionary();
            InitAdditionalProperties();
        }
        /// <summary>
        /// This constructor runs InitAdditionalProperties first, so ShowIcon is true after
        /// loading and Expiration falls back to 1440 when the key is absent.
        /// </summary>
        public MetadataItem(Dictionary<String, Object> json)
        {
            Id = JsonUtility.LoadString(json, "Id");
            InitAdditionalProperties();
            AdditionalPropertiesFromJson(json);
            DisplayName = JsonUtility.LoadString(json, "DisplayName");
            Description = JsonUtility.LoadString(json, "Description");
            ItemType = JsonUtility.LoadString(json, "ItemType");
            IconId = JsonUtility.LoadString(json, "IconId");
            GroupId = JsonUtility.LoadString(json, "GroupId");
            IsContainer = JsonUtility.LoadBool(json, "IsContainer");
            HasData = JsonUtility.LoadBool(json, "HasData");
            HasResource = JsonUtility.LoadBool(json, "HasResource");
            HasPreLoadSupport = JsonUtility.LoadBool(json, "HasPreLoadSupport");
            Properties = JsonUtility.LoadTypedDictionary(json, "Properties");
            // The nested data source is built by its "_type": a composite or a plain DataSource.
            // Any other tag leaves DataSource null.
            if (JsonUtility.ContainsKey(json, "DataSource"))
            {
                IReadOnlyDictionary<string, object> innerJson = NativeDataLayerUtility.GetJsonObject(json["DataSource"]);
                String type = (String)innerJson["_type"];
                if (type == "CompositeDataSourceType")
                {
                    DataSource = new CompositeDataSource(innerJson);
                }
                else if (type == "DataSourceType")
                {
                    DataSource = new Infragistics.ReportPlus.DashboardModel.DataSource(innerJson);
                }
            }
            // Same choice for the data source item; an unrecognized tag leaves DataSourceItem
            // null.
            if (JsonUtility.ContainsKey(json, "DataSourceItem"))
            {
                IReadOnlyDictionary<string, object> innerJson = NativeDataLayerUtility.GetJsonObject(json["DataSourceItem"]);
                String type = (String)innerJson["_type"];
                if (type == "CompositeDataSourceItemType")
                {
                    DataSourceItem = new CompositeDataSourceItem(innerJson);
                }
                else if (type == "DataSourceItemType")
                {
                    DataSourceItem = new Infragistics.ReportPlus.DashboardModel.DataSourceItem(innerJson);
                }
            }
        }
        /// <summary>
        /// Copies the scalar fields directly and passes Properties, DataSource and DataSourceItem
        /// through CloneUtils. The only extra property carried over is Expiration, and
        /// InitAdditionalProperties is not called, so ShowIcon stays false here.
        /// </summary>
        public MetadataItem(MetadataItem other)
        {
            Id = other.Id;
            DisplayName = other.DisplayName;
            Description = other.Description;
            ItemType = other.ItemType;
            IconId = other.IconId;
            GroupId = other.GroupId;
            IsContainer = other.IsContainer;
            HasData = other.HasData;
            HasResource = other.HasResource;
            HasPreLoadSupport = other.HasPreLoadSupport;
            Properties = CloneUtils.CloneDictionary(other.Properties);
            DataSource = (BaseDataSource)CloneUtils.CloneObject(other.DataSource);
            DataSourceItem = (BaseDataSourceItem)CloneUtils.CloneObject(other.DataSourceItem);
            CopyAdditionalProperties(other);
        }
        /// <summary>
        /// The "_type" entry is what FromJson reads to rebuild the right subclass; Expiration is
        /// appended last through AdditionalPropertiesToJson.
        /// </summary>
        public virtual Dictionary<String, Object> ToJson()
        {
            Dictionary<String, Object> res = new Dictionary<String, Object>();
            JsonUtility.SaveObject(res, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveObject(res, "Id", Id);
            JsonUtility.SaveObject(res, "Description", Description);
            JsonUtility.SaveObject(res, "DisplayName", DisplayName);
            JsonUtility.SaveObject(res, "ItemType", ItemType);
            JsonUtility.SaveObject(res, "IconId", IconId);
            JsonUtility.SaveObject(res, "GroupId", GroupId);
            JsonUtility.SaveBool(res, "IsContainer", IsContainer);
            JsonUtility.SaveBool(res, "HasData", HasData);
            JsonUtility.SaveBool(res, "HasResource", HasResource);
            JsonUtility.SaveBool(res, "HasPreLoadSupport", HasPreLoadSupport);
            JsonUtility.SaveContainer(res, "Properties", Properties);
            JsonUtility.SaveJsonObject(res, "DataSource", DataSource);
            JsonUtility.SaveJsonObject(res, "DataSourceItem", DataSourceItem);
            AdditionalPropertiesToJson(res);
            return res;
        }
        /// <summary>
        /// Builds a MetadataItem through the copy constructor. The method is virtual, so subclasses
        /// can return their own type.
        /// </summary>
        public virtual Object Clone()
        {
            return new MetadataItem(this);
        }

        /// <summary>
        /// Tags are compared exactly, and a missing or unknown "_type" yields a plain MetadataItem.
        /// </summary>
        public static MetadataItem FromJson(Dictionary<String, Object> json)
        {
            String type = JsonUtility.LoadString(json, "_type");
            if ("DataSourceItemMetadataType" == type)
            {
                return new DataSourceItemMetadata(json);
            }
            else if ("ResourceItemMetadataType" == type)
            {
                return new ResourceItemMetadata(json);
            }
            else if ("ProviderMetadataType" == type)
            {
                return new ProviderMetadata(json);
            }
            else if ("DataSourceItemMetadataRootType" == type)
            {
                return new DataSourceItemMetadataRoot(json);
            }
            return new MetadataItem(json);
        }

        /// <summary>
        /// Always builds plain MetadataItem objects, never FromJson's subclasses. Each element must
        /// be a Dictionary&lt;String, Object&gt; or the cast throws.
        /// </summary>
        internal static List<MetadataItem> ListFromJson(CPList json)
        {
            List<MetadataItem> items = new List<MetadataItem>();
            for (int i = 0; i < json.Count; i++)
            {
                Object o = json[i];
                items.Add(new MetadataItem((Dictionary<String, Object>)o));
            }
            return items;
        }
    }
}
