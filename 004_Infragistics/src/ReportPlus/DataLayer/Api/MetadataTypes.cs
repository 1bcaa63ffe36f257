/*
 * Describes what the metadata browsing layer hands back: provider capabilities, data source and
 * resource items, the parameters a provider asks for with their allowed values, and picker groups
 * with icons. Most types read themselves from a JSON dictionary in their constructor and write the
 * same keys back in ToJson. Nested object lists are rebuilt element by element and stay null when
 * their key is missing. GroupMetadata and MetadataIcon only write JSON.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Api
{
    /// <summary>
    /// What a data provider is and supports: authentication kinds, the data source properties
    /// it asks for, calculated fields, blending and server-side aggregation.
    /// </summary>
    public class ProviderMetadata : MetadataItem
    {
        public bool IsResourceBased { get; set; }
        public bool IsOAuthBased { get; set; }
        public bool IsAnonymousAuthenticationSupported { get; set; }
        public bool IsWindowsCurrentUserAuthenticationSupported { get; set; }
        public bool AllowsGenericAccountType { get; set; }
        public bool AllowsOAuthAccountType { get; set; }
        public bool IsBlendingSupported { get; set; }
        public bool PreCalculatedFieldsSupported { get; set; }
        public bool PostCalculatedFieldsSupported { get; set; }
        public List<string> SupportedPreCalculatedFunctions { get; set; }
        public List<string> SupportedPostCalculatedFunctions { get; set; }
        public bool ServerSideAggregationSupported { get; set; }
        public bool ServerSideAggregationOptional { get; set; }
        public bool SameDatasourceServerSideCompositeSupported { get; set; }
        public List<PropertyDescriptor> DataSourceProperties { get; set; }

        public ProviderMetadata()
        {
        }

        /// <summary>
        /// Each flag and list is read from the key that matches its property name; ToJson writes
        /// the same keys, so a round trip keeps every capability.
        /// </summary>
        public ProviderMetadata(Dictionary<string, object> json)
            : base(json)
        {
            IsResourceBased = JsonUtility.LoadBool(json, "IsResourceBased");
            IsOAuthBased = JsonUtility.LoadBool(json, "IsOAuthBased");
            IsAnonymousAuthenticationSupported = JsonUtility.LoadBool(json, "IsAnonymousAuthenticationSupported");
            IsWindowsCurrentUserAuthenticationSupported = JsonUtility.LoadBool(json, "IsWindowsCurrentUserAuthenticationSupported");
            AllowsGenericAccountType = JsonUtility.LoadBool(json, "AllowsGenericAccountType");
            AllowsOAuthAccountType = JsonUtility.LoadBool(json, "AllowsOAuthAccountType");
            IsBlendingSupported = JsonUtility.LoadBool(json, "IsBlendingSupported");
            PreCalculatedFieldsSupported = JsonUtility.LoadBool(json, "PreCalculatedFieldsSupported");
            PostCalculatedFieldsSupported = JsonUtility.LoadBool(json, "PostCalculatedFieldsSupported");
            // The two function lists are taken exactly as LoadStringList returns them, with no
            // empty-list fallback.
            SupportedPreCalculatedFunctions = JsonUtility.LoadStringList(json, "SupportedPreCalculatedFunctions");
            SupportedPostCalculatedFunctions = JsonUtility.LoadStringList(json, "SupportedPostCalculatedFunctions");
            ServerSideAggregationSupported = JsonUtility.LoadBool(json, "ServerSideAggregationSupported");
            ServerSideAggregationOptional = JsonUtility.LoadBool(json, "ServerSideAggregationOptional");
            SameDatasourceServerSideCompositeSupported = JsonUtility.LoadBool(json, "SameDatasourceServerSideCompositeSupported");
            // DataSourceProperties is created only when the key exists and otherwise stays null;
            // each entry is rebuilt as a PropertyDescriptor from its own JSON object.
            if (JsonUtility.ContainsKey(json, "DataSourceProperties"))
            {
                DataSourceProperties = new List<PropertyDescriptor>();
                CPList list = NativeDataLayerUtility.GetJsonList(json, "DataSourceProperties");
                for (int i = 0; i < list.Count; i++)
                {
                    DataSourceProperties.Add(new PropertyDescriptor(NativeDataLayerUtility.GetJsonObject(list[i])));
                }
            }
        }

        /// <summary>
        /// Builds a PropertyDescriptor list directly from a raw CPList. Unlike the constructor
        /// path, it always returns a list, which is empty when the CPList has no entries.
        /// </summary>
        public static List<PropertyDescriptor> PropertyDescriptorListFromJson(CPList json)
        {
            var result = new List<PropertyDescriptor>();
            for (int i = 0; i < json.Count; i++)
            {
                result.Add(new PropertyDescriptor(NativeDataLayerUtility.GetJsonObject(json[i])));
            }
            return result;
        }

        /// <summary>
        /// Same pattern for ValueDescriptor entries, for callers that hold a raw CPList of values.
        /// </summary>
        public static List<ValueDescriptor> ValueDescriptorListFromJson(CPList json)
        {
            var result = new List<ValueDescriptor>();
            for (int i = 0; i < json.Count; i++)
            {
                result.Add(new ValueDescriptor(NativeDataLayerUtility.GetJsonObject(json[i])));
            }
            return result;
        }

        /// <summary>
        /// Appends the capability fields to the base item's JSON; DataSourceProperties is handed to
        /// SaveContainer as it is, including when it is null.
        /// </summary>
        public override Dictionary<string, object> ToJson()
        {
            var json = base.ToJson();
            JsonUtility.SaveBool(json, "IsResourceBased", IsResourceBased);
            JsonUtility.SaveBool(json, "IsOAuthBased", IsOAuthBased);
            JsonUtility.SaveBool(json, "IsAnonymousAuthenticationSupported", IsAnonymousAuthenticationSupported);
            JsonUtility.SaveBool(json, "IsWindowsCurrentUserAuthenticationSupported", IsWindowsCurrentUserAuthenticationSupported);
            JsonUtility.SaveBool(json, "AllowsGenericAccountType", AllowsGenericAccountType);
            JsonUtility.SaveBool(json, "AllowsOAuthAccountType", AllowsOAuthAccountType);
            JsonUtility.SaveBool(json, "IsBlendingSupported", IsBlendingSupported);
            JsonUtility.SaveBool(json, "PreCalculatedFieldsSupported", PreCalculatedFieldsSupported);
            JsonUtility.SaveBool(json, "PostCalculatedFieldsSupported", PostCalculatedFieldsSupported);
            JsonUtility.SaveStringList(json, "SupportedPreCalculatedFunctions", SupportedPreCalculatedFunctions);
            JsonUtility.SaveStringList(json, "SupportedPostCalculatedFunctions", SupportedPostCalculatedFunctions);
            JsonUtility.SaveBool(json, "ServerSideAggregationSupported", ServerSideAggregationSupported);
            JsonUtility.SaveBool(json, "ServerSideAggregationOptional", ServerSideAggregationOptional);
            JsonUtility.SaveBool(json, "SameDatasourceServerSideCompositeSupported", SameDatasourceServerSideCompositeSupported);
            JsonUtility.SaveContainer(json, "DataSourceProperties", DataSourceProperties);
            return json;
        }
    }

    /// <summary>
    /// A metadata item that is a data source item (table, view, ...).
    /// </summary>
    public class DataSourceItemMetadata : MetadataItem
    {
        /// <summary>
        /// Adds no fields; the type alone marks an item as a data source item.
        /// </summary>
        public DataSourceItemMetadata()
        {
        }

        public DataSourceItemMetadata(Dictionary<string, object> json)
            : base(json)
        {
        }
    }

    /// <summary>
    /// The root item of a provider; a single-item provider has the data source item itself as
    /// its only child.
    /// </summary>
    public class DataSourceItemMetadataRoot : MetadataItem
    {
        public bool IsSingleItemProvider { get; set; }

        /// <summary>
        /// Copies only what the base copy constructor copies; IsSingleItemProvider starts false and
        /// must be set by the caller.
        /// </summary>
        public DataSourceItemMetadataRoot(MetadataItem other)
            : base(other)
        {
        }

        public DataSourceItemMetadataRoot(Dictionary<string, object> json)
            : base(json)
        {
            IsSingleItemProvider = JsonUtility.LoadBool(json, "IsSingleItemProvider");
        }

        /// <summary>
        /// Writes the flag after the base fields, under the key the JSON constructor above reads
        /// back.
        /// </summary>
        public override Dictionary<string, object> ToJson()
        {
            var json = base.ToJson();
            JsonUtility.SaveBool(json, "IsSingleItemProvider", IsSingleItemProvider);
            return json;
        }
    }

    /// <summary>
    /// A metadata item for a resource (file) with its content type.
    /// </summary>
    public class ResourceItemMetadata : MetadataItem
    {
        /// <summary>
        /// Content type of the resource; ResourceItemMetadata is also what
        /// MetadataProviderResourceRequest carries to a content provider.
        /// </summary>
        public string ContentType { get; set; }

        public ResourceItemMetadata()
        {
        }

        public ResourceItemMetadata(Dictionary<string, object> json)
            : base(json)
        {
            ContentType = JsonUtility.LoadString(json, "ContentType");
        }

        public override Dictionary<string, object> ToJson()
        {
            var json = base.ToJson();
            JsonUtility.SaveObject(json, "ContentType", ContentType);
            return json;
        }
    }

    /// <summary>
    /// A parameter a provider asks for (data source property or item parameter).
    /// </summary>
    public class PropertyDescriptor : IJSONSerializable
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        /// <summary>
        /// Stored in JSON as the enum's integer value, so reordering or renumbering
        /// PropertyDescriptorType changes what saved descriptors mean.
        /// </summary>
        public PropertyDescriptorType Type { get; set; }
        public bool IsRequired { get; set; }
        /// <summary>
        /// Untyped: whatever JsonUtility.LoadObject yields is kept, and ToJson passes it straight
        /// back to SaveObject.
        /// </summary>
        public object DefaultValue { get; set; }
        public bool HasDynamicValidValues { get; set; }
        /// <summary>
        /// Fixed choices for the property; null when none were sent, which differs from an empty
        /// list sent under the key.
        /// </summary>
        public List<ValueDescriptor> ValidValues { get; set; }

        public PropertyDescriptor()
        {
        }

        /// <summary>
        /// Reads the keys written by ToJson below. Type is read as an int and cast to the enum
        /// without a range check, so an unknown number yields an undefined enum value rather than
        /// an error.
        /// </summary>
        public PropertyDescriptor(IReadOnlyDictionary<string, object> json)
        {
            Name = JsonUtility.LoadString(json, "Name");
            DisplayName = JsonUtility.LoadString(json, "DisplayName");
            Type = (PropertyDescriptorType)JsonUtility.LoadInt(json, "Type");
            IsRequired = JsonUtility.LoadBool(json, "IsRequired");
            DefaultValue = JsonUtility.LoadObject(json, "DefaultValue");
            HasDynamicValidValues = JsonUtility.LoadBool(json, "HasDynamicValidValues");
            if (JsonUtility.ContainsKey(json, "ValidValues"))
            {
                ValidValues = new List<ValueDescriptor>();
                CPList list = NativeDataLayerUtility.GetJsonList(json, "ValidValues");
                for (int i = 0; i < list.Count; i++)
                {
                    ValidValues.Add(new ValueDescriptor(NativeDataLayerUtility.GetJsonObject(list[i])));
                }
            }
        }

        public Dictionary<string, object> ToJson()
        {
            var json = new Dictionary<string, object>();
            JsonUtility.SaveObject(json, "Name", Name);
            JsonUtility.SaveObject(json, "DisplayName", DisplayName);
            JsonUtility.SaveInt(json, "Type", (int)Type);
            JsonUtility.SaveBool(json, "IsRequired", IsRequired);
            JsonUtility.SaveObject(json, "DefaultValue", DefaultValue);
            JsonUtility.SaveBool(json, "HasDynamicValidValues", HasDynamicValidValues);
            // ValidValues is passed to SaveContainer even when null, matching the optional key on
            // load.
            JsonUtility.SaveContainer(json, "ValidValues", ValidValues);
            return json;
        }
    }

    /// <summary>
    /// A value a parameter may take and the name it is shown with.
    /// </summary>
    public class ValueDescriptor : IJSONSerializable
    {
        /// <summary>
        /// Untyped value as read by LoadObject; Name is the text shown for it.
        /// </summary>
        public object Value { get; set; }
        public string Name { get; set; }

        public ValueDescriptor()
        {
        }

        /// <summary>
        /// Sets both fields in one call, for building valid-value lists in code.
        /// </summary>
        public ValueDescriptor(object value, string name)
        {
            Value = value;
            Name = name;
        }

        public ValueDescriptor(IReadOnlyDictionary<string, object> json)
        {
            Value = JsonUtility.LoadObject(json, "Value");
            Name = JsonUtility.LoadString(json, "Name");
        }

        public Dictionary<string, object> ToJson()
        {
            var json = new Dictionary<string, object>();
            JsonUtility.SaveObject(json, "Value", Value);
            JsonUtility.SaveObject(json, "Name", Name);
            return json;
        }
    }

    /// <summary>
    /// A group of providers in the data source picker.
    /// </summary>
    public class GroupMetadata : IJSONSerializable
    {
        public string Id { get; set; }
        public string DisplayName { get; set; }
        public MetadataIcon Icon { get; set; }

        /// <summary>
        /// Write-only: there is no JSON constructor, so groups are only serialized, never read back
        /// here.
        /// </summary>
        public Dictionary<string, object> ToJson()
        {
            var json = new Dictionary<string, object>();
            JsonUtility.SaveObject(json, "Id", Id);
            JsonUtility.SaveObject(json, "DisplayName", DisplayName);
            // The null check avoids calling ToJson on a missing icon; the icon is written as its
            // own nested dictionary.
            JsonUtility.SaveObject(json, "Icon", Icon != null ? Icon.ToJson() : null);
            return json;
        }
    }

    /// <summary>
    /// An icon as content (for example XAML) with its colors.
    /// </summary>
    public class MetadataIcon : IJSONSerializable
    {
        public string ContentType { get; set; }
        /// <summary>
        /// Holds the icon content in the format named by ContentType.
        /// </summary>
        public string Data { get; set; }
        public string BackgroundColor { get; set; }
        public string ForegroundColor { get; set; }

        /// <summary>
        /// Writes the four strings under their property names; no value is checked or converted.
        /// </summary>
        public Dictionary<string, object> ToJson()
        {
            var json = new Dictionary<string, object>();
            JsonUtility.SaveObject(json, "ContentType", ContentType);
            JsonUtility.SaveObject(json, "Data", Data);
            JsonUtility.SaveObject(json, "BackgroundColor", BackgroundColor);
            JsonUtility.SaveObject(json, "ForegroundColor", ForegroundColor);
            return json;
        }
    }
}
