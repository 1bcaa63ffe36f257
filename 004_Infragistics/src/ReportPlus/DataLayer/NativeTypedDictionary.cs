using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// String-keyed store for int, double, bool and object values, plus a separate transient store
    /// that GetValuesDictionary, Count and Clone never include.
    /// </summary>
    public class NativeTypedDictionary
    {
        private Dictionary<string, object> dictionary;

        /// <summary>
        /// Contains transient/temporal values. These values will not be serialzied to the client!
        /// </summary>
        private Dictionary<string, object> transientDictionary;

        public NativeTypedDictionary()
        {
            this.dictionary = new Dictionary<string, object>();
            this.transientDictionary = new Dictionary<string, object>();
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>
        /// The count.
        /// </value>
        public int Count
        {
            get { return this.dictionary.Count; }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public NativeTypedDictionaryType GetType(string key)
        {
            // A missing key reports Object, the same result as a key holding a non-numeric value.
            if (!this.dictionary.ContainsKey(key))
            {
                return NativeTypedDictionaryType.Object;
            }

            object value = this.dictionary[key];
            if (value is int)
            {
                return NativeTypedDictionaryType.Int;
            }
            else if (value is double)
            {
                return NativeTypedDictionaryType.Double;
            }
            else if (value is bool)
            {
                return NativeTypedDictionaryType.Boolean;
            }

            return NativeTypedDictionaryType.Object;
        }

        /// <summary>
        /// Determines whether this instance contains the key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>
        ///   <c>true</c> if the specified key contains key; otherwise, <c>false</c>.
        /// </returns>
        public bool ContainsKey(string key)
        {
            return this.dictionary.ContainsKey(key);
        }

        /// <summary>
        /// Gets the int value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public int GetIntValue(string key)
        {
            // Throws KeyNotFoundException if the key is missing; -1 is passed to ToInt as the
            // default.
            return NativeDataLayerUtility.ToInt(this.dictionary[key], -1);
        }

        /// <summary>
        /// Gets the int value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public int GetIntValue(string key, int defaultValue)
        {
            object result;
            // A missing key returns defaultValue instead of throwing.
            if (!this.dictionary.TryGetValue(key, out result))
            {
                return defaultValue;
            }

            return NativeDataLayerUtility.ToInt(result, defaultValue);
        }

        /// <summary>
        /// Sets the value for the int key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void SetIntValue(string key, int value)
        {
            this.dictionary[key] = value;
        }

        /// <summary>
        /// Gets the double value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public double GetDoubleValue(string key)
        {
            // Throws KeyNotFoundException if the key is missing.
            return NativeDataLayerUtility.ToDouble(this.dictionary[key]);
        }

        /// <summary>
        /// Sets the double value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void SetDoubleValue(string key, double value)
        {
            this.dictionary[key] = value;
        }

        /// <summary>
        /// Gets the bool value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public bool GetBoolValue(string key)
        {
            // Throws KeyNotFoundException if the key is missing.
            return NativeDataLayerUtility.ToBoolean(this.dictionary[key]);
        }

        /// <summary>
        /// Gets the optional bool value
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool? GetOptionalBoolValue(string key)
        {
            // Returns null only when the key is absent; a stored value is converted with
            // ToBoolean.
            if (ContainsKey(key))
            {
                return GetBoolValue(key);
            }
            return null;
        }

        /// <summary>
        /// Gets the value for bool key. If the key does not exist it returns the default value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public bool GetBoolValue(string key, bool defaultValue)
        {
            if (!ContainsKey(key))
            {
                return defaultValue;
            }

            return GetBoolValue(key);
        }

        /// <summary>
        /// Sets the bool value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public void SetBoolValue(string key, bool value)
        {
            this.dictionary[key] = value;
        }

        /// <summary>
        /// Gets the object value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public object GetObjectValue(string key)
        {
            if (!this.dictionary.ContainsKey(key))
            {
                return null;
            }

            return this.dictionary[key];
        }

        /// <summary>
        /// Sets the object value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void SetObjectValue(string key, object value)
        {
            // Storing null removes the key, so a null value is never stored and GetObjectValue
            // returns null only for an absent key.
            if (value == null)
            {
                this.dictionary.Remove(key);
                return;
            }

            this.dictionary[key] = value;
        }

        /// <summary>
        /// Gets a copy of the Dictionery  (which is a reference type ) so the client and DB can share 
        /// the same object without affecting one another.
        /// </summary>
        public Dictionary<string, object> GetValuesDictionary()
        {
            // Shallow copy: adding or removing keys does not touch this store, but the values
            // themselves are shared references.
            return new Dictionary<string, object>(this.dictionary);
        }

        /// <summary>
        /// Copies the values from the input dictionary.
        /// </summary>
        /// <param name="values">The values.</param>
        public void CopyValues(Dictionary<string, object> values)
        {
            // Merges into the current entries and overwrites keys that already exist; other keys
            // are kept. Null values are stored as given, unlike SetObjectValue.
            foreach (string key in values.Keys)
            {
                this.dictionary[key] = values[key];
            }
        }

        /// <summary>
        /// Removes the key.
        /// </summary>
        /// <param name="key">The key.</param>
        public void RemoveKey(String key)
        {
            this.dictionary.Remove(key);
        }

        /// <summary>
        /// Gets all keys.
        /// </summary>
        /// <returns></returns>
        public List<String> GetAllKeys()
        {
            // Snapshot of the keys, so the caller can remove keys while looping over the result.
            List<String> keys = new List<String>();
            foreach (var key in this.dictionary.Keys)
            {
                keys.Add(key);
            }

            return keys;
        }

        /// <summary>
        /// Sets the transient value for key. 
        /// The transient values will not be sent to the client and will live in the memmory cache as long as the server is up and running
        /// or there is no flush/memory issue.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void SetTransientValue(string key, object value)
        {
            transientDictionary[key] = value;
        }

        /// <summary>
        /// Gets the transient value for key.
        /// The transient values will not be sent to the client and will live in the memmory cache as long as the server is up and running
        /// or there is no flush/memory issue.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public object GetTransientValue(string key)
        {
            if (!transientDictionary.ContainsKey(key))
            {
                return null;
            }
            return transientDictionary[key];
        }

        /// <summary>
        /// Gets a deep clone of this instance.
        /// Does NOT preserve the transient values
        /// </summary>
        /// <returns></returns>
        public NativeTypedDictionary Clone()
        {
            // The clone starts with an empty transient store.
            return CloneUtils.CloneDictionary(this);
        }
    }
}
