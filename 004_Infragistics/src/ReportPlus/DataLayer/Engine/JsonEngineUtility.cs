using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Engine.Db;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
	/// <summary>
	/// Utility class to serialize and deserialize JSON objects.
	/// </summary>
	public class JsonEngineUtility
	{
        /// <summary>
        /// Serializes a dictionary to JSON, keeping DateTime types without conversion. <see cref="NativeDataLayerUtility.SerializeToJson(Dictionary&lt;string, object&gt;, DataLayerErrorBlock)"/> as it loses the type of dates when serializing.
        /// </summary>
        /// <param name="dictionary">Object to serialize.</param>
        /// <param name="errorHandler">Callback to handle potential errors.</param>
        /// <returns>JSON with the serialized object with DateTime values encoded as ISO strings.</returns>
        public static string Serialize(Dictionary<string, object> dictionary, DataLayerErrorBlock errorHandler)
        {
            // The copy lets dates be wrapped without changing the caller's dictionary.
            Dictionary<string, object> copy = new Dictionary<string, object>();
            List<string> sortedKeys = NativeDataLayerUtility.GetJsonKeysList(dictionary);

            foreach (string key in sortedKeys)
            {
                object value = dictionary[key];
                if (value is DateTime)
                    value = new Dictionary<string, object>() { { "_type", "date" }, { "value", NativeDataLayerUtility.SerializeXmlDateTime((DateTime)value) } };
                copy[key] = value;
            }

            return NativeDataLayerUtility.SerializeToJson(copy, errorHandler);
        }
        /// <summary>
        /// Deserializes JSON into a dictionary, converting DateTime values (by assumption set while serializing with 
        /// <see cref="Serialize(Dictionary{string, object}, DataLayerErrorBlock)"/> ) to the right type.
        /// </summary>
        /// <param name="json">JSON string to convert into a dictionary.</param>
        /// <param name="errorHandler">Callback to handle potential errors.</param>
        /// <returns>Deserialized object as a dictionary.</returns>
        public static Dictionary<string, object> Deserialize(string json, DataLayerErrorBlock errorHandler)
        {
            Dictionary<string, object> dictionary = NativeDataLayerUtility.DeserializeFromJson(json, errorHandler);
            // A null result is passed back as null; the parse error has already gone to
            // errorHandler.
            if (dictionary == null)
                return null;

            // The keys are collected before the loop because entries in the dictionary are
            // replaced while it runs.
            List<string> sortedKeys = NativeDataLayerUtility.GetJsonKeysList(dictionary);

            foreach (string key in sortedKeys)
            {
                object value = dictionary[key];
                // Only top-level values are checked, so dates nested deeper stay as wrapper
                // dictionaries.
                if (value is Dictionary<string, object>)
                {
                    Dictionary<string, object> valDict = (Dictionary<string, object>)value;
                    object type = valDict.ContainsKey("_type") ? valDict["_type"] : null;
                    if (type != null && type.Equals("date") && valDict.ContainsKey("value"))
                    {
                        object v = valDict["value"];
                        if (v is string) 
                        {
                            DateTime? time = NativeDataLayerUtility.DeserializeXmlDateTime((string) v);
                            // If the date string does not parse, the wrapper dictionary is left in
                            // place rather than replaced with null.
                            if (!NativeNullableUtility.IsNullDateTime(time))
                                dictionary[key] = time;
                        }
                        else
                        {
                            // A date wrapper whose value is not a string is unwrapped to that raw
                            // value as it stands.
                            dictionary[key] = v;
                        }
                    }
                }
                

            }

            return dictionary;
        }
    }
}
