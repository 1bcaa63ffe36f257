/*
 * Two read-only Json.NET converters turn JSON objects into Dictionary<string, object> and JSON
 * arrays into List<object>. Nested objects and arrays are handed back to the serializer, so with
 * both converters registered a whole document becomes nested dictionaries and lists. Writing with
 * either converter throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System.Numerics;

namespace Infragistics.ReportPlus.DataLayer
{
    public class GenericsDictionaryConverter : JsonConverter
    {
        /// <summary>
        /// Matches only an exact Dictionary&lt;string, object&gt; target, not derived or other
        /// dictionary types.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Dictionary<string, object>);
        }

        /// <summary>
        /// A JSON null yields null, and any other token that is not an object makes JObject.Load
        /// throw.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null) return null;
            var jsonObject = JObject.Load(reader);
            return ConvertJObjectToDictionary(jsonObject, serializer);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Nested objects and arrays are converted through the given serializer, so any converters
        /// registered on it apply. Other tokens, including JSON null, become their plain .NET value
        /// through ToObject&lt;object&gt;() without the serializer.
        /// </summary>
        private Dictionary<string, object> ConvertJObjectToDictionary(JObject jsonObject, JsonSerializer serializer)
        {
            var dictionary = new Dictionary<string, object>();

            foreach (var property in jsonObject)
            {
                if (property.Value.Type == JTokenType.Object)
                {
                    dictionary[property.Key] = property.Value.ToObject<Dictionary<string, object>>(serializer);
                }
                else if (property.Value.Type == JTokenType.Array)
                {
                    dictionary[property.Key] = property.Value.ToObject<List<object>>(serializer);
                }
                else
                {
                    dictionary[property.Key] = property.Value.ToObject<object>();
                }
            }

            return dictionary;
        }
    }

    public class GenericsListConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Applies the same exact-type rule, here for List<object>.
            return objectType == typeof(List<object>);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null) return null;
            var jsonArray = JArray.Load(reader);
            // Capacity is preset to the array length. Each item is converted by the same three-way
            // rule as dictionary properties, and item order is kept.
            List<object> list = new List<object>(jsonArray.Count);
            foreach (var item in jsonArray)
            {
                object value;
                if (item.Type == JTokenType.Object)
                {
                    value = item.ToObject<Dictionary<string, object>>(serializer);
                }
                else if (item.Type == JTokenType.Array)
                {
                    value = item.ToObject<List<object>>(serializer);
                }
                else
                {
                    value = item.ToObject<object>();
                }

                list.Add(value);
            }

            return list;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
