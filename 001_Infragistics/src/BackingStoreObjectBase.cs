/*
 * A JSON-backed object tied to a context id, with a per-key cache of derived values that is
 * created on first use. Subclasses store resolved values with Cache and read them with Uncache.
 * SetValueForKey removes a key's cached entry before writing to the base, so the next resolve
 * rebuilds from the new value. ResolveStringsListForKey follows this pattern for string lists.
 */
namespace Infragistics
{
    public class BackingStoreObjectBase : CPJSONObject
    {
        private string _contextId;

        private CPDictionary _cacheStore;
        public BackingStoreObjectBase() { }

        /// <summary>
        /// Adopts the given object's JSONObject through SetJSON. A null json leaves this object
        /// without stored values.
        /// </summary>
        public BackingStoreObjectBase(CPJSONObject json)
        {
            if (json != null)
            {
                SetJSON(json.JSONObject);
            }
        }

        public BackingStoreObjectBase(string contextId, CPJSONObject json)
        {
            _contextId = contextId;
            if (json != null)
            {
                SetJSON(json.JSONObject);
            }
        }

        public string ContextId => _contextId;

        /// <summary>
        /// Changes only the id. Cached entries are kept.
        /// </summary>
        public void ReplaceContextId(string contextId)
        {
            _contextId = contextId;
        }
        #region Cached lists

        protected void Cache(string key, object obj)
        {
            if (_cacheStore == null)
            {
                _cacheStore = new CPDictionary();
            }

            _cacheStore[key] = obj;
        }

        protected object Uncache(string key)
        {
            if (_cacheStore != null)
            {
                if (NativeDictionaryUtility.ContainsKey(_cacheStore, key))
                {
                    return _cacheStore[key];
                }
            }

            return null;
        }

        public override void SetValueForKey(string key, object value)
        {
            if (_cacheStore != null)
            {
                if (NativeDictionaryUtility.ContainsKey(_cacheStore, key))
                {
                    NativeDictionaryUtility.RemoveValue(_cacheStore, key);
                }
            }
            base.SetValueForKey(key, value);
        }

        /// <summary>
        /// Same eviction as in SetValueForKey, without writing a new value.
        /// </summary>
        protected virtual void RemoveCachedVersion(string propName)
        {
            if (_cacheStore != null)
            {
                if (NativeDictionaryUtility.ContainsKey(_cacheStore, propName))
                {
                    NativeDictionaryUtility.RemoveValue(_cacheStore, propName);
                }
            }
        }

        protected CPList ResolveStringsListForKey(string key)
        {
            // The cached value is cast to CPList, so the key must not be cached as another type.
            CPList stringList = (CPList)Uncache(key);
            if (stringList == null)
            {
                if (ContainsKey(key))
                {
                    // Caches a separate copy, so adding to the returned list does not change the
                    // list from ResolveListForKey. A missing key caches an empty list.
                    stringList = (ArrayUtility.CopyCPList(ResolveListForKey(key)));
                }
                else
                {
                    stringList = new CPList();
                }
                Cache(key, stringList);
            }
            return stringList;
        }
        #endregion // Cached lists
    }
}
