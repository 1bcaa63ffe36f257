/*
 * Carries every setting that SessionRequestBase.CreateSession resolves for one HTTP call,
 * including the platform WebRequest it creates.
 */
using System;

namespace Infragistics
{
	public class URLRequest
	{
		public string content;
		public System.Object contentObject;
		public System.Array contentData;
		public System.IO.Stream contentDataStream;
		public string contentFilePath;
		public string authorization;

		public SessionHTTPMethod method;
		public SessionContentType contentType;
		public SessionResponseType responseType;

		public CPDictionary additionalHeaders;

		public System.Net.WebRequest webRequest;
		public bool allowAutoRedirect;
		public bool executeCallbacksOnMainThread;
		public int timeout;
		public CookieStorageMode cookieStorageMode;

        public long? maxDownloadSize;
		
		/// <summary>
		/// Looks up content-type among the extra headers regardless of case and returns null when
		/// none is set, in which case CreateSession uses the type from ResolveContentType.
		/// </summary>
		public string GetContentTypeHeaderValue () {
			return additionalHeaders == null ? null : RQHTTPUtils.GetHeaderValue(additionalHeaders, "content-type");
		}

	}
}
