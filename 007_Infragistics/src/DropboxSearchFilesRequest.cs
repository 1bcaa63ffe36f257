/*
 * Searches file names and contents under Path for Query and returns a CPList of DropboxFile
 * objects built from each match's metadata. Path starts as an empty string in the constructor, and
 * a null Query is sent as empty.
 */
namespace Infragistics
{
	public class DropboxSearchFilesRequest : DropboxRequestBase
	{
		public DropboxSearchFilesRequest (
			TokenState token,
			RequestSuccessBlock success, 
			RequestErrorBlock error
		) : base("Dropbox_Search", token, success, error)
		{
			Path = "";
		}

		public string Path { get; set; }

		public string Query { get; set; }

		public override string ResolveAction() 
		{
			return "files/search";
		}

		public override SessionHTTPMethod ResolveHTTPMethod ()
		{
			return SessionHTTPMethod.POST;
		}

		public override string ResolvePostContent ()
		{
			CPJSONObject json = new CPJSONObject();
			json.SetValueForKey("path", Path);
			json.SetValueForKey("query", Query != null ? Query : "");
			// A fixed mode, so text inside files matches as well as names.
			json.SetValueForKey("mode", "filename_and_content");
			return json.ConvertToString();
		}

		public override object ProcessJSONResponse(CPJSONObject response)
		{
			CPList files = new CPList();
			// Matches are read in the order the reply gives them. Each one's metadata object
			// becomes a DropboxFile tagged with the token's additional identifier.
			CPList matches = response.ResolveListForKey("matches");

			for (int i = 0, count = matches.Count; i < count; i++)
			{
				CPJSONObject match = CPJSONObject.CreateFromJSONObject(matches [i]);
                files.Add (new DropboxFile(match.ResolveJSONForKey ("metadata"), TokenState.AdditionalIdentifier));
			}

			return files;
		}

		public override void Error (CloudError message)
		{
			base.Error(message);
		}
	}
}
