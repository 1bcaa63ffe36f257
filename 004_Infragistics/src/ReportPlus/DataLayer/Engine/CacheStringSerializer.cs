/*
 * Serializes an IDataTable as a fixed type tag followed by its JSON, and reverses that by checking
 * and stripping the tag before rebuilding a ClientDataTable from the parsed dictionary.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class CacheStringSerializer : ICacheObjectSerializer<string>
    {
        const string typeTag = "TABULAR_DATA ";

        public CacheStringSerializer() {
        }

        public string Serialize(object data)
        {
            if (data is IDataTable)
            {
                string json = NativeJSONUtility.Serialize(((IDataTable)data).ToJson());
                return typeTag + json;
            }
            // Anything other than an IDataTable is rejected here; a null argument fails on GetType
            // with a NullReferenceException instead.
            throw new ArgumentException($"Unknown object type ({data.GetType()}).");
        }

        public object Deserialize(string data)
        {
            if (!data.StartsWith(typeTag))
            {
                throw new ArgumentException($"Tag \"{typeTag}\" not found in serialized data.");
            }
            // Only the text after the tag reaches the parser, so "TABULAR_DATA {...}" is parsed as
            // "{...}"; a null parse result gives null rather than a table.
            Dictionary<string, object> obj = NativeJSONUtility.Deserialize(data.Substring(typeTag.Length));
            if (obj == null)
            {
                return null;
            }
            return new ClientDataTable(obj);
        }
    }
}
