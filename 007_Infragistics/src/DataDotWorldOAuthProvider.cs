/*
 * Configures OAuth for data.world. The provider reports CloudProviderType.DataDotWorld, uses one
 * address for both authorization and token requests, and names access_token as the token action;
 * everything else comes from OAuthProvider.
 */
namespace Infragistics
{
    public class DataDotWorldOAuthProvider:OAuthProvider
    {
        public DataDotWorldOAuthProvider(string contextId, OAuthKeys keys):base(contextId, keys)
        {}
        public DataDotWorldOAuthProvider(OAuthKeys keys):base(keys)
        {}
        public override CloudProviderType CloudProvider
        { get { return CloudProviderType.DataDotWorld; } }
        public override string GetAuthURL()
        {
            return "https://data.world/oauth/";
        }
        public override string GetTokenURL()
        {
            return "https://data.world/oauth/";
        }
        public override string GetTokenAction()
        {
            return "access_token";
        }
    }
}
