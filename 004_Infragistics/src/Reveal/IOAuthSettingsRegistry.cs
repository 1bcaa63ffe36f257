/*
 * Stores and retrieves OAuth provider settings and client app settings separately, each under a
 * provider key.
 */
namespace Infragistics.Reveal
{
  public interface IOAuthSettingsRegistry
  {
    void Register(string providerKey, OAuthProviderSettings oauthProviderSettings);
    OAuthProviderSettings GetProviderSettings(string providerKey);
    void Register(string providerKey, OAuthClientAppSettings oauthClientAppSettings);
    OAuthClientAppSettings GetClientAppSettings(string providerKey);
  }
}
