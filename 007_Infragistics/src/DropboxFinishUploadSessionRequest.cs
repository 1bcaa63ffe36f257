/*
 * Closes an upload session and commits its bytes as a file at Path, optionally sending a last
 * block of data in the same call. Session id, offset, path and write mode are set once in the
 * constructor. They are written to the Dropbox-API-Arg header as a cursor object and a commit
 * object, leaving the body for raw bytes from Data or Chunk. The reply is turned into a
 * DropboxFile with the token's additional identifier.
 */
using System;

namespace Infragistics
{
	public class DropboxFinishUploadSessionRequest : DropboxRequestBase
	{
		public DropboxFinishUploadSessionRequest ( 
			TokenState token,
			string sessionId,
			UInt64 offset,
			string path,
			DropboxWriteMode mode,
			RequestSuccessBlock success, 
			RequestErrorBlock error
		) : base("DropBox_FinishUploadSession", token, success, error)
		{
			SessionId = sessionId;
			Offset = offset;
			Path = path;
			Mode = mode;
		}

		public string SessionId { get; private set; }

		/// <summary>
		/// Per the Dropbox API, this is the total number of bytes already uploaded to the session
		/// before this call's body.
		/// </summary>
		public UInt64 Offset { get; private set; }

		public string Path { get; private set; }

		public DropboxWriteMode Mode { get; private set; }

		/// <summary>
		/// Final block of file bytes, if any. Chunk is the object form returned by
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
			return "files/upload_session/finish";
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
			cursor.SetValueForKey("offset", Offset);

			CPJSONObject commit = new CPJSONObject();
			json.SetJSONForKey("commit", commit);
			commit.SetValueForKey("path", Path);
			commit.SetValueForKey("mode", DropboxWriteModeString());
			

			CPDictionary dictionary = new CPDictionary();
			dictionary["Dropbox-API-Arg"] = json.ConvertToString();
			// Octet-stream because the body is raw file bytes, with all arguments in the header
			// above.
			dictionary["Content-Type"] = "application/octet-stream";

			return dictionary;
		}

		/// <summary>
		/// Add maps to add. Every other DropboxWriteMode value maps to overwrite, so an existing
		/// file at Path is replaced.
		/// </summary>
		private string DropboxWriteModeString()
		{
			if (Mode == DropboxWriteMode.Add)
				return "add";

			return "overwrite";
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
            return new DropboxFile(response, TokenState.AdditionalIdentifier);
		}
	}
}
