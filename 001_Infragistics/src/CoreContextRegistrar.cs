/*
 * Registers the core managers with CPContextManager under the registrar key "core". A normal
 * context gets long-term storage, which is also registered for user callbacks, plus a memory state
 * manager and a timer manager registered with callbacks. A universal context gets only long-term
 * storage.
 */
namespace Infragistics
{
    public class CoreContextRegistrar : IContextRegistrar
    {
        public CoreContextRegistrar() { }

        public string RegistrarKey => "core";

        public void ContextIdRegistered(string contextId)
        {
            CPContextManager.RegisterManagerForContext(contextId, CPLongTermMemoryStorageUtility.ContextManagerKey, new CPLongTermMemoryStorageUtility(contextId));
            CPContextManager.RegisterForUserCallbacks(contextId, CPLongTermMemoryStorageUtility.ContextManagerKey);
            CPContextManager.RegisterManagerForContext(contextId, "CPMemoryStateManager", new CPMemoryStateManager(contextId));
            CPContextManager.RegisterManagerForContextWithCallbacks(contextId, "CPTimerManager", new CPTimerManager(contextId));
        }

        public void UniversalContextIdRegistered(string contextId)
        {
            CPContextManager.RegisterManagerForContext(contextId, CPLongTermMemoryStorageUtility.ContextManagerKey, new CPLongTermMemoryStorageUtility(contextId));
        }
    }
}
