/*
 * Describes a data source with its identity, its provider, display text and two typed
 * dictionaries: Properties holds provider values such as the account, remote agent and server
 * aggregation flags, and Settings holds the default refresh rate. Instances are built empty,
 * copied from another instance or read from JSON, and the static FromJson picks the concrete
 * subclass from the "_type" key. The default expiration is read and written only through the
 * static GetDefaultExpiration and SetDefaultExpiration helpers, which BaseDataSourceItem reuses
 * for its own Settings. Instances convert to and from DataSourceInfo, and a reduced copy keeps
 * only identity, expiration and the two server aggregation flags.
 */
using Infragistics.Reveal;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    public abstract class BaseDataSource : IJSONSerializable {
        public string Id { get; set; }
        public string Provider { get; set; }
        public string Description { get; set; }
        public string Subtitle { get; set; }
        public NativeTypedDictionary Properties { get; set; }
        public NativeTypedDictionary Settings { get; set; }

        public bool IsTemplate { get; set; }

        /// <summary>
        /// Both dictionaries are created here because the accessors below, such as GetAccountId and
        /// IsRemoteAgent, dereference Properties without a null check.
        /// </summary>
        protected BaseDataSource() {
            Properties = new NativeTypedDictionary();
            Settings = new NativeTypedDictionary();
        }

        /// <summary>
        /// Strings and IsTemplate are assigned directly, while both dictionaries go through
        /// CloneUtils.CloneDictionary.
        /// </summary>
        protected BaseDataSource(BaseDataSource other) {
            Id = other.Id;
            Provider = other.Provider;
            Description = other.Description;
            Subtitle = other.Subtitle;
            Properties = CloneUtils.CloneDictionary(other.Properties);
            Settings = CloneUtils.CloneDictionary(other.Settings);
            IsTemplate = other.IsTemplate;
        }

        /// <summary>
        /// IsTemplate falls back to false when the key is missing, while the two dictionaries come
        /// from JsonUtility.LoadTypedDictionary.
        /// </summary>
        protected BaseDataSource(IReadOnlyDictionary<string, object> json) {
            Id = JsonUtility.LoadString(json, "Id");
            Provider = JsonUtility.LoadString(json, "Provider");
            Description = JsonUtility.LoadString(json, "Description");
            Subtitle = JsonUtility.LoadString(json, "Subtitle");
            Properties = JsonUtility.LoadTypedDictionary(json, "Properties");
            Settings = JsonUtility.LoadTypedDictionary(json, "Settings");
            IsTemplate = JsonUtility.LoadBool(json, "IsTemplate", false);
        }

        /// <summary>
        /// "CompositeDataSourceType" gives a CompositeDataSource, "DataSourceType" gives a
        /// DataSource, and a missing key or any other value returns null, so callers must handle
        /// null. A "_type" value that is not a string makes the cast throw.
        /// </summary>
        public static BaseDataSource FromJson(IReadOnlyDictionary<string, object> json) {
            string type = json.ContainsKey("_type") ? (string)json["_type"] : null;
            if (type == "CompositeDataSourceType") return new CompositeDataSource(json);
            else if (type == "DataSourceType") return new DataSource(json);
            else return null;
        }

        /// <summary>
        /// Returns the object stored under the account id key, cast to string, so a non-string
        /// value there makes the cast throw.
        /// </summary>
        public string GetAccountId()
        {
            return (string)this.Properties.GetObjectValue(EngineConstants.AccountIdPropertyName);
        }

        /// <summary>
        /// Only checks that the remote agent key is present, whatever its value; GetAgentId reads
        /// that same key.
        /// </summary>
        public bool IsRemoteAgent() {
            return this.Properties.ContainsKey(EngineConstants.RemoteAgentPropertyName);
        }

        /// <summary>
        /// A missing key counts as false.
        /// </summary>
        public bool PreemptiveAuthentication()
        {
            return Properties.GetBoolValue("_rpUsePreemptiveAuthentication", false);
        }

        public string GetAgentId() {
            return (string)this.Properties.GetObjectValue(EngineConstants.RemoteAgentPropertyName);
        }

        /// <summary>
        /// The setter reassigns Settings because SetDefaultExpiration can create a new dictionary
        /// when Settings is null, or return null.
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
        /// Returns null when settings is null, when the refresh rate key is absent, or when the
        /// stored value is negative. For example, a stored 300 gives 300 and a stored -1 gives
        /// null.
        /// </summary>
        public static int? GetDefaultExpiration(NativeTypedDictionary settings)
        {
            if (settings == null || !settings.ContainsKey(ProviderKeys.DefaultDataSourceRefreshRate))
            {
                return null;
            }

            int expiration = settings.GetIntValue(ProviderKeys.DefaultDataSourceRefreshRate);

            if (expiration >= 0)
            {
                return NativeDataLayerUtility.WrapInt(expiration);
            }

            return null;
        }

        /// <summary>
        /// When settings is null and value is null, returns null without creating a dictionary.
        /// When settings is null and value is 60, creates a dictionary holding 60 under the refresh
        /// rate key. On an existing dictionary, a null value removes the key and any other value
        /// overwrites it.
        /// </summary>
        public static NativeTypedDictionary SetDefaultExpiration(NativeTypedDictionary settings, int? value)
        {
            if (settings == null)
            {
                if (NativeDataLayerUtility.IsNullInt(value))
                {
                    return null;
                }
                settings = new NativeTypedDictionary();
            }

            if (NativeDataLayerUtility.IsNullInt(value))
            {
                settings.RemoveKey(ProviderKeys.DefaultDataSourceRefreshRate);
            }
            else
            {
                settings.SetIntValue(ProviderKeys.DefaultDataSourceRefreshRate, NativeDataLayerUtility.UnwrapInt(value));
            }
            return settings;
        }

        /// <summary>
        /// The two server aggregation values are passed as optional booleans, so keys absent from
        /// Properties reach the info unset.
        /// </summary>
        public DataSourceInfo CreateDataSourceInfo() {
            return new DataSourceInfo(Id, Description, Provider, Subtitle, DefaultExpiration,
                Properties.GetOptionalBoolValue(ProviderKeys.ServerAggregationModeDefaultValue),
                Properties.GetOptionalBoolValue(ProviderKeys.ServerAggregationModeReadOnly));
        }

        /// <summary>
        /// Always builds a plain DataSource, never a composite. Title maps to Description and
        /// ProviderType maps to Provider. Each server aggregation flag is written only when the
        /// info holds a value, so an unset flag leaves its key absent.
        /// </summary>
        public static BaseDataSource FromDataSourceInfo(DataSourceInfo info) {
            DataSource dataSource = new DataSource();
            dataSource.Id = info.Id;
            dataSource.Provider = info.ProviderType;
            dataSource.Description = info.Title;
            dataSource.Subtitle = info.Subtitle;
            dataSource.DefaultExpiration = info.DefaultRefreshRate;
            if (!NativeNullableUtility.IsNullBool(info.ProcessDataOnServerDefaultValue))
            {
                dataSource.Properties.SetBoolValue(ProviderKeys.ServerAggregationModeDefaultValue, NativeNullableUtility.UnwrapBool(info.ProcessDataOnServerDefaultValue));
            }
            if (!NativeNullableUtility.IsNullBool(info.ProcessDataOnServerReadOnly))
            {
                dataSource.Properties.SetBoolValue(ProviderKeys.ServerAggregationModeReadOnly, NativeNullableUtility.UnwrapBool(info.ProcessDataOnServerReadOnly));
            }

            return dataSource;
        }

        /// <summary>
        /// Builds a new DataSource, even when this instance is a composite, holding only identity,
        /// provider, description, subtitle, default expiration and the two server aggregation
        /// flags. Every other Properties and Settings entry and IsTemplate are left out.
        /// </summary>
        internal BaseDataSource DataSourceByRemovingSensitiveInfo() {
            DataSource dataSource = new DataSource();
            dataSource.Id = this.Id;
            dataSource.Provider = this.Provider;
            dataSource.Description = this.Description;
            dataSource.Subtitle = this.Subtitle;
            dataSource.DefaultExpiration = this.DefaultExpiration;
            bool? serverAggregationDefaultValue = Properties.GetOptionalBoolValue(ProviderKeys.ServerAggregationModeDefaultValue);
            if (!NativeNullableUtility.IsNullBool(serverAggregationDefaultValue)) {
                dataSource.Properties.SetBoolValue(ProviderKeys.ServerAggregationModeDefaultValue, NativeNullableUtility.UnwrapBool(serverAggregationDefaultValue));
            }
            bool? serverAggregationReadOnly = Properties.GetOptionalBoolValue(ProviderKeys.ServerAggregationModeReadOnly);
            if (!NativeNullableUtility.IsNullBool(serverAggregationReadOnly)) {
                dataSource.Properties.SetBoolValue(ProviderKeys.ServerAggregationModeReadOnly, NativeNullableUtility.UnwrapBool(serverAggregationReadOnly));
            }

            return dataSource;
        }

        public abstract Dictionary<string, object> ToJson();
    }
}
