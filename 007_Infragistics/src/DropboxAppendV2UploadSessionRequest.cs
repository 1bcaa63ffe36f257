/*
 * Describes the upload-session append call, which sends one more block of bytes to a session that
 * the start request has already opened. The session id and byte offset are fixed at construction.
 * They travel in the Dropbox-API-Arg header as a JSON cursor, while the body comes from Data or
 * Chunk. The JSON reply is handed back unchanged.
 */
using System;

namespace Infragistics
{
	public class DropboxAppendV2UploadSessionRequest : DropboxRequestBase
	{
		public DropboxAppendV2UploadSessionRequest ( 
			TokenState token,
			string sessionId,
			UInt64 offset,
			RequestSuccessBlock success, 
			RequestErrorBlock error
		) : base("DropBox_AppendV2UploadSession", token, success, error)
		{
			SessionId = sessionId;
			Offset = offset;
		}

		public string SessionId { get; private set; }

		public UInt64 Offset { get; private set; }

		/// <summary>
		/// Raw bytes for the body. Chunk is the object form of the same content, returned through
		/// ResolvePostContentAsObject.
		/// </summary>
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
			return "files/upload_session/append_v2";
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
			CPJSONObject json = new CPJSONObject();

			CPJSONObject cursor = new CPJSONObject();
			json.SetJSONForKey("cursor", cursor);
			cursor.SetValueForKey("session_id", SessionId);
			// Per the Dropbox API, the offset is the number of bytes already uploaded in this
			// session, so it must grow by each block's length.
			cursor.SetValueForKey("offset", Offset);

			CPDictionary dictionary = new CPDictionary();
			// Arguments go in this header because the body carries the raw file bytes, which is
			// also why the content type is octet-stream.
			dictionary["Dropbox-API-Arg"] = json.ConvertToString();
			dictionary["Content-Type"] = "application/octet-stream";

			return dictionary;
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
