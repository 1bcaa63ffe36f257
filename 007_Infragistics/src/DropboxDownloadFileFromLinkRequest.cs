/*
 * Fetches raw bytes from an already known download link with a GET and returns the response data
 * unmodified. The link itself serves as the whole address. The class derives from
 * MicrosoftRequestBase, so it takes a context id along with the token and callbacks.
 */
using System;

namespace Infragistics
{
	public class DropboxDownloadFileFromLinkRequest : MicrosoftRequestBase
	{
		private string _downloadLink;

		public DropboxDownloadFileFromLinkRequest (
			string contextId,
			string downloadLink,
			TokenState token,
			RequestSuccessBlock success,
			RequestErrorBlock error
		) : base(contextId, "DropboxDownloadFileFromLinkRequest", token, success, error)
		{
			_downloadLink = downloadLink;
		}
			
		public override SessionHTTPMethod ResolveHTTPMethod()
		{
			return SessionHTTPMethod.GET;
		}

		public override string ResolveBaseURL()
		{
			return _downloadLink;
		}

		public override string ResolveAction()
		{
			// Empty because the full address already comes from the link passed to the
			// constructor.
			return "";
		}

        public override SessionTaskType ResolveTaskType()
        {
            return SessionTaskType.Data;
        }

        public override SessionResponseType ResolveResponseType ()
		{
			return SessionResponseType.DATA;
		}

		public override object ProcessDataResponse(System.Array response)
		{
			return response;
		}
	}
}
