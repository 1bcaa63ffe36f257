/*
 * Downloads the file at Path from the content endpoint, either into memory or as a download task,
 * depending on GetFileData. The path goes in the Dropbox-API-Arg header. A stored LastETag is sent
 * as If-None-Match so the server can answer 304. ProcessHeaders records the response ETag and
 * whether the answer was 304, for the caller to read after completion.
 */
using System;

namespace Infragistics
{
	public class DropboxDownloadFileRequest : DropboxRequestBase
	{
		public DropboxDownloadFileRequest ( TokenState token, 
			RequestSuccessBlock success, 
			RequestErrorBlock error,
			SessionRequestProgressUpdateBlock progress,
			SessionRequestFileDownloadedBlock downloaded)
			: base("DropBox_DownloadFile", token, success, error, progress, downloaded)
		{
		}

		public string Path { get; set; }

		/// <summary>
		/// ETag from an earlier download of the same file. When it is null or empty, no conditional
		/// header is sent and the full file is always requested.
		/// </summary>
		public string LastETag { get; set; }

		public string ETag { get; private set; }

		public bool NotModified { get; private set; }

		public bool GetFileData { get; set; }

		public override string ResolveBaseURL()
		{
			return "https://content.dropboxapi.com/2/";
		}

		public override string ResolveAction()
		{
			return "files/download";
		}

		public override CPDictionary ResolveAdditionalHeaderFields()
		{
			CPDictionary d = new CPDictionary();
			CPJSONObject a = new CPJSONObject();
			a.SetValueForKey("path", Path);

			// fancy caching allows us to return 304 in order to use the cached data
			if(LastETag != null && LastETag.Length > 0)
			{
				d["If-None-Match"] = LastETag;
			}

			d["Dropbox-API-Arg"] = a.ConvertToString();

			return d;
		}

		public override SessionHTTPMethod ResolveHTTPMethod ()
		{
			return SessionHTTPMethod.POST;
		}

        public override SessionTaskType ResolveTaskType()
        {
			// True keeps the bytes in memory and returns them through ProcessDataResponse. False
			// uses the download task type instead.
			if (GetFileData)
				return SessionTaskType.Data;
            return SessionTaskType.Download;
        }

        public override SessionResponseType ResolveResponseType()
        {
			if (GetFileData)
				return SessionResponseType.DATA;
            return base.ResolveResponseType();
        }

        public override SessionContentType ResolveContentType ()
		{
			return SessionContentType.None;
		}

		public override bool ProcessHeaders (int statusCode, CPDictionary response)
		{
			ETag = RQHTTPUtils.GetHeaderValue(response, "etag");
			// A 304 means the copy matching LastETag is still current, so the caller can reuse
			// cached data instead of new bytes.
			NotModified = statusCode == 304;

			return false;
		}

		public override object ProcessDataResponse (System.Array response)
		{
			return response;
		}
	}
}
