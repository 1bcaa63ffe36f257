/*
 * Holds key-value state for one context in two JSON objects. The session store is written by
 * SetValue, SetDictionaryValue and SetJsonValue, and the non-session store only by
 * SetValueNonSession. Instances are reached through Manager, which looks the object up in
 * CPContextManager under ContextManagerKey, and each is bound to the context id given at
 * construction. Every read checks the session store first and falls back to the non-session store,
 * so a key present in both returns the session value.
 */
namespace Infragistics
{
    public class CPMemoryStateManager
    {
        /// <summary>
        /// The cast assumes that the object registered under ContextManagerKey for this context is
        /// a CPMemoryStateManager.
        /// </summary>
        public static CPMemoryStateManager Manager(string contextId) {
            return (CPMemoryStateManager)CPContextManager.ResolveManager(contextId, ContextManagerKey);
        }

        public const string ContextManagerKey = "CPMemoryStateManager";

        public CPMemoryStateManager(string contextId)
        {
            _contextId = contextId;

            if (_inMemoryState==null)
            {
                _inMemoryState = new CPJSONObject();
            }
            // Each instance starts with its own empty stores, so no values pass between contexts.
            _inMemoryNonSessionState = new CPJSONObject();
        }

        public void ContextReset() {
        }

        public void ContextRemoved() {
        }

        public string ContextId {get { return _contextId; }}


        private CPJSONObject _inMemoryState;
        private CPJSONObject _inMemoryNonSessionState;
        private static string SessionKey = "IG_MemoryManager";

        private string _contextId;

        private CPJSONObject State {get { return _inMemoryState; }}

        private CPJSONObject NonSessionState {get { return _inMemoryNonSessionState; }}

        public static void Clear()
        {
        }

        private void UpdateSessionStorage()
        {
        }
    

        /// <summary>
        /// True when either store holds the key.
        /// </summary>
        public bool ContainsKey(string key)
        {
            if (State.ContainsKey(key)) return true;
            if (NonSessionState.ContainsKey(key)) return true;

            return false;
        }

        public void SetValue(string key, object value)
        {
            State.SetValueForKey(key,value);
            UpdateSessionStorage();
        }

        public void SetValueNonSession(string key, object value)
        {
            NonSessionState.SetValueForKey(key,value);
        }
    
        public void SetDictionaryValue(string key, CPDictionary value)
        {   
            State.SetDictionaryForKey(key, value);
            UpdateSessionStorage();
        }

        public void SetJsonValue(string key, CPJSONObject value)
        {
            State.SetJSONForKey(key, value);
            UpdateSessionStorage();
        }

        
        public object GetDictionaryValue(string key)
        {
            if (State.ContainsKey(key))
            {
                return State.ResolveDictionaryForKey(key);
            }

            // A key missing from both stores yields whatever the non-session store's resolver
            // returns for an absent key.
            return NonSessionState.ResolveDictionaryForKey(key);
        }
        public object GetValue(string key)
        {
            if (State.ContainsKey(key))
            {
                return State.ResolveObjectForKey(key);
            }

            return NonSessionState.ResolveObjectForKey(key);
        }
        public string GetStringValue(string key)
        {
            if (State.ContainsKey(key))
            {
                return State.ResolveStringForKey(key);
            }

            return NonSessionState.ResolveStringForKey(key);
        }        
        /// <summary>
        /// The typed getters choose a store by key presence only, not by value type. A session
        /// entry of the wrong type therefore shadows a non-session entry of the right type.
        /// </summary>
        public bool GetBoolValue(string key)
        {
            if (State.ContainsKey(key))
            {
                return State.ResolveBoolForKey(key);
            }

            return NonSessionState.ResolveBoolForKey(key);
        }
        public double GetDoubleValue(string key)
        {
            if (State.ContainsKey(key))
            {
                return State.ResolveDoubleForKey(key);
            }

            return NonSessionState.ResolveDoubleForKey(key);
        }
        public CPList GetListValue(string key)
        {
            if (State.ContainsKey(key))
            {
                return State.ResolveListForKey(key);
            }

            return NonSessionState.ResolveListForKey(key);
        }
        public CPJSONObject GetJsonValue(string key)
        {
            if (State.ContainsKey(key))
            {
                return State.ResolveJSONForKey(key);
            }

            return NonSessionState.ResolveJSONForKey(key);
        }

        /// <summary>
        /// Each store is checked separately, so a key held in both is removed from both.
        /// </summary>
        public void Remove(string key)
        {
            if (State.ContainsKey(key))
            {
                State.RemoveForKey(key);
            }
            if (NonSessionState.ContainsKey(key))
            {
                NonSessionState.RemoveForKey(key);
            }
            UpdateSessionStorage();
        }

    }   // CPMemoryStateManager

} // namespace Infragistics
