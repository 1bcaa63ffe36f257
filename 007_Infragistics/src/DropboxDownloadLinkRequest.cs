/*
 * Asks Dropbox for a temporary download link to the file at Path and returns only the link string
 * from the JSON reply. A null Path is sent as an empty string.
 */
namespace Infragistics
{
	public class DropboxDownloadLinkRequest : DropboxRequestBase
	{
		public DropboxDownloadLinkRequest ( TokenState token, 
			RequestSuccessBlock success, 
			RequestErrorBlock error)
			: base("DropBox_DownloadLink", token, success, error)
		{
		}

		public string Path { get; set; }

		public override string ResolveAction() 
		{
			return "files/get_temporary_link";
		}

		public override SessionHTTPMethod ResolveHTTPMethod ()
		{
			return SessionHTTPMethod.POST;
		}

		public override string ResolvePostContent ()
		{
			CPJSONObject json = new CPJSONObject();
			json.SetValueForKey("path", Path != null ? Path : "");

			return json.ConvertToString();
		}

		public override SessionResponseType ResolveResponseType ()
		{
			return SessionResponseType.JSON;
		}

		public override object ProcessJSONResponse(CPJSONObject response)
		{
			// Every other field in the reply is dropped. The result is null if the reply has no
			// link key.
			return response.ResolveStringForKey("link");
		}
	}
}
