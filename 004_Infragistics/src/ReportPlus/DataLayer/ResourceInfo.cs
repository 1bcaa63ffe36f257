/*
 * Holds descriptive data about a resource: file name, content type, last modification time and
 * cache key, and converts it to and from a JSON dictionary.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer
{
    public class ResourceInfo
    {
        public string FileName { get; set; }
        public string ContentType { get; set; }
        public DateTime? LastModifiedOn { get; set; }
        public string CacheKey { get; set; }

        public ResourceInfo()
        {
        }

        public ResourceInfo(Dictionary<string, object> json)
        {
            FileName = JsonUtility.LoadString(json, "FileName");
            ContentType = JsonUtility.LoadString(json, "ContentType");

            // LastModifiedOn is nullable; ToJson writes it as it is, and LoadDateTime reads it
            // back.
            LastModifiedOn = JsonUtility.LoadDateTime(json, "LastModifiedOn");

            CacheKey = JsonUtility.LoadString(json, "CacheKey");
        }

        public Dictionary<string, object> ToJson()
        {
            var map = new Dictionary<string, object>();

            // Uses the same capitalized keys as the JSON constructor, so ToJson output can be
            // passed straight back to it.
            JsonUtility.SaveObject(map, "FileName", FileName);
            JsonUtility.SaveObject(map, "ContentType", ContentType);
            JsonUtility.SaveObject(map, "LastModifiedOn", LastModifiedOn);
            JsonUtility.SaveObject(map, "CacheKey", CacheKey);
            return map;
        }
    }
}
