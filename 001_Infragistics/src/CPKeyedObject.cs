namespace Infragistics
{
    /// <summary>
    /// Represents a class that stores a custom key and an object reference
    /// </summary>
    public class CPKeyedObject
    {
        /// <summary>
        /// Initializes a new instance of the CPKeyedObject class
        /// </summary>
        /// <param name="key">A string key that identifies the object</param>
        /// <param name="val">A callback object to store</param>
        public CPKeyedObject(string key, object val)
        {
            Key = key;
            Value = val;
        }

        /// <summary>
        /// Gets or sets the key string
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets the callback object
        /// </summary>
        public object Value { get; set; }
    }

    public class CPKeyedNumber
    {
        /// <summary>
        /// Initializes a new instance of the CPKeyedNumber class
        /// </summary>
        /// <param name="key"></param>
        /// <param name="val"></param>
        public CPKeyedNumber(string key, long val)
        {
            Key = key;
            Value = val;
        }

        /// <summary>
        /// Gets or sets the key string
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets the callback object
        /// </summary>
        public long Value { get; set; }
    }

    /// <summary>
    /// Represents a class that manages keyed callbacks
    /// </summary>
    public class CPKeyedRegistrationManager
    {
        /// <summary>
        /// Maps an item id to a CPList of CPKeyedObject entries; a key appears at most once per
        /// item id.
        /// </summary>
        private CPDictionary _callbacks;
        /// <summary>
        /// Maps a batch key to the item id list given to RegisterBatch, so UnregisterBatch can undo
        /// it.
        /// </summary>
        private CPDictionary _batches;
        /// <summary>
        /// Set of keys still registered; the value is always an empty string and only presence
        /// matters.
        /// </summary>
        private CPDictionary _keyLookup;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the CPKeyedRegistrationManager class
        /// </summary>
        public CPKeyedRegistrationManager()
        {
            _callbacks = new CPDictionary();
            _batches = new CPDictionary();
            _keyLookup = new CPDictionary();
        }
        #endregion

        #region Resetting
        /// <summary>
        /// Resets the internals of this class
        /// </summary>
        public void Reset()
        {
            _callbacks.Clear();
            _batches.Clear();
            _keyLookup.Clear();
        }

        #endregion
        #region Methods
        /// <summary>
        /// Whether to use callbacks as native blocks
        /// </summary>
        public bool CallbacksAreBlocks { get; set; }

        /// <summary>
        /// Registers a keyed callback, if a key is passed that already exists, the callback is overritten as consuming applications
        /// must update callbacks and do not want to pass another key
        /// </summary>
        /// <param name="key">The string key to use in the callback</param>
        /// <param name="itemId">A string identifier for the callback, ideally an instance id for an object that registers a single time</param>
        /// <param name="callback">A native block</param>

        public void Register(string key, string itemId, object callback)
        {
            CPList callbacksForItemId = null;
            if (NativeDictionaryUtility.ContainsKey(_callbacks, itemId))
            {
                callbacksForItemId = (CPList)_callbacks[itemId];
            }
            else
            {
                callbacksForItemId = new CPList();
                _callbacks[itemId] = callbacksForItemId;
            }
            int count = callbacksForItemId.Count;
            bool addedKey = false;

            // Walking backward lets RemoveAt drop dead weak entries without skipping the next
            // item.
            for (int i = count - 1; i >= 0; i--)
            {
                CPKeyedObject keyedObj = (CPKeyedObject)callbacksForItemId[i];

                if (keyedObj.Key.Equals(key))
                {
                    if (CallbacksAreBlocks)
                    {
                        // An existing key is overwritten in place rather than added again, keeping
                        // key plus itemId unique.
                        keyedObj.Value = callback;
                    }
                    else
                    {
                        keyedObj.Value = new CPWeakObject(callback);
                    }

                    _keyLookup[key] = "";
                    addedKey = true;
                }
                else
                {
                    //  If we are not treating callbacks as native blocks but weak references
                    //  remove the callbacks that are not alive any more
                    if (!CallbacksAreBlocks)
                    {
                        // This cast assumes every stored value is a CPWeakObject, so
                        // CallbacksAreBlocks must not change after callbacks are registered.
                        if (!((CPWeakObject)keyedObj.Value).IsAlive)
                        {
                            callbacksForItemId.RemoveAt(i);
                        }
                    }
                }
            }

            //  In this case we are adding a new callback.
            //  We identify a callback by key+itemId!
            //  Avoid adding callbacks with the same key,
            //  the only use case is to change that callback
            if (!addedKey)
            {
                _keyLookup[key] = "";
                if (CallbacksAreBlocks)
                {
                    callbacksForItemId.Add(new CPKeyedObject(key, callback));
                }
                else
                {
                    callbacksForItemId.Add(new CPKeyedObject(key, new CPWeakObject(callback)));
                }
            }
        }

        /// <summary>
        /// Registers a batch of keys
        /// </summary>
        /// <param name="key">The key to pass to the host for callbacks</param>
        /// <param name="itemIds">A platform-specific list of strings which represents the item ids to register</param>
        /// <param name="callback">A callback block to register for each item id</param>
        public void RegisterBatch(string key, CPList itemIds, object callback)
        {
            // A second batch under the same key replaces the remembered id list, so only the
            // latest ids are removed by UnregisterBatch.
            _batches[key] = itemIds;
            for (int i = 0; i < itemIds.Count; i++)
            {
                Register(key, (string)itemIds[i], callback);
            }
        }

        /// <summary>
        /// Unregisters a batch of keys
        /// </summary>
        /// <param name="key">The key of the batch to unregister</param>
        public void UnregisterBatch(string key)
        {
            if (NativeDictionaryUtility.ContainsKey(_batches, key))
            {
                CPList itemIds = (CPList)_batches[key];
                // The batch entry is removed before unregistering so the lookup state does not
                // point at a half-removed batch.
                NativeDictionaryUtility.RemoveValue(_batches, key);
                for (int i = 0; i < itemIds.Count; i++)
                {
                    Unregister(key, (string)itemIds[i]);
                }

                NativeDictionaryUtility.RemoveValue(_keyLookup, key);
            }
        }

        /// <summary>
        /// Removes a keyed callback from the registration manager for the specified key and itemId
        /// </summary>
        /// <param name="key">A key to identify the callback</param>
        /// <param name="itemId">A string identifier for the callback, ideally an instance id for an object that registers a single time</param>
        /// <returns>The size of the <c>CPList</c> identified by <c>itemId</c></returns>
        public int Unregister(string key, string itemId)
        {
            if (key is not null)
            {
                if (NativeDictionaryUtility.ContainsKey(_callbacks, itemId))
                {
                    CPList callbacksForItemId = (CPList)_callbacks[itemId];
                    // Only the first matching entry is removed; Register keeps keys unique per
                    // item id, so there is at most one.
                    for (int i = callbacksForItemId.Count, j = 0; j < i; j++)
                    {
                        if (((CPKeyedObject)callbacksForItemId[j]).Key.Equals(key))
                        {
                            // The key is dropped from the lookup even if other item ids still hold
                            // it, so IsStillRegistered turns false for all of them.
                            NativeDictionaryUtility.RemoveValue(_keyLookup, key);

                            callbacksForItemId.RemoveAt(j);

                            break;
                        }
                    }
                    return callbacksForItemId.Count;
                }
            }

            // A null key or unknown item id returns 0, the same as an item id whose list became
            // empty.
            return 0;
        }

        /// <summary>
        /// Returns a value indicating whether a registered key is still registered
        /// </summary>
        /// <param name="key">The key to check for registration</param>
        /// <returns>whether the key is still registered</returns>
        public bool IsStillRegistered(string key)
        {
            return key is not null && NativeDictionaryUtility.ContainsKey(_keyLookup, key);
        }

        /// <summary>
        /// Gets the list of callbacks to call for the specified item id
        /// </summary>
        /// <param name="itemId">An item identifier</param>
        /// <returns>A platform-specific list of keyed callback objects</returns>
        public CPList GetKeyedCallbacksToNotify(string itemId)
        {
            CPList result = new CPList();

            if (NativeDictionaryUtility.ContainsKey(_callbacks, itemId))
            {
                CPList callbacksForItemId = (CPList)_callbacks[itemId];

                for (int i = 0; i < callbacksForItemId.Count; i++)
                {
                    CPKeyedObject keyedObj = (CPKeyedObject)callbacksForItemId[i];
                    if (CallbacksAreBlocks)
                    {
                        result.Add(keyedObj);
                    }
                    else
                    {
                        // Dead weak references are skipped but not removed; cleanup happens only
                        // inside Register.
                        if (((CPWeakObject)keyedObj.Value).IsAlive)
                        {
                            result.Add(keyedObj);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Resolves a callback block from a keyed object
        /// </summary>
        /// <param name="keyedObj">A keyed object returned from the GetKeyedCallbacksToNotify method</param>
        /// <returns>A native callback block</returns>
        public object ResolveCallback(CPKeyedObject keyedObj)
        {
            // A keyed object taken earlier gives null once its key is unregistered, even though
            // the caller still holds it.
            if (IsStillRegistered(keyedObj.Key))
            {
                if (CallbacksAreBlocks)
                {
                    return keyedObj.Value;
                }
                else
                {
                    CPWeakObject weakObj = (CPWeakObject)keyedObj.Value;
                    if (weakObj.IsAlive)
                    {
                        return weakObj.Value;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets a list of callback blocks to call for the specified item id
        /// </summary>
        /// <param name="itemId">An item identifier</param>
        /// <returns>A list of callback blocks</returns>
        public CPList GetCallbackObjectsToNotify(string itemId)
        {
            CPList result = new CPList();

            if (NativeDictionaryUtility.ContainsKey(_callbacks, itemId))
            {
                CPList callbacksForItemId = (CPList)_callbacks[itemId];

                for (int i = 0; i < callbacksForItemId.Count; i++)
                {
                    CPKeyedObject keyedObj = (CPKeyedObject)callbacksForItemId[i];
                    if (CallbacksAreBlocks)
                    {
                        result.Add(keyedObj.Value);
                    }
                    else
                    {
                        CPWeakObject weakObj = (CPWeakObject)keyedObj.Value;
                        if (weakObj.IsAlive)
                        {
                            result.Add(weakObj.Value);
                        }
                    }
                }
            }

            return result;
        }
        #endregion
    }
}
