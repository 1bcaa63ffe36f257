using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer {
    /// <summary>
    /// Deserializes JSON objects into Dictionary&lt;string, object&gt; and arrays into
    /// List&lt;object&gt; (their items pass through this converter again); other tokens fall
    /// through to the serializer's default handling.
    /// </summary>
    class DictionaryJsonConverter : CustomCreationConverter<Dictionary<string, object>> {
        public override Dictionary<string, object> Create(Type objectType) {
            return new Dictionary<string, object>();
        }

        /// <summary>
        /// Also claims plain object so that untyped values nested in a dictionary pass through this
        /// converter.
        /// </summary>
        public override bool CanConvert(Type objectType) {
            return (objectType == typeof(object)) || (objectType == typeof(Dictionary<string, object>)) || base.CanConvert(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            // Only objects and null go to the dictionary factory; arrays and primitives would fail
            // there.
            if (reader.TokenType == JsonToken.StartObject || reader.TokenType == JsonToken.Null) {
                return base.ReadJson(reader, objectType, existingValue, serializer);
            }
            if (reader.TokenType == JsonToken.StartArray) {
                return serializer.Deserialize<List<object>>(reader);
            }
            return serializer.Deserialize(reader);
        }
    }
}
