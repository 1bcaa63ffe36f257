using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// Default implementation of ISettingsService. Supports reading provider, feature, and general settings.
    /// </summary>
    public class SettingsService : ISettingsService
    {
        private DataLayerGeneralSettings generalSettings;
        private Dictionary<string, object> providerSettings;
        private Dictionary<string, object> featureSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsService" /> class.
        /// </summary>
        public SettingsService() : this(new DataLayerGeneralSettings())
        {
          
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsService" /> class.
        /// </summary>
        public SettingsService(DataLayerGeneralSettings generalSettings)
        {
            this.generalSettings = generalSettings;
            providerSettings = new Dictionary<string, object>();
            featureSettings = new Dictionary<string, object>();
        }

        /// <summary>
        /// Gets the general.
        /// </summary>
        /// <value>The general.</value>
        public DataLayerGeneralSettings General
        {
            get { return generalSettings; }
        }

        /// <summary>
        /// Gets the provider settings.
        /// </summary>
        /// <param name="providerId">The provider identifier.</param>
        /// <returns>SettingsGroup.</returns>
        public SettingsGroup GetProviderSettings(string providerId)
        {
            return GetSettingsGroup(providerSettings, providerId);
        }

        /// <summary>
        /// Gets the feature settings.
        /// </summary>
        /// <param name="providerId">The provider identifier.</param>
        /// <returns>SettingsGroup.</returns>
        public SettingsGroup GetFeatureSettings(string providerId)
        {
            return GetSettingsGroup(featureSettings, providerId);
        }

        /// <summary>
        /// Gets the settings group.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="key">The key.</param>
        /// <returns>SettingsGroup.</returns>
        private static SettingsGroup GetSettingsGroup(Dictionary<string, object> container, string key)
        {
            SettingsGroup settings = null;
            // The lookup and the insert happen under one lock, so concurrent callers asking for
            // the same key share a single SettingsGroup.
            NativeDataLayerUtility.Lock(container, () =>
            {
                if (container.ContainsKey(key))
                {
                    settings = (SettingsGroup)container[key];
                }
                else
                {
                    settings = new SettingsGroup();
                    // A missing key is created on first access, so this never returns null.
                    container[key] = settings;
                }
            });
            return settings;
        }
    }
}
