using System.Collections.Generic;

using Newtonsoft.Json.Linq;

namespace Infragistics
{
    /// <summary>
    /// A class that wraps handling/accessing JSON data by key
    /// </summary>
    /// <remarks>
    /// This will use platform specific JSON parsing methods where possible
    /// </remarks>
    public class CPJSONObject
    {
        /// <summary>
        /// The dictionary is held by reference; callers that pass one in, or read JSONObject, share
        /// it and see each other's changes.
        /// </summary>
        private Dictionary<string, object> _dictionary;

        #region public Methods

        /// <summary>
        /// Creates a new CPJSONObject from the specified JSON string
        /// </summary>
        /// <param name="value">A JSON string</param>
        /// <returns>A CPJSONObject instance that was created by decoding the JSON string or null if the string is not valid JSON</returns>
        public static CPJSONObject CreateFromString(string value)
        {
            if (value is null)
            {
                return null;
            }
            // Deserialize may return null for text that is not valid JSON, which is then reported
            // as a null result rather than an empty object.
            Dictionary<string, object> json = NativeJSONUtility.Deserialize(value);

            if (json is not null)
            {
                return new CPJSONObject(json);
            }

            return null;
        }

        /// <summary>
        /// Creates a new CPJSONObject that wraps the passed object
        /// </summary>
        /// <remarks>
        /// This will not work properly if the object is not a dictionary
        /// </remarks>
        /// <param name="value">A platform specific JSON object</param>
        /// <returns>A CPJSONObject instance that represents the passed object</returns>
        public static CPJSONObject CreateFromJSONObject(object value)
        {
            // The dictionary produced by the conversion is wrapped as is, so a null result gives
            // an empty object through SetJSON.
            return new CPJSONObject(NativeJSONUtility.ConvertJsonObjectToDictionary(value));
        }

        /// <summary>
        /// Initializes a new instance of the CPJSONObject object
        /// </summary>
        /// <param name="jsonDictionary">A platform specific object that represents the json</param>
        public CPJSONObject(Dictionary<string, object> jsonDictionary)
        {
            SetJSON(jsonDictionary);
        }

        /// <summary>
        /// Sets the json for this object
        /// </summary>
        /// <param name="jsonDictionary">A platform specific object that represents the json</param>
        public void SetJSON(Dictionary<string, object> jsonDictionary)
        {
            if (jsonDictionary is not null)
            {
                // The passed dictionary is kept by reference, not copied.
                _dictionary = jsonDictionary;
            }
            else
            {
                // A null dictionary becomes an empty one, so every later lookup can assume a
                // non-null store.
                _dictionary = new Dictionary<string, object>();
            }

            // JSONSet runs after the store is assigned, so an override always sees the new data.
            JSONSet();
        }

        /// <summary>
        /// Initializes a new object of type CPJSONObject
        /// </summary>
        public CPJSONObject()
        {
            SetJSON(new Dictionary<string, object>());
        }

        /// <summary>
        /// Creates a new instance of the CPJSONObject class
        /// </summary>
        /// <returns>A new instance of the CPJSONObject class</returns>
        public static CPJSONObject CreateNew() => new CPJSONObject();

        /// <summary>
        /// Adds a JSON compatible item for the specified key and returns the wrapped object for convenience
        /// </summary>
        /// <param name="key">The key to add the value for</param>
        /// <param name="val">An object that is compatible with JSON serialization (string, int, double, etc)</param>
        /// <returns>This instance of the CPJSONObject for convenience</returns>
        public CPJSONObject Add(string key, object val)
        {
            SetValueForKey(key, val);
            return this;
        }

        /// <summary>
        /// Clones the json object into a new CPJSONObject instance
        /// </summary>
        /// <returns>A new CPJSONObject that contains the same content as this instance</returns>
        public CPJSONObject CloneJSON()
        {
            // Cloning goes through text, so the copy shares no nested dictionaries with this
            // instance, but values are only what survives serialization.
            return CreateFromString(ConvertToString());
        }

        /// <summary>
        /// Gets a list of all keys in this object
        /// </summary>
        /// <returns>A platform specific array of strings that represent all the keys in this object</returns>
        public CPList GetKeys()
        {
            return NativeJSONUtility.GetKeys(_dictionary);
        }

        /// <summary>
        /// Called whenever the json has been initialized, a base class can override this to parse out properties on json change
        /// </summary>
        protected virtual void JSONSet()
        {
        }

        /// <summary>
        /// Returns a platform specific object that wraps the json data in order to be stored (such as in local storage)
        /// </summary>
        /// <returns>A platform specific object that wraps the json data in order to be stored</returns>
        public Dictionary<string, object> GetStoreJSON()
        {
            // Wrapping under "store" keeps the stored shape separate from the key layout of the
            // data itself.
            return (new Dictionary<string, object>() { { "store", _dictionary } });
        }

        /// <summary>
        /// Sets a value for the specified key for storage in this json object
        /// </summary>
        /// <param name="key">The key used to retreive the object</param>
        /// <param name="value">An object to be stored in this json object.</param>
        public virtual void SetValueForKey(string key, object value)
        {
            // A null key with a non-null value is ignored rather than thrown on.
            if (value is not null && key is not null)
            {
                _dictionary[key] = value;
            }
            else if (value is null)
            {
                // Setting null removes the key, so a stored null never appears in the dictionary.
                RemoveForKey(key);
            }
        }

        /// <summary>
        /// Sets a native dictionary as a json dictionary for the specified key
        /// </summary>
        /// <param name="key">The key to retreive the json object with</param>
        /// <param name="dictionary">A native dictionary to be stored</param>
        public void SetDictionaryForKey(string key, CPDictionary dictionary)
        {
            if (dictionary is not null && key is not null)
            {
                // Only string keys are supported; a non-string key fails the cast below.
                CPList keys = NativeDictionaryUtility.GetKeys(dictionary);
                CPJSONObject json = new CPJSONObject();

                for (int i = 0; i < keys.Count; i++)
                {
                    string item = (string)keys[i];
                    json.SetValueForKey(item, dictionary[item]);
                }

                SetJSONForKey(key, json);
            }
            else if (dictionary is null)
            {
                RemoveForKey(key);
            }
        }

        /// <summary>
        /// Sets a json object for the specified key
        /// </summary>
        /// <param name="key">The key used to retreive the object</param>
        /// <param name="json">Another CPJSONObject instance that will be stored in this json object</param>
        public void SetJSONForKey(string key, CPJSONObject json)
        {
            if (json is not null && key is not null)
            {
                // The inner dictionary is shared, not copied, so later edits to json show up here
                // too.
                _dictionary[key] = json._dictionary;
            }
            else if (json is null)
            {
                RemoveForKey(key);
            }
        }

        /// <summary>
        /// Gets the platform native dictionary that is used to store JSON
        /// </summary>
        public Dictionary<string, object> JSONObject
        {
            get
            {
                return _dictionary;
            }
        }

        /// <summary>
        /// Removes the object for the specified key
        /// </summary>
        /// <param name="key">A key value</param>
        public void RemoveForKey(string key)
        {
            if (key is not null && key.Length > 0)
            {
                _dictionary.Remove(key);
            }
        }

        /// <summary>
        /// Converts the json in this object into a string representation.
        /// </summary>
        /// <returns>A string representation of the json contained in this instance</returns>
        public string ConvertToString()
        {
            return NativeJSONUtility.Serialize(_dictionary);
        }
        #endregion
        #region private Methods
        /// <summary>
        /// Resolves an object to be used directly with AnyChart according to the passed key path (useful for creating
        /// event listeners etc).
        /// </summary>
        /// <param name="keyPath">A list of strings</param>
        /// <returns>A settings object</returns>
        protected object ResolveObjectForPath(CPList keyPath)
        {
            // Each step of the path walks one level; a nested value may be a JSON string or an
            // object and both are turned into a dictionary.
            Dictionary<string, object> lastObject = _dictionary;
            object result = lastObject;

            for (int i = 0, count = keyPath.Count; i < count; i++)
            {
                string key = (string)keyPath[i];

                if (lastObject != null && NativeJSONUtility.ContainsKey(lastObject, key))
                {
                    result = lastObject[key];

                    if (!NativeJSONUtility.IsJSONNullValue(result))
                    {
                        // Only intermediate steps are converted; the last value is returned as
                        // found.
                        if (i < count - 1)
                        {
                            if (result is string)
                            {
                                lastObject = NativeJSONUtility.Deserialize((string)result);
                            }
                            else
                            {
                                lastObject = NativeJSONUtility.ConvertJsonObjectToDictionary(result);
                            }
                        }
                    }
                    else
                    {
                        // A JSON null anywhere on the path ends the walk with null.
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }

            object finalResult = result;

            // Newtonsoft JValue wrappers are unwrapped so callers get plain CLR values.
            if (finalResult is JValue value)
            {
                finalResult = value.Value;
            }

            if (!NativeJSONUtility.IsJSONNullValue(finalResult))
            {
                return finalResult;
            }

            return null;
        }

        /// <summary>
        /// Resolves an object that retreived from the specified key
        /// </summary>
        /// <param name="key">The key used to retreive the object</param>
        /// <returns>A CPList instance or null if no json was found at the specified key location or the json object reported as null</returns>
        public virtual object ResolveObjectForKey(string key)
        {
            if (NativeJSONUtility.ContainsKey(_dictionary, key))
            {
                object result = _dictionary[key];
                if (result is JValue)
                {
                    result = ((JValue)result).Value;
                }
                if (!NativeJSONUtility.IsJSONNullValue(result))
                {
                    return result;
                }
                return null;
            }

            return null;
        }

        /// <summary>
        /// Determines if this object contains the object for the specified key
        /// </summary>
        /// <param name="key">The key to test against</param>
        /// <returns>a value indicating whether this object contains the object for the specified key</returns>
        public bool ContainsKey(string key)
        {
            if (key is not null)
            {
                return NativeJSONUtility.ContainsKey(_dictionary, key);
            }

            return false;
        }

        /// <summary>
        /// Resolves a list of strings from the json
        /// </summary>
        /// <remarks>
        /// This is only checked for the first level of the object dictionary, making this the most efficient way to check
        /// for the presence of a list of strings, convert the platform specific JSON array into a native CPList object,
        /// and return it. If your JSON is multi-level, your best bet is to use the ResolveListForKeyPath method.
        /// </remarks>
        /// <param name="key">The key used to retreive the object</param>
        /// <returns>A CPList instance or null if no json was found at the specified key location or the json object reported as null</returns>
        public CPList ResolveListForKey(string key)
        {
            // The converted list is written back under the same key, so later reads get the CPList
            // without converting again; a null result removes the key.
            CPList result = NativeJSONUtility.ConvertJsonArrayToList(ResolveObjectForKey(key));
            SetValueForKey(key, result);
            return result;
        }

        /// <summary>
        /// Resolves a list of strings from the passed key path
        /// </summary>
        /// <param name="keyPath">A list of strings that indicate which keys the object is found under</param>
        /// <returns>A CPList instance or null if no json was found at the specified key location or the json object reported as null</returns>
        public CPList ResolveListForKeyPath(CPList keyPath)
        {
            return NativeJSONUtility.ConvertJsonArrayToList(ResolveObjectForPath(keyPath));
        }

        /// <summary>
        /// Resolves a CPJSONObject that resides at the specified key
        /// </summary>
        /// <param name="key">The key used to retreive the object</param>
        /// <returns>A CPJSONObject or null if no json was found at the specified key location or the json object reported as null</returns>
        public virtual CPJSONObject ResolveJSONForKey(string key)
        {
            // A missing key yields an empty CPJSONObject rather than null, since the constructor
            // replaces null with an empty dictionary.
            return new CPJSONObject(NativeJSONUtility.ConvertJsonObjectToDictionary(ResolveObjectForKey(key)));
        }

        /// <summary>
        /// Resolves a CPDictionary that is stored at the specified key
        /// </summary>
        /// <param name="key">The key used to retreive the object</param>
        /// <returns>A CPList instance or null if no json was found at the specified key location or the json object reported as null</returns>
        public CPDictionary ResolveDictionaryForKey(string key)
        {
            CPJSONObject jsonObj = ResolveJSONForKey(key);
            CPDictionary dict;
            // ResolveJSONForKey never returns null here, so a missing key gives an empty
            // dictionary rather than null.
            if (jsonObj is not null)
            {
                dict = new CPDictionary();
                CPList keys = jsonObj.GetKeys();
                for (int i = 0; i < keys.Count; i++)
                {
                    string subKey = (string)keys[i];
                    dict[subKey] = jsonObj.ResolveObjectForKey(subKey);
                }
                return dict;
            }

            return null;
        }

        /// <summary>
        /// Resolves a string that exists at the specified key
        /// </summary>
        /// <param name="key">The key used to retreive the object.</param>
        /// <returns>The string or null if there is no object at the specified key or the value is null</returns>
        public string ResolveStringForKey(string key)
        {
            object result = ResolveObjectForKey(key);
            if (result is not null)
            {
                if (result is string)
                {
                    return (string)result;
                }

                // Non-string values such as numbers or bools are converted to text instead of
                // being rejected.
                return NativeStringUtility.ToString(result);
            }

            return null;
        }

        /// <summary>
        /// Resolves a string that exists at the specified key path
        /// </summary>
        /// <param name="keyPath">A list of strings that represent the key path to resolve the object</param>
        /// <returns>The string or null if there is no object at the specified key or the value is null</returns>
        public string ResolveStringForKeyPath(CPList keyPath)
        {
            // The cast throws if the value at the path is not a string; unlike ResolveStringForKey
            // there is no conversion.
            return (string)ResolveObjectForPath(keyPath);
        }

        /// <summary>
        /// Resolves an int that exists at the specified key location and is compatible with colors
        /// </summary>
        /// <param name="key">The key to retreive the object with</param>
        /// <returns>An int that represents the object</returns>
        public int ResolveColorIntForKey(string key)
        {
            object val = ResolveObjectForKey(key);
            return ConvertToInt(val);
        }

        /// <summary>
        /// Resolves an integer from the json for the specified key
        /// </summary>
        /// <param name="key">The key used to retreive the object</param>
        /// <returns>An integer with the same value as the json</returns>
        public int ResolveIntegerForKey(string key)
        {
            return ResolveIntegerForKey(key, 0);
        }

        /// <summary>
        /// Resolves an integer from the json for the specified key
        /// </summary>
        /// <param name="key">The key used to retreive the object</param>
        /// <param name="defaultValue">A default value to fall back to if this value is not found</param>
        /// <returns>An integer with the same value as the json</returns>
        public int ResolveIntegerForKey(string key, int defaultValue)
        {
            // Only a missing or null value gives the default; a present zero is returned as 0.
            object val = ResolveObjectForKey(key);
            if (val is null)
            {
                return defaultValue;
            }

            return ConvertToInt(val);
        }

        /// <summary>
        /// Resolves an integer from the passed key path
        /// </summary>
        /// <param name="keyPath">A list of strings that define the path to the number</param>
        /// <returns>An integer with the same value as the json</returns>
        public int ResolveIntegerForKeyPath(CPList keyPath)
        {
            object val = ResolveObjectForPath(keyPath);
            return ConvertToInt(val);
        }

        /// <summary>
        /// Resolves a 64 bit integer from the passed key path
        /// </summary>
        /// <param name="keyPath">A list of strings that define the path to the number</param>
        /// <returns>A 64 bit integer</returns>
        public long ResolveLongForKeyPath(CPList keyPath)
        {
            object val = ResolveObjectForPath(keyPath);

            if (val is null)
            {
                return 0;
            }

            // The unboxing cast requires the stored value to be exactly a long; an int or double
            // throws.
            return (long)val;
        }

        /// <summary>
        /// Resolves a 64 bit unsigned integer from the json for the specified key
        /// </summary>
        /// <param name="key">The key used to retreive the object</param>
        /// <returns>A 64 bit unsigned integer with the same value as the json</returns>
        public ulong ResolveULongForKey(string key)
        {
            object val = ResolveObjectForKey(key);

            if (val is null)
            {
                return 0;
            }
            if (val is string)
            {
                // Strings are parsed, so large unsigned values kept as text survive a round trip;
                // bad text throws FormatException.
                return ulong.Parse((string)val);
            }
            if (val is long)
            {
                // A negative long wraps to a large unsigned value, for example -1 becomes
                // 18446744073709551615.
                return (ulong)(long)val;
            }
            return (ulong)val;
        }

        /// <summary>
        /// Resolves a double from the json for the specified key
        /// </summary>
        /// <param name="key">The key used to retreive the object</param>
        /// <returns>A double with the same value as the json</returns>
        public double ResolveDoubleForKey(string key)
        {
            object val = ResolveObjectForKey(key);

            if (val is null)
            {
                return 0;
            }
            if (val is int)
            {
                return (int)val;
            }
            if (val is long)
            {
                return (long)val;
            }
            // Integers too large for long can arrive as BigInteger from Newtonsoft and lose
            // precision when cast to double.
            if (val is System.Numerics.BigInteger)
            {
                return (double)(System.Numerics.BigInteger)val;
            }
            // Any other type must unbox exactly as double, or the cast throws.
            return (double)val;
        }

        /// <summary>
        /// Resolves a double from the passed key path
        /// </summary>
        /// <param name="keyPath">A list of strings that define the path to the number</param>
        /// <returns>A double with the same value as the json</returns>
        public double ResolveDoubleForKeyPath(CPList keyPath)
        {
            object val = ResolveObjectForPath(keyPath);
            if (val == null)
            {
                return 0;
            }

            if (val is long)
            {
                return (long)val;
            }

            // Unlike ResolveDoubleForKey, other integer values here are not converted and the
            // unboxing throws unless the value is a double.
            return (double)val;
        }

        /// <summary>
        /// Resolves a long integer (64 bit signed) out of a long term memory manager value
        /// </summary>
        /// <param name="val">The object to covert to a long</param>
        /// <param name="convertString">indicates if we should attempt to parse a string if the passed object is a string, set to false for long term memory storage</param>
        /// <returns></returns>
        public static long ResolveLongFromObject(object val, bool convertString)
        {
            if (val is null)
            {
                return 0;
            }

            if (val is string)
            {
                //phew we happen to know we only use this for long term retrieval, so this code does not break it.
                //else we might not know if it was a string or converted.
                if (convertString)
                {
                    return long.Parse((string)val);
                }

                // -1 marks a string value the caller chose not to parse.
                return -1;
            }

            if (val is double)
            {
                // Doubles are truncated toward zero, for example 2.9 gives 2 and -2.9 gives -2.
                return (long)(double)val;
            }

            if (val is int)
            {
                return (int)val;
            }
            return (long)val;
        }

        /// <summary>
        /// Resolves a long (64 bit signed) from the json for the specified key
        /// </summary>
        /// <param name="key">The key used to retreive the object</param>
        /// <returns>A long with the same value as the json</returns>
        public long ResolveLongForKey(string key)
        {
            return ResolveLongFromObject(ResolveObjectForKey(key), true);
        }

        /// <summary>
        /// Resolves a bool from the json for the specified key
        /// </summary>
        /// <param name="key">The key used to retreive the object</param>
        /// <returns>A bool with the same value as the json</returns>
        public bool ResolveBoolForKey(string key)
        {
            return ResolveBoolForKey(key, false);
        }

        /// <summary>
        /// Resolves a bool from the json for the specified key
        /// </summary>
        /// <param name="key">The key used to retreive the object</param>
        /// <param name="defaultValue">A default value to fall back to if this value is not found</param>
        /// <returns>A bool with the same value as the json</returns>
        public bool ResolveBoolForKey(string key, bool defaultValue)
        {
            object val = ResolveObjectForKey(key);
            if (val == null)
            {
                return defaultValue;
            }
            // A non-bool value such as the string "true" throws on the cast.
            return (bool)val;
        }

        /// <summary>
        /// Converts a value to an int
        /// </summary>
        /// <param name="val">The value to convert</param>
        /// <returns>An int</returns>
        private int ConvertToInt(object val)
        {
            if (val is null)
            {
                return 0;
            }

            if (val is string)
            {
                // Numeric strings are parsed as double and truncated, so "12.7" gives 12.
                return (int)NativeStringUtility.ConvertToDouble((string)val);
            }

            if (val is int)
            {
                return (int)val;
            }

            if (val is double)
            {
                return (int)(double)val;
            }

            // Anything not handled above must unbox exactly as long; values outside int range wrap
            // silently.
            return (int)(long)val;
        }
        #endregion
        #region public Static Methods

        /// <summary>
        /// Determines if the passed object is a native JSON object
        /// </summary>
        /// <param name="obj">An object to test</param>
        /// <returns>A value indicating if the object tested is a JSON object for the current platform</returns>
        public static bool IsObjectNativeJSON(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            // Only Dictionary<string, object> counts; a JObject or other map returns false.
            return obj is Dictionary<string, object>;
        }

        #endregion
    }
}
