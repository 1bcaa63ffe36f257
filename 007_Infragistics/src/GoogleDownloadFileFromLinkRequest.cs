using System;
#if NO_TASK_SUPPORT
using System;
#else
#endif

namespace Infragistics
{
	public class GoogleDownloadFileFromLinkRequest : GoogleRequestBase
	{
		#region Constructor
		private string _downloadLink;
		public GoogleDownloadFileFromLinkRequest(string contextId, string downloadLink, TokenState token, RequestSuccessBlock success = null, RequestErrorBlock error = null) : base(contextId, "Google_DownloadFile", token, success, error)
		{
			_downloadLink = downloadLink;
		}

		public bool Export { get; set; }
		public string ExportMimeType { get; set; }
		#endregion

		#region RequestBase

		public override string ResolveBaseURL()
		{
			return _downloadLink;
		}
		public override string ResolveAction()
		{
			return "";
		}

		public override SessionHTTPMethod ResolveHTTPMethod()
		{
			return SessionHTTPMethod.GET;
		}

		public override SessionTaskType ResolveTaskType()
		{
			return SessionTaskType.Data;
		}

		public override SessionResponseType ResolveResponseType()
		{
			return SessionResponseType.DATA;
		}

		public override CPDictionary ResolveParams()
		{
			CPDictionary parameters = base.ResolveParams();

			if (Export)
				parameters["mimeType"] = ExportMimeType;
			else
				parameters["alt"] = "media";

			return parameters;
		}
		#endregion

		public override object ProcessDataResponse(Array response)
		{
			return response;
		}
	}
}
