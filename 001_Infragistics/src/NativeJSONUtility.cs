/*
 * Serializes and parses JSON with Newtonsoft.Json, bringing parsed results into Dictionary<string,
 * object> and CPList form. Parse and Deserialize both parse with DictionaryJsonConverter. The two
 * Convert methods accept either those shapes or raw JToken or JArray values and normalise them.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics
{
  public class NativeJSONUtility
  {
    public static string Serialize(Dictionary<string, object> json) => JsonConvert.SerializeObject(json);

    public static string SerializeObject(object obj) => JsonConvert.SerializeObject(obj);

    public static T DeserializeObject<T>(string json) => JsonConvert.DeserializeObject<T>(json);

    public static bool ContainsKey(Dictionary<string, object> lookup, string key) => lookup.ContainsKey(key);

    public static CPList GetKeys(Dictionary<string, object> lookup) => new CPList(lookup.Keys);

    /// <summary>
    /// A value that is already a dictionary is returned as the same instance. A JToken has each
    /// property converted into a new dictionary, and null or any other type gives an empty
    /// dictionary.
    /// </summary>
    public static Dictionary<string, object> ConvertJsonObjectToDictionary(object jsonObject)
    {
      var dict = new Dictionary<string, object>();

      if (jsonObject != null)
      {
        if (jsonObject is Dictionary<string, object>)
        {
          return (Dictionary<string, object>)jsonObject;
        }
        else if (jsonObject is JToken)
        {
          foreach (JProperty prop in (JToken)jsonObject)
          {
            dict.Add(prop.Name, prop.Value.ToObject<object>());
          }
        }
      }

      return dict;
    }

    public static CPList ConvertJsonArrayToList(object jsonArray)
    {
      // The string check comes first, so a string input gives an empty list rather than being
      // walked. A value that is already a CPList is returned as the same instance.
      if (jsonArray == null || jsonArray is string)
        return new CPList();
      if (jsonArray is CPList)
        return (CPList)jsonArray; // we use the new JsonConverter to handle recursive conversion

      if (jsonArray is JArray)
      {
        var list = new CPList();
        foreach (var e in (JArray)jsonArray) // used by the old parser
        {
          list.Add(e.ToObject<object>());
        }

        return list;
      }
      if (jsonArray is object[])
        return new CPList((object[])jsonArray); // used by the new parser
      if (jsonArray is List<object>)
        return new CPList((List<object>)jsonArray); // used by the new parser

      // Any type not matched above gives an empty list.
      return new CPList();
    }

    public static object Parse(string val)
    {
      return JsonConvert.DeserializeObject<object>(val, new DictionaryJsonConverter());
    }

    /// <summary>
    /// A top-level array is wrapped as {"results": list}, so callers get a dictionary. Text that
    /// is not valid JSON, object or array, yields null, as does a null val.
    /// </summary>
    public static Dictionary<string, object> Deserialize(string val)
    {
      try
      {
        // Trim is used only for this check, so leading whitespace before an array still selects
        // the list branch.
        if (val.Trim().StartsWith("["))
        {
          CPList list = JsonConvert.DeserializeObject<CPList>(val, new DictionaryJsonConverter());
          Dictionary<string, object> ret = new Dictionary<string, object>();
          ret["results"] = list;
          return ret;
        }
        Dictionary<string, object> rootJson = JsonConvert.DeserializeObject<Dictionary<string, object>>(val, new DictionaryJsonConverter());
        return rootJson;
      }
      catch
      {
        return null;
      }
    }

    /// <summary>
    /// Only a reference null counts here.
    /// </summary>
    public static bool IsJSONNullValue(object value) => value == null;

    public static void RemoveEntry(Dictionary<string, object> d, string key)
    {
      d.Remove(key);
    }
  }
}
