/*
 * Relocates entries inside nested string-keyed dictionaries, such as parsed JSON objects. Move and
 * Capitalize act on a top-level key, while Rename can also read from a nested path. Each takes the
 * value out under the old key, then writes it at the target path, creating any missing
 * intermediate dictionaries along the way. A call whose source key is missing changes nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;

namespace Infragistics.ReportPlus.DataLayer.Api
{
    public class DTOUtil
    {
        /// <summary>
        /// With capitalizeKey the moved entry gets its first character upper-cased, so key name
        /// with parentKey Settings ends up at json[Settings][Name]; without it the entry keeps its
        /// own name under Settings.
        /// </summary>
        public static void Move(Dictionary<string, Object> json, string key, string parentKey, bool capitalizeKey)
        {

            Move(json, key, new string[] { parentKey, capitalizeKey ? NativeStringUtility.SubstringToIndex(key, 0, 1).ToUpper() + CPStringUtility.Substring(key, 1) : key });
        }

        /// <summary>
        /// Every element of to except the last names a dictionary to descend into or create. An
        /// existing value at such a key must be a Dictionary&lt;string, Object&gt;, or the cast
        /// throws.
        /// </summary>
        public static void Move(Dictionary<string, Object> json, string from, string[] to)
        {
            if (json.ContainsKey(from))
            {
                var value = json[from];
                NativeJSONUtility.RemoveEntry(json, from);
                var tmp = json;
                for (var i = 0; i < to.Length - 1; i++)
                {
                    Dictionary<string, Object> nextTmp;
                    if (tmp.ContainsKey(to[i]))
                    {
                        nextTmp = (Dictionary<string, Object>)tmp[to[i]];
                    }
                    else
                    {
                        nextTmp = new Dictionary<string, Object>();
                        tmp[to[i]] = nextTmp;
                    }
                    tmp = nextTmp;
                }
                tmp[to[to.Length - 1]] = value;
            }
        }

        public static void Rename(Dictionary<string, Object> json, string key, String newKey)
        {
            Rename(json, new string[] { key }, new string[] { newKey });
        }

        public static void Rename(Dictionary<string, Object> json, string key, string[] newKeyPath)
        {
            Rename(json, new string[] { key }, newKeyPath);
        }

        /// <summary>
        /// A path that breaks off, at a missing key or a non-dictionary value, returns without
        /// changes. The source entry is removed before the new path is built, so Rename(json, [a,
        /// b], [x]) leaves json[a] in place without b and sets json[x].
        /// </summary>
        public static void Rename(Dictionary<string, Object> json, string[] currentKeyPath, string[] newKeyPath)
        {
            object valueObj = json;
            for (var i = 0; i < currentKeyPath.Length; i++)
            {
                var key = currentKeyPath[i];
                if (!(valueObj is Dictionary<string, object>))
                {
                    return;
                }

                var dict = (Dictionary<string, object>)valueObj;
                if (!dict.ContainsKey(key))
                {
                    return;
                }

                valueObj = dict[key];

                if (i == currentKeyPath.Length - 1)
                {
                    ///last key from the path, remove it
                    NativeJSONUtility.RemoveEntry(dict, key);
                }

            }

            var tmp = json;
            for (var i = 0; i < newKeyPath.Length - 1; i++)
            {
                var key = newKeyPath[i];
                Dictionary<string, object> nextTmp;
                if (tmp.ContainsKey(key))
                {
                    nextTmp = (Dictionary<string, Object>)tmp[key];
                }
                else
                {
                    nextTmp = new Dictionary<string, Object>();
                    tmp[key] = nextTmp;
                }
                tmp = nextTmp;
            }
            tmp[newKeyPath[newKeyPath.Length - 1]] = valueObj;
        }

        /// <summary>
        /// Empty keys are skipped. If the capitalized key already exists, its value is overwritten.
        /// </summary>
        public static void Capitalize(Dictionary<string, Object> json, String key)
        {
            if (json.ContainsKey(key) && key.Length > 0)
            {
                var value = json[key];
                NativeJSONUtility.RemoveEntry(json, key);
                json[NativeStringUtility.SubstringToIndex(key, 0, 1).ToUpper() + CPStringUtility.Substring(key, 1)] = value;
            }
        }
    }
}
