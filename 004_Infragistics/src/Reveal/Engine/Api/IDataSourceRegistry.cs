/*
 * Registers a provider with its data source factory, and registers OAuth provider settings and
 * client app settings under a provider key.
 */
using Infragistics.ReportPlus.DataLayer;
using Infragistics.Reveal;
using Reveal.Sdk;
using Reveal.Sdk.Data;

namespace Reveal.Engine.Api
{
  public interface IDataSourceRegistry
  {
    void AddDataSource(IProviderBase p, IRVDataSourceFactory f);
    void RegisterOAuthProviderSettings(string providerKey, OAuthProviderSettings settings);
    void RegisterOAuthClientAppSettings(string providerKey, OAuthClientAppSettings settings);
  }
}
