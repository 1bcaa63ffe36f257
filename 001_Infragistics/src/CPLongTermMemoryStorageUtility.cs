namespace Infragistics
{
    /// <summary>
    /// A class that allows for long term storage of small bits of data (strings) in the device's local storage
    /// </summary>
    /// <remarks>
    /// This class keeps a copy of the stored data in memory, so it is vital that developers only store small bits of data
    /// using this class. The in memory cache is loaded once from local storage, thus reducing subsequent usage of local storage.
    /// This class can retrieve items that were stored with the NativeLongTermStorageUtility
    /// class as well, for easier backwards compatibility with previously deployed apps (the data will be migrated into this class)
    /// </remarks>
    public class CPLongTermMemoryStorageUtility : IContextualUserManager
    {
        #region IPUserManager Implementation
        /// <summary>
        /// Shared by all contexts: one JSON object keyed by user key, loaded once from local
        /// storage and written back whole.
        /// </summary>
        private static CPJSONObject _globalCache;
        /// <summary>
        /// Used when no user key can be resolved; it is never saved, so values stored there last
        /// only as long as the process.
        /// </summary>
        private static CPJSONObject _universalInMemoryCache;
        private CPJSONObject _userCache;
        private string _contextId;

        public static CPLongTermMemoryStorageUtility Utility(string contextId)
        {
            return (CPLongTermMemoryStorageUtility)CPContextManager.ResolveManager(contextId, ContextManagerKey);
        }

        public CPLongTermMemoryStorageUtility(string contextId)
        {
            _contextId = contextId;
        }

        public static void ClearAllCache()
        {
            // Only the global cache is reset; instances that already hold a _userCache keep their
            // stale copy.
            NativeLongTermStorageUtility.DeleteItemForKey(GlobalJSonKey);

            _globalCache = null;
        }

        private static void EnsureGlobal()
        {
            if (_globalCache is null)
            {
                string jsonStr = NativeLongTermStorageUtility.LoadItemForKey("appLongTermData");
                if (jsonStr is not null)
                {
                    _globalCache = CPJSONObject.CreateFromString(jsonStr);
                }

                // Missing or unparsable stored data starts an empty cache instead of failing.
                _globalCache ??= new CPJSONObject();
            }
        }

        /// <summary>
        /// Gets a platform-specific array of strings that represent current users who have saved data.
        /// </summary>
        /// <returns>A platform-specific array of strings.</returns>
        public static CPList GetUsersList()
        {
            EnsureGlobal();

            CPList users = ArrayUtility.CopyCPList(_globalCache.GetKeys());

            // The universal context is stored beside users but is not a user, so it is left out of
            // the list.
            users.Remove(CPContextManager.UniversalContext);

            return users;
        }
        #endregion

        //Properties
        #region Properties

        /// <summary>
        /// Gets the cache object for the user
        /// </summary>
        public CPJSONObject UserCache
        {
            get
            {
                if (_userCache is null)
                {
                    // check if we have resolved the UserKey, if not, we may not be able to save 
                    // and in that case we use the in memory cache
                    string userKey = UserKey;
                    if (userKey is not null && userKey.Length > 0)
                    {
                        EnsureGlobal();

                        if (_globalCache.ContainsKey(userKey))
                        {
                            // ResolveJSONForKey shares the nested dictionary, so edits to
                            // _userCache also change _globalCache directly.
                            _userCache = _globalCache.ResolveJSONForKey(userKey);
                        }
                        else
                        {
                            _userCache = new CPJSONObject();
                            // The new user entry is registered now but is only written to storage
                            // on the next Save.
                            _globalCache.SetJSONForKey(userKey, _userCache);
                        }
                    }
                }

                if (_userCache is null)
                {
                    if (_universalInMemoryCache is null)
                    {
                        _universalInMemoryCache = new CPJSONObject();
                    }

                    return _universalInMemoryCache;
                }

                return _userCache;
            }
        }

        public string ContextId => _contextId;

        /// <summary>
        /// Gets the key for the user cache (based on the IEUserManager instance that
        /// resolves a user identifier
        /// </summary>
        private string UserKey
        {
            get
            {
                if (ContextId is null || CPStringUtility.AreStringsEqual(ContextId, CPContextManager.UniversalContext))
                {
                    return CPContextManager.UniversalContext;
                }

                return CPContextManager.ResolveUserId(ContextId);
            }
        }

        #endregion



        #region Methods

        private void Save()
        {
            // Values held in the in-memory fallback cache never reach storage, because _userCache
            // stays null for them.
            if (UserKey is not null && _userCache is not null)
            {
                EnsureGlobal();
                _globalCache.SetJSONForKey(UserKey, _userCache);
                string cacheContent = _globalCache.ConvertToString();
                NativeLongTermStorageUtility.SaveItemForKey(GlobalJSonKey, cacheContent);
            }
        }

        private string LoadOldValueForKey(string key)
        {
            return NativeLongTermStorageUtility.LoadItemForKey(key);
        }

        private void RemoveOldValueForKey(string key)
        {
            NativeLongTermStorageUtility.DeleteItemForKey(key);
        }

        public void SaveString(string key, string value)
        {
            SaveObject(key, value);
        }

        public string GetString(string key)
        {
            string val;

            CPJSONObject cache = UserCache;

            // try to get the value with the key
            if (cache.ContainsKey(key))
            {
                return cache.ResolveStringForKey(key);
            }

            // On a miss the old storage entry is moved into the cache and deleted from its old
            // key; a null result is cached as a removal.
            val = FixOldValue(key);
            cache.SetValueForKey(key, val);

            if (val is not null)
            {
                Save();
            }

            return val;
        }

        private string FixOldValue(string key)
        {
            string val = LoadOldValueForKey(key);
            if (val is not null)
            {
                RemoveOldValueForKey(key);
            }

            return val;
        }

        public void SaveJson(string key, CPJSONObject value)
        {
            // if the cache does not have the key, we ensure there's not
            // an old value in the old cache
            CPJSONObject cache = UserCache;
            if (!cache.ContainsKey(key))
            {
                // Any old-format value is deleted so it cannot come back after the new value is
                // written.
                FixOldValue(key);
            }

            cache.SetJSONForKey(key, value);
            Save();
        }

        public CPJSONObject GetJson(string key)
        {
            CPJSONObject cache = UserCache;
            if (cache.ContainsKey(key))
            {
                return cache.ResolveJSONForKey(key);
            }

            string val = FixOldValue(key);

            CPJSONObject json;
            if (!CPStringUtility.IsNullOrEmpty(val))
            {
                json = CPJSONObject.CreateFromString(val);
                cache.SetJSONForKey(key, json);
                Save();
            }
            else
            {
                // An empty object is cached but not saved until a later write persists it.
                json = new CPJSONObject();
                cache.SetJSONForKey(key, json);
            }

            return json;
        }

        public void RemoveItem(string key)
        {
            CPJSONObject cache = UserCache;

            if (cache.ContainsKey(key))
            {
                cache.RemoveForKey(key);
                Save();
            }
            else
            {
                // A key that is not cached may still exist in the old storage, so it is deleted
                // there.
                RemoveOldValueForKey(key);
            }
        }

        public void SaveBool(string key, bool value)
        {
            SaveObject(key, value);
        }

        private void SaveObject(string key, object value)
        {
            CPJSONObject cache = UserCache;
            if (!cache.ContainsKey(key))
            {
                FixOldValue(key);
            }

            cache.SetValueForKey(key, value);
            Save();
        }

        public bool GetBool(string key)
        {
            CPJSONObject cache = UserCache;

            if (cache.ContainsKey(key))
            {
                return cache.ResolveBoolForKey(key);
            }

            string val = FixOldValue(key);
            // Old values were stored as text; only the exact string "true" counts as true.
            bool result = (val is not null) && (val == "true");

            // The result is cached even when nothing was found, so later reads return false
            // without touching old storage.
            cache.SetValueForKey(key, result);
            if (val is not null)
            {
                Save();
            }

            return result;
        }

        public void SaveDouble(string key, double value)
        {
            SaveObject(key, value);
        }

        public double GetDouble(string key)
        {
            CPJSONObject cache = UserCache;
            if (cache.ContainsKey(key))
            {
                return cache.ResolveDoubleForKey(key);
            }
            else
            {
                string val = FixOldValue(key);
                // Empty or missing old values read as 0.
                double dresult = CPStringUtility.IsNullOrEmpty(val) ? 0 : NativeStringUtility.ParseNumber(val);

                cache.SetValueForKey(key, dresult);
                if (val is not null)
                {
                    Save();
                }

                return dresult;
            }
        }

        public string SecureLoadItemForKey(string key)
        {
            return NativeLongTermStorageUtility.SecureLoadItemForKey(key);
        }

        public void SecureSaveItemForKey(string key, string item)
        {
            NativeLongTermStorageUtility.SecureSaveItemForKey(key, item);
        }

        #endregion

        #region iPUserManager
        /// <summary>
        /// Clears the cached data for the current cache context
        /// </summary>
        public void Clear()
        {
            string userKey = UserKey;

            ClearUser(userKey);
        }

        private void ClearUser(string userKey)
        {
            EnsureGlobal();

            // When the user has no stored entry nothing changes, including this instance's
            // _userCache.
            if (_globalCache.ContainsKey(userKey))
            {
                if (CPStringUtility.AreStringsEqual(userKey, UserKey))
                {
                    _userCache = new CPJSONObject();
                }
                _globalCache.RemoveForKey(userKey);

                string cacheContent = _globalCache.ConvertToString();
                NativeLongTermStorageUtility.SaveItemForKey(GlobalJSonKey, cacheContent);
            }
        }

        public void UserRemoved(string userId)
        {
            ClearUser(userId);
        }
        #endregion

        private static string GlobalJSonKey = "appLongTermData";

        public static string ContextManagerKey = "CPLongTermMemoryStorageUtility";
    }
}
