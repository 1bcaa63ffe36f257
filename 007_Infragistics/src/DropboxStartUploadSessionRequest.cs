/*
 * Opens an upload session, sending the first block of bytes from Data or Chunk in the body. When
 * Close is true, the Dropbox-API-Arg header marks the session closed at once; otherwise that
 * header is left out. The JSON reply is returned as is, and it carries the session id that the
 * append and finish requests need.
 */
using System;

namespace Infragistics
{
	public class DropboxStartUploadSessionRequest : DropboxRequestBase
	{
		public DropboxStartUploadSessionRequest ( 
			TokenState token,
			bool close,
			RequestSuccessBlock success, 
			RequestErrorBlock error
		) : base("DropBox_StartUploadSession", token, success, error)
		{
			Close = close;
		}

		public bool Close { get; private set; }

		public System.Array Data { get; set; }

		public object Chunk
		{
			get; 
			set;
		}

		public override string ResolveBaseURL()
		{
			return "https://content.dropboxapi.com/2/";
		}

		public override string ResolveAction()
		{
			return "files/upload_session/start";
		}

		public override SessionHTTPMethod ResolveHTTPMethod ()
		{
			return SessionHTTPMethod.POST;
		}

		public override SessionContentType ResolveContentType()
		{
			return SessionContentType.None;
		}

		public override CPDictionary ResolveAdditionalHeaderFields()
		{
            CPDictionary headers = new CPDictionary();

            if (Close)
            {
                // A hand-written JSON literal. With Close false, no argument header is sent at
                // all, so the server applies its default.
                headers["Dropbox-API-Arg"] = "{\"close\": true}";
            }
            // Octet-stream because the body is the raw first block of file bytes.
            headers["Content-Type"] = "application/octet-stream";

            return headers;
		}

		public override System.Array ResolvePostContentData ()
		{
			return Data;
		}

		public override object ResolvePostContentAsObject()
		{
			return Chunk;
		}

		public override object ProcessJSONResponse(CPJSONObject response)
		{
			return response;
		}
    }
}
