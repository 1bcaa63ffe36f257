/*
 * Reads and writes values in JSON trees held as Dictionary<string, object>, the form the data
 * layer's ToJson methods produce and their constructors consume. The Save methods mostly leave a
 * key out when the value is null or unset, and the Load methods treat an absent key as null,
 * false, zero or a given default, so absence is the usual way to say unset. Dates travel as small
 * wrapper objects that SaveDateToJson writes and LoadObject turns back into DateTime. Merge
 * combines two trees, and JsonObjectWrapper lets a raw CPJSONObject sit in the dashboard model.
 */
using Infragistics.ReportPlus.DashboardModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.ReportPlus.DataLayer
{
    public class JsonUtility
    {
        #region Write Methods

        /// <summary>
        /// Forwards to SaveJsonObject; the authentication classes call this name.
        /// </summary>
        public static void SaveObject(Dictionary<string, object> json, string name, object value)
        {
            SaveJsonObject(json, name, value);
        }

        /// <summary>
        /// Dates become {"_type": "date", "value": text}, with the text from SerializeXmlDateTime;
        /// LoadJsonObjectUnwrappingDates recognizes this shape.
        /// </summary>
        public static Dictionary<string, object> SaveDateToJson(DateTime dateTime)
        {
            return new Dictionary<string, object> { { "_type", "date" }, { "value", NativeDataLayerUtility.SerializeXmlDateTime(dateTime) } };
        }

        /// <summary>
        /// Checks run in order: an IJSONSerializable writes its own ToJson, a DateTime becomes the
        /// date wrapper, a NaN double is skipped, and anything else is stored as given. A null
        /// value writes nothing and leaves any existing entry under that name in place rather than
        /// clearing it.
        /// </summary>
        public static void SaveJsonObject(Dictionary<string, object> json, string name, object value)
        {
            if (!NativeDataLayerUtility.IsNull(value))
            {
                if (value is IJSONSerializable)
                {
                    json[name] = ((IJSONSerializable)value).ToJson();
                }
                else if (value is DateTime)
                {
                    json[name] = SaveDateToJson((DateTime)value);
                }
                else if (value is double && double.IsNaN((double)value))
                { }
                else
                {
                    json[name] = value;
                }
            }
        }

        /// <summary>
        /// Stores the list object itself, so later changes to the list show up in the JSON.
        /// </summary>
        public static void SaveStringList(Dictionary<string, object> json, string name, List<string> stringList)
        {
            if (stringList != null)
            {
                json[name] = stringList;
            }
        }

        /// <summary>
        /// Unlike the optional variants, this and the two below always write, so the key is present
        /// even for 0 or false.
        /// </summary>
        public static void SaveInt(Dictionary<string, object> json, string name, int value)
        {
            json[name] = value;
        }

        public static void SaveDouble(Dictionary<string, object> json, string name, double value)
        {
            json[name] = value;
        }

        public static void SaveBool(Dictionary<string, object> json, string name, bool value)
        {
            json[name] = value;
        }

        /// <summary>
        /// A null value is skipped, keeping unset distinct from false; LoadOptionalBool gives null
        /// back for the missing key.
        /// </summary>
        public static void SaveOptionalBool(Dictionary<string, object> json, string name, bool? value)
        {
            if (!NativeDataLayerUtility.IsNullBool(value))
            {
                json[name] = value;
            }
        }

        public static void SaveOptionalInt(Dictionary<string, object> json, string name, int? value)
        {
            if (!NativeDataLayerUtility.IsNullInt(value))
            {
                json[name] = value;
            }
        }

        public static void SaveOptionalDouble(Dictionary<string, object> json, string name, double? value)
        {
            if (!NativeDataLayerUtility.IsNullDouble(value))
            {
                json[name] = value;
            }
        }

        /// <summary>
        /// A NativeTypedDictionary is converted with TypedDictionaryToJson; every other non-null
        /// value is handed to ListToJson.
        /// </summary>
        public static void SaveContainer(Dictionary<string, object> json, string name, Object value)
        {
            if (value == null)
                return;

            if (value is NativeTypedDictionary)
                json[name] = NativeDataLayerUtility.TypedDictionaryToJson((NativeTypedDictionary)value);
            else
                json[name] = NativeDataLayerUtility.ListToJson(value);
        }

        public static void SaveContainer<T>(Dictionary<string, object> json, string name, List<T> value)
        {
            // The cast to object matters: without it the call would bind back to this generic
            // overload, which is more specific for a List<T>, and recurse without end.
            SaveContainer(json, name, (object)value);
        }

        public static void SaveObjectArray(Dictionary<string, object> json, string name, object[] values, bool convertingDates)
        {
            if (values != null)
            {
                // convertingDates is only passed on to ObjectArrayToJson.
                json[name] = NativeDataLayerUtility.ObjectArrayToJson(values, convertingDates);
            }
        }

        public static void SaveIntArray(Dictionary<string, object> json, string name, int[] values)
        {
            if (values != null)
            {
                json[name] = NativeDataLayerUtility.IntArrayToJson(values);
            }
        }

        public static void SaveDoubleArray(Dictionary<string, object> json, string name, double[] values)
        {
            if (values != null)
            {
                json[name] = NativeDataLayerUtility.DoubleArrayToJson(values);
            }
        }
        #endregion Write Methods

        #region Read Methods
        /// <summary>
        /// The default replaces both an absent key and a key holding null.
        /// </summary>
        public static string LoadString(IReadOnlyDictionary<string, object> json, string name, string defaultValue)
        {
            String result = LoadString(json, name);

            return result == null ? defaultValue : result;
        }

        /// <summary>
        /// Non-string values are converted with ToString, so a stored 5 reads as "5".
        /// </summary>
        public static string LoadString(IReadOnlyDictionary<string, object> json, string name)
        {
            Object obj = ContainsKey(json, name) ? json[name] : null;

            if (obj != null)
            {
                return (obj is string) ? (string)obj : obj.ToString();
            }
            else
            {
                return null;
            }
        }

        public static int LoadInt(IReadOnlyDictionary<string, object> json, string name, int defaultValue)
        {
            // defaultValue covers an absent key and is also the fallback given to ToInt for a
            // present value.
            return ContainsKey(json, name) ? NativeDataLayerUtility.ToInt(json[name], defaultValue) : defaultValue;
        }

        public static double LoadDouble(IReadOnlyDictionary<string, object> json, string name, double defaultValue)
        {
            return ContainsKey(json, name) ? NativeDataLayerUtility.ToDouble(json[name]) : defaultValue;
        }


        public static int LoadInt(IReadOnlyDictionary<string, object> json, string name)
        {
            return LoadInt(json, name, 0);
        }

        public static bool LoadBool(IReadOnlyDictionary<string, object> json, string name)
        {
            return LoadBool(json, name, false);
        }

        public static bool LoadBool(IReadOnlyDictionary<string, object> json, string name, bool defaultValue)
        {
            return ContainsKey(json, name) ? NativeDataLayerUtility.ToBoolean(json[name]) : defaultValue;
        }

        /// <summary>
        /// An absent key gives null; a present one is converted with 0 as ToInt's fallback and
        /// wrapped, so it gives a number rather than null.
        /// </summary>
        public static int? LoadOptionalInt(IReadOnlyDictionary<string, object> json, string name)
        {
            return ContainsKey(json, name) ? NativeDataLayerUtility.WrapInt(NativeDataLayerUtility.ToInt(json[name], 0)) : null;
        }

        public static double? LoadOptionalDouble(IReadOnlyDictionary<string, object> json, string name)
        {
            return ContainsKey(json, name) ? NativeDataLayerUtility.WrapDouble(NativeDataLayerUtility.ToDouble(json[name])) : null;
        }

        public static bool? LoadOptionalBool(IReadOnlyDictionary<string, object> json, string name)
        {
            return ContainsKey(json, name) ? NativeDataLayerUtility.WrapBool(NativeDataLayerUtility.ToBoolean(json[name])) : null;
        }

        /// <summary>
        /// Only a dictionary whose "_type" is "date" and which has "value" is unwrapped: a string
        /// value is parsed, a DateTime is returned as is, and any other value gives null. Without
        /// "value", or with another "_type", the dictionary itself comes back; a non-string "_type"
        /// makes the cast throw InvalidCastException.
        /// </summary>
        public static Object LoadJsonObjectUnwrappingDates(Object objectValue)
        {
            var values = NativeDataLayerUtility.GetJsonObject(objectValue);

            if (values.ContainsKey("_type"))
            {
                var valueType = (string)(values["_type"]);
                if ("date".Equals(valueType) && values.ContainsKey("value"))
                {
                    var value = values["value"];
                    if (value is string)
                    {
                        return NativeDataLayerUtility.DeserializeXmlDateTime((string)value);
                    }
                    else if (value is DateTime)
                    {
                        return (DateTime)value;
                    }
                    else
                    {
                        return null;
                    }
                }
            }

            return values;
        }

        /// <summary>
        /// An absent key starts from null. JSON objects pass through date unwrapping, lists are
        /// fetched again by name through GetJsonList, and any other value is returned as it is.
        /// </summary>
        public static Object LoadObject(IReadOnlyDictionary<string, object> json, string name)
        {
            Object value = null;

            if (ContainsKey(json, name))
            {
                value = NativeDataLayerUtility.UnwrapJsonNull(json[name]);
            }

            if (NativeDataLayerUtility.IsJsonObject(value))
            {
                return LoadJsonObjectUnwrappingDates(value);
            }

            if (NativeDataLayerUtility.IsJsonList(value))
            {
                return NativeDataLayerUtility.GetJsonList(json, name);
            }

            return value;
        }

        /// <summary>
        /// An absent key gives an empty list, never null. Nulls in the array are dropped and other
        /// non-strings use ToString: ["a", 1, null] reads as ["a", "1"].
        /// </summary>
        public static List<string> LoadStringList(IReadOnlyDictionary<string, object> json, string name)
        {
            if (ContainsKey(json, name))
            {
                var list = NativeDataLayerUtility.GetJsonList(json, name);
                var result = new List<string>();
                var count = list.Count;
                for (var i = 0; i < count; i++)
                {
                    object value = list[i];
                    if (value is string)
                    {
                        result.Add((string)value);
                    }
                    else if (value != null)
                    {
                        result.Add(value.ToString());
                    }
                }
                return result;
            }
            else
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Returns null when LoadTypedDictionary finds nothing; otherwise WebResourceUtils converts
        /// the typed dictionary.
        /// </summary>
        public static CPDictionary LoadCPDictionary(IReadOnlyDictionary<string, object> json, String name)
        {
            var td = LoadTypedDictionary(json, name);
            if(td == null)
            {
                return null;
            }
            else
            {
                return Providers.WebResource.WebResourceUtils.GetParametersAsDictionary(td);
            }
        }

        public static CPDictionary JsonDictionaryToCPDictionary(IReadOnlyDictionary<string, object> json)
        {
            return Providers.WebResource.WebResourceUtils.GetParametersAsDictionary(ToTypedDictionary(json));
        }

        public static NativeTypedDictionary LoadTypedDictionary(IReadOnlyDictionary<string, object> json, String name)
        {
            var value = LoadObject(json, name);

            if (value == null)
            {
                return null;
            }

            // The loaded value must be a JSON object: a list, a scalar or a date wrapper, which
            // LoadObject turns into a DateTime, fails this cast with InvalidCastException.
            return ToTypedDictionary((IReadOnlyDictionary<string, object>)value);
        }

        /// <summary>
        /// Each key is read through LoadObject, so nested date wrappers become DateTime values, and
        /// keys whose value loads as null are left out of the result.
        /// </summary>
        public static NativeTypedDictionary ToTypedDictionary(IReadOnlyDictionary<string, object> jsonDictionary)
        {
            var td = new NativeTypedDictionary();
            var keys = NativeDataLayerUtility.GetJsonKeysList(jsonDictionary);
            for (var i = 0; i < keys.Count; i++)
            {
                var key = keys[i];
                var value = LoadObject(jsonDictionary, key);

                if (value != null)
                {
                    td.SetObjectValue(key, value);
                }
            }

            return td;
        }


        public static DateTime? LoadDateTime(IReadOnlyDictionary<string, object> json, string name)
        {
            Object dt = LoadObject(json, name);
            // Null when the key is missing or holds anything other than a date.
            return (dt is DateTime) ? ((DateTime)dt) : (DateTime?)null;
        }

        public static String GetClassTypeName(Object o)
        {
            // The result is the serialization class name with "Type" appended.
            return NativeDataLayerUtility.GetSerializationClassName(o) + "Type";
        }

        public static bool ContainsKey(IReadOnlyDictionary<string, object> json, string name)
        {
            return json.ContainsKey(name);
        }


        public static CPJSONObject GetCPJSONObject(object objectValue)
        {
            // ToDictionary builds a new top-level Dictionary from the pairs rather than passing on
            // the source object; nested values are the same references.
            return new CPJSONObject(NativeDataLayerUtility.GetJsonObject(objectValue).ToDictionary(k => k.Key, v => v.Value));
        }

        /// <summary>
        /// Unlike LoadObject, no date unwrapping happens here: any JSON object, a date wrapper
        /// included, comes back wrapped, and anything else gives null.
        /// </summary>
        public static JsonObjectWrapper LoadJsonObjectWrapper(IReadOnlyDictionary<string, object> json, String name)
        {
            Object value = null;

            if (ContainsKey(json, name))
            {
                value = NativeDataLayerUtility.UnwrapJsonNull(json[name]);
            }

            if (NativeDataLayerUtility.IsJsonObject(value))
            {
                return new JsonObjectWrapper(GetCPJSONObject(value));
            }

            return null;
        }

        public static void SaveJsonObjectWrapper(Dictionary<string, object> json, string name, JsonObjectWrapper o)
        {
            if (o != null)
            {
                // Puts the wrapper's inner dictionary itself under the name, so the JSON and the
                // wrapper then share it.
                json[name] = (Dictionary<string, object>)o.JSONObject.JSONObject;
            }
        }

        #endregion Read Methods


        /// <summary>
        /// Example: merging b = {x: {q: 3}, y: [2], z: 4} into a = {x: {p: 1, q: 2}, y: [1], w: 0}
        /// leaves a = {x: {p: 1, q: 3}, y: [2], z: 4, w: 0}. a is changed in place, keys found only
        /// in a are kept, and b's values are placed into a by reference.
        /// </summary>
        public static void Merge(Dictionary<string, object> a, Dictionary<string, object> b)
        {
            //A merge is very simple, all the new config in b will overwrite config in a.
            //Arrays and primitives are always overwritten. Only dictionaries are merged
            var keys = NativeJSONUtility.GetKeys(b);

            for (int i = 0; i < keys.Count; i++)
            {
                string key = (string)keys[i];
                object valueInB = b[key];

                if (a.ContainsKey(key))
                {
                    //if (and only if) the value in A is a dictionary, and the value on B is a dictionary, we do a merge
                    Object valueInA = a[key];
                    if (valueInA is Dictionary<string, object> &&
                        valueInB is Dictionary<string, object>)
                    {
                        Merge((Dictionary<string, object>)valueInA, (Dictionary<string, object>)valueInB);
                        continue;
                    }
                }

                a[key] = valueInB;
            }
        }

    }

    /// <summary>
    /// Holds a raw CPJSONObject; ToJson hands back its inner dictionary and Clone goes through the
    /// copying constructor.
    /// </summary>
    public class JsonObjectWrapper : IDashboardModelObject
    {
        public JsonObjectWrapper()
        {
            JSONObject = new CPJSONObject();
        }

        public JsonObjectWrapper(JsonObjectWrapper other)
        {
            // Builds on other.JSONObject.CloneJSON() rather than reusing the same CPJSONObject;
            // Clone relies on this.
            JSONObject = other.JSONObject.CloneJSON();
        }

        public JsonObjectWrapper(CPJSONObject o)
        {
            this.JSONObject = o;
        }

        public CPJSONObject JSONObject { get; set; }

        public object Clone()
        {
            return new JsonObjectWrapper(this);
        }

        public Dictionary<string, object> ToJson()
        {
            // Returns the underlying dictionary, so a caller that changes it changes this
            // wrapper's content.
            return JSONObject.JSONObject;
        }
    }
}
