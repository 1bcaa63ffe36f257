/*
 * Static helpers for web resource URLs, whose templates hold placeholders in braces.
 * GetURLPlaceHolders parses the placeholders, and ReplaceURLPlaceholders fills them from a
 * dictionary. AddURLParameters first encodes each string value for its position, as a path segment
 * before the '?' or as a query parameter after it. Other helpers copy parameter dictionaries, open
 * a downloaded file as the resource result, and classify host names.
 */
using System;
namespace Infragistics.ReportPlus.DataLayer.Providers.WebResource
{
	using BaseDataSource = Infragistics.ReportPlus.DashboardModel.BaseDataSource;
	using NativeStreamableResource = Infragistics.ReportPlus.DataLayer.Engine.NativeStreamableResource;
	using PropertyDescriptorType = Infragistics.ReportPlus.DataLayer.Api.PropertyDescriptorType;
	
	public class WebResourceUtils
	{
		public WebResourceUtils()
		{
		}

		/// <summary>
		/// Matches a brace pair around at least one character with no brace inside; group 1 is the
		/// inner text. For example "{id}" gives "id", while "{}" is not matched.
		/// </summary>
		private static readonly CPRegex _placeholdersRegex;

		static WebResourceUtils() {
			_placeholdersRegex = new CPRegex("\\{([^\\{\\}]+)\\}");
		}

		/// <summary>
		/// Returns one parsed WebResourceParameterInfo per placeholder, in order of appearance,
		/// duplicates included.
		/// </summary>
		public static CPList GetURLPlaceHolders(string url)
		{
			CPList matches = _placeholdersRegex.Matches(url);
			CPList list = new CPList();
			for (int i = 0; i < matches.Count; i++)
			{
				string paramString = ((CPRegexGroup)((CPRegexMatch)matches[i]).Groups[1]).Value;
				list.Add(WebResourceParameterInfo.ParseParameterInfo(paramString));
			}
			return list;
		}
		public static string ReplaceURLPlaceholders(string url, CPDictionary values) {

			// Each placeholder is parsed again so that its Name selects the value. A missing or
			// null value leaves the placeholder in the URL unchanged, braces included.
			return _placeholdersRegex.Replace(url, m =>
			{
				WebResourceParameterInfo parameter = WebResourceParameterInfo.ParseParameterInfo(((CPRegexGroup)m.Groups[1]).Value);

				object value = values.Get(parameter.Name);
				if (value == null)
				{
					return ((CPRegexGroup)m).Value;
				}
				return GetStringValueForParameter(parameter, value);
			});
		}

		private static string GetStringValueForParameter(WebResourceParameterInfo parameter, object value)
		{
			// Only date, time and date-time parameters holding a DateTime get date formatting;
			// every other case falls through to ToString.
			switch (parameter.DataType) 
			{ 
				case PropertyDescriptorType.Date: 
				case PropertyDescriptorType.Time: 
				case PropertyDescriptorType.DateTime:
					if (value is DateTime)
					{
						DateTime dateValue = (DateTime)value;
						// if the date format is null or blank, we will use the default web api format Ymd
						string format = CPStringUtility.IsBlank(parameter.DateFormat) ? "yyyy-MM-dd" : parameter.DateFormat;
						return NativeDateUtility.GetStringForDate(dateValue, format, true);
					}
					break;
			}
			
			if (value != null)
				return value.ToString();
			
			return "";
		}
		
		/// <summary>
		/// Copies every key of source into target, overwriting keys already there; keys must be
		/// strings.
		/// </summary>
		public static void CopyParameters(NativeTypedDictionary target, CPDictionary source)
		{
			CPList keys = NativeDictionaryUtility.GetKeys(source);
			int keyCount = keys.Count;

			for (int i = 0; i < keyCount; i++)
			{
				string k = (string)keys[i];

				target.SetObjectValue(k, source[k]);
			}
		}
		
		public static CPDictionary GetParametersAsDictionary(NativeTypedDictionary parameters)
		{
			System.Collections.Generic.List<string> keys = parameters.GetAllKeys();
			CPDictionary nativeParams = new CPDictionary();
			foreach (string key in keys){
				nativeParams[key] = parameters.GetObjectValue(key);
			}
			
			return nativeParams;
		}

		public static string AddURLParameters(string url, CPDictionary parameters)
		{
			if (parameters != null && parameters.Count > 0)
			{
				int indexOfQuestion = NativeStringUtility.IndexOf(url, "?");

				CPList keys = NativeDictionaryUtility.GetKeys(parameters);

				var encodedParameters = new CPDictionary();
				int keyCount = keys.Count;
				for (int i = 0; i < keyCount; i++)
				{
					string k = (string)keys[i];
					// Example: in "items/{id}?q={term}", "id" first appears before the '?' and
					// gets path-segment encoding, while "term" appears after it and gets query
					// encoding. Without any '?', every value is encoded as a path segment.
					bool filterToPathSegmentEncoding = IsPathParameter(url, k, indexOfQuestion);
					object v = parameters[k];					
					// Non-string values are passed on unencoded and later turned into text by
					// GetStringValueForParameter.
					if (v is string)
					{
						v = filterToPathSegmentEncoding ? NativeStringUtility.EncodeURIPathSegment((string)v) : NativeStringUtility.EncodeURIQueryParam((string) v);
					}
					encodedParameters[k] = v;
				}

				return WebResourceUtils.ReplaceURLPlaceholders(url, encodedParameters);
			}
			return url;
		}

		
		public static void InvokeLoadResourceCallback(IDataLayerContext context, RequestContext requestContext, ILogger logger, DataLayerResourceSuccessBlock handler, DataLayerErrorBlock errorHandler, string filePath, ResourceInfo resourceInfo)
		{
			// When Create returns null, neither handler is called below; the failure reaches
			// errorHandler only through this callback.
			NativeStreamableResource data = NativeStreamableResource.Create(filePath, true, (error) => 
			{
				logger.Info("Open file to load resource failed: {}", error);	
				errorHandler(error);
			});

			if (data != null)
			{
				requestContext.ExecutionInfo.DownloadSize = NativeFileUtility.GetFileSize(filePath);
				handler(resourceInfo, data);
			}			
		}
		
		private static bool IsPathParameter(string url, string param, int questionMarkIndex)
		{
			if (questionMarkIndex == -1)
				return true;
			return NativeStringUtility.IndexOf(url, param) < questionMarkIndex;
		}
		
		/// <summary>
		/// Splits at the first '=', so "a=b=c" gives ["a", "b=c"]; a string with no '=' gives null.
		/// </summary>
		public static string[] SplitParameter(string stringToSplit)
		{
			int equalIndex = NativeStringUtility.IndexOf(stringToSplit, "=");
			if (equalIndex == -1) {
				return null;	
			}
			return new string[] {NativeDataLayerUtility.StringSubstring(stringToSplit, 0, equalIndex), NativeDataLayerUtility.StringSubstring(stringToSplit, equalIndex + 1)};
		}

		/// <summary>
		/// True when the host contains ".crm" and ends in ".dynamics.com", with or without a
		/// trailing slash.
		/// </summary>
		public static bool IsDynamicsOnline(string hostName) {
			return hostName != null && NativeStringUtility.Contains(hostName, ".crm") && (NativeStringUtility.EndsWith(hostName, ".dynamics.com") || NativeStringUtility.EndsWith(hostName, ".dynamics.com/"));
		}

		/// <summary>
		/// A null host counts as unreachable.
		/// </summary>
		public static bool IsOnPremUnreachableHost(string host) {
			return host == null || IsSimpleHostName(host) || IsLocalDomain(host) || IsInternalIpAddress(host);
		}

		/// <summary>
		/// A host with fewer than two dots is simple: "server" and "server.corp" qualify, but
		/// "app.corp.net" does not.
		/// </summary>
		private static bool IsSimpleHostName(string host) {
			int dotIndex = NativeDataLayerUtility.StringIndexOf(host, ".");
			return dotIndex < 0 || NativeDataLayerUtility.StringIndexOf(NativeDataLayerUtility.StringSubstring(host, dotIndex + 1), ".") < 0;
		}

		private static bool IsLocalDomain(string host) {
			return NativeStringUtility.EndsWith(host.ToLowerInvariant(), ".local");
		}

		private static bool IsInternalIpAddress(string host) {
			if (host.StartsWith("10.") || host.StartsWith("192.168.")) {
				return true;
			}

			if (host.StartsWith("172.")) {
				host = NativeDataLayerUtility.StringSubstring(host, 4);
				int dotIndex = NativeDataLayerUtility.StringIndexOf(host, ".");
				if (dotIndex > 0) {
					string secondSection = NativeDataLayerUtility.StringSubstring(host, 0, dotIndex);
					if (NativeStringUtility.IsNumeric(secondSection)) {
						double secondSectionValue = NativeStringUtility.ParseNumber(secondSection);
						return secondSectionValue >= 16 && secondSectionValue <= 31;
					}
				}
			}

			return false;
		}
	}
}
