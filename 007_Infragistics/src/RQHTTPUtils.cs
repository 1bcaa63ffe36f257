using System;

namespace Infragistics
{
    public class RQHTTPUtils {
        private static readonly CPDateTimeFormatter _lastModifiedFormatter = new CPDateTimeFormatter("ddd, dd MMM yyyy HH:mm:ss 'GMT'");
        
        /// <summary>
        /// Gets the value of the specified header in the given dictionary.
        /// </summary>
        /// <param name="headers">The dictionary of response headers</param>
        /// <param name="headerName">The header to find</param>
        /// <returns>The value of the first matching header name from the dictionary (case-insensitive)</returns>
        public static string GetHeaderValue(CPDictionary headers, string headerName) {
            CPList keys = NativeDictionaryUtility.GetKeys(headers);
            for (int i = 0, count = headers.Count; i < count; i++) {
                string key = (string)keys[i];
                // Returns the value of the first key that matches ignoring case; later case
                // variants of the same name are not seen.
                if (key != null && key.ToLower().Equals(headerName.ToLower())) {
                    return (string)headers[key];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a datetime for the last modified header.
        /// </summary>
        /// <param name="headers">The packet headers.</param>
        /// <returns>A datetime for the last modified header value.</returns>
        public static DateTime? GetLastModifiedHeaderValue(CPDictionary headers) {
            string lastModified = GetHeaderValue(headers, "Last-Modified");
            // Parsed with the fixed HTTP date pattern, for example "Tue, 15 Nov 1994 08:12:31
            // GMT"; a missing header yields null.
            return lastModified == null ? null : _lastModifiedFormatter.TryParse(lastModified);
        }
        
        /// <summary>
        /// Resolves the query parameters and returns the resulting query string.
        /// </summary>
        /// <param name="p">The query parameters</param>
        /// <param name="urlEncode">Whether the individual parameters should be URL encoded</param>
        /// <returns>The query string, or null when there are no parameters</returns>
        public static string BuildQueryString(CPDictionary p, bool urlEncode) {
            // Null or empty params give null, not an empty string, so callers must check for both.
            if(p != null) {
                CPList keys = NativeDictionaryUtility.GetKeys(p);
                int keyCount = keys.Count;
                if (keyCount > 0) {
                    string queryString = "";
                    for (int i = 0; i < keyCount; i++) {
                        string key = (string)keys[i];
                        Object value = p[key];
                        var encKey = urlEncode ? NativeStringUtility.EncodeURIQueryParam(key) : key;
                        // A list value repeats the key once per item. Example: ids=[1,2] with x=3
                        // gives "ids=1&ids=2&x=3".
                        if (value is CPList) {
                            CPList valueList = (CPList)value;
                            int valueListCount = valueList.Count;
                            string paramString = "";
                            for (int j = 0; j < valueListCount; j++) {
                                if (j > 0) {
                                    paramString += "&";
                                }
                                string strAtJ = NativeStringUtility.ToString(valueList[j]);
                                var encValAtJ = urlEncode ? NativeStringUtility.EncodeURIQueryParam(strAtJ) : strAtJ;
                                paramString += encKey + "=" + encValAtJ;
                            }
                            queryString += paramString;
                        } else {
                            string strValue = NativeStringUtility.ToString(value);
                            var encValue = urlEncode ? NativeStringUtility.EncodeURIQueryParam(strValue) : strValue;
                            queryString += encKey + "=" + encValue;
                        }

                        // The separator goes between keys only, so the result has no leading or
                        // trailing "&". An empty list value still gets one, leaving a doubled or
                        // trailing "&".
                        if (i != (keyCount - 1)) {
                            queryString += "&";
                        }
                    }
                    return queryString;
                }
            }
            return null;
        }

        /// <returns>
        /// Takes the given query parameters and returns the url with the query string appended to the end.
        /// </returns>
        public static string AppendQueryParameters(string url, CPDictionary queryParameters){
            // Always URL-encodes here, unlike ReplaceQueryString, where the caller decides.
            string qString = BuildQueryString(queryParameters, true);
            if(CPStringUtility.IsNullOrEmpty(qString))
                return url;
            if (NativeStringUtility.Contains(url, "?")) {
                char lastChar = NativeStringUtility.CharAt(url, url.Length -1);
                // A URL already ending in "?" or "&" gets no extra separator. Example: "a?b=1&"
                // with c=2 gives "a?b=1&c=2".
                if (lastChar == '?' || lastChar == '&')
                    return url + qString;
                return url + "&" + qString;
            }
            return url + "?" + qString;
	    }

        /// <returns>
        /// Takes the given query parameters and adds/replaces the query string at the end of the url.
        /// </returns>
        public static String ReplaceQueryString(string url, CPDictionary queryParameters, bool encode){
            string qString = BuildQueryString(queryParameters, encode);
            bool qStringIsEmpty = CPStringUtility.IsNullOrEmpty(qString);
            int startIndex = NativeStringUtility.IndexOf(url, "?");
            // Everything after the first "?" is dropped, including any fragment.
            if (startIndex >= 0) {
                if (!qStringIsEmpty)
                    return NativeStringUtility.SubstringToIndex(url, 0, (startIndex + 1)) + qString;
                // With no new parameters the old query and the "?" are both removed.
                return NativeStringUtility.SubstringToIndex(url, 0, startIndex);
            }
            if (!qStringIsEmpty) {
                return url + "?" + qString;
            }
            return url;
	    }
    }
}
