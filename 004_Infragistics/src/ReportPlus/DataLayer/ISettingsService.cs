/*
 * Provides general data layer settings plus settings groups looked up by provider id or feature
 * id.
 */
namespace Infragistics.ReportPlus.DataLayer {
    public interface ISettingsService {
        DataLayerGeneralSettings General { get; }
        SettingsGroup GetProviderSettings(string providerId);
        SettingsGroup GetFeatureSettings(string featureId);
    }
}
