/*
 * When a context id is registered, creates a fresh request delegate manager, token refresh
 * factory, simple request manager, provider type utility and token manager for that context and
 * registers each under its key; the last two go through the WithCallbacks registration. Universal
 * context registration does nothing.
 */
namespace Infragistics
{
public class RequestsContextRegistrar : IContextRegistrar
{
	public string RegistrarKey => "requests";
	public void ContextIdRegistered(string contextId)
	{
		CPContextManager.RegisterManagerForContext(contextId, "RequestDelegateManager", new RequestDelegateManager(contextId));
		CPContextManager.RegisterManagerForContext(contextId, "EMTokenStateRefreshFactory", new EMTokenStateRefreshFactory(contextId));
		CPContextManager.RegisterManagerForContext(contextId, "SimpleRequestManager", new SimpleRequestManager(contextId));
		CPContextManager.RegisterManagerForContextWithCallbacks(contextId, "CloudProviderTypeUtility", new CloudProviderTypeUtility(contextId));
		CPContextManager.RegisterManagerForContextWithCallbacks(contextId, "InfragisticsTokenManager", new InfragisticsTokenManager(contextId));
	}
	public void UniversalContextIdRegistered(string contextId)
	{
	}
}
}
