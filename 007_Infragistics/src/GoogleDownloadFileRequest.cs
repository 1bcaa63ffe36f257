using System;
#if NO_TASK_SUPPORT
using System;
#else
#endif
namespace Infragistics
{
	public class GoogleDownloadFileRequest : GoogleRequestBase
	{
		#region Constructor
		private GoogleGetMetadataRequest _getMetdataRequest;
		public GoogleDownloadFileRequest(string contextId, TokenState token, RequestSuccessBlock success = null, RequestErrorBlock error = null, SessionRequestProgressUpdateBlock progress = null, SessionRequestFileDownloadedBlock downloaded = null) : base(contextId, "Google_DownloadFile", token, success, error, progress, downloaded)
		{
			FileSize = -1;
		}


		public string Path { get; set; }

		public bool Export { get; set; }
		public string ExportMimeType { get; set; }

		public bool GetFileData { get; set; }
		#endregion

		#region RequestBase

		public override string ResolveAction()
		{
			string action = "drive/v3/files/" + Path;
			if (Export)
				action += "/export";

			return action;
		}

		public override SessionHTTPMethod ResolveHTTPMethod()
		{
			return SessionHTTPMethod.GET;
		}

		public override SessionTaskType ResolveTaskType()
		{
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
		#region New - Determine Max File Size

		public override void Execute()
		{
			if (FileSize != -1)
			{
				base.Execute();
				return;
			}

			this._getMetdataRequest = new GoogleGetMetadataRequest(ContextId, this.TokenState,
				(r, o) =>
			{
				this.GetSize(o as GoogleFile);
			}, (r, e) =>
			{
				this.StartDownload();
			});

			this._getMetdataRequest.FileId = Path;
			this._getMetdataRequest.Execute();
		}

		private void GetSize(GoogleFile file)
		{
			if (file != null)
			{
				FileSize = file.Size;
			}

			this.StartDownload();
		}

		public override void Cancel()
		{
			base.Cancel();

			if (this._getMetdataRequest != null)
			{
				this._getMetdataRequest.Cancel();
			}
		}

		private void StartDownload()
		{
			base.Execute();
		}

		public long FileSize { get; set; }
		public override void SessionDownloadUpdate(SessionTask task, long bytes, long totalBytes)
		{
			var fileSize = this.FileSize != -1 ? this.FileSize : totalBytes;
			base.SessionDownloadUpdate(task, bytes, fileSize);
		}
#endregion

		public override object ProcessDataResponse(Array response)
		{
			return response;
		}
	}
}
