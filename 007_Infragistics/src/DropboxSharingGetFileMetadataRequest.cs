/*
 * Fetches sharing metadata for one file and turns it into DropboxFilePermissions for the signed-in
 * user, whose email and user id come from the token's user info. Callers may add action names
 * before the request runs. The server then reports whether each is allowed, which feeds the Edit
 * check. With no actions added, the actions key is left out.
 */
namespace Infragistics
{
    public class DropboxSharingGetFileMetadataRequest : DropboxRequestBase
    {
		public string File { get; set; }
		CPList _actions;

		public DropboxSharingGetFileMetadataRequest ( 
			TokenState token,
			RequestSuccessBlock success, 
			RequestErrorBlock error
		) : base("Dropbox_Sharing_GetFileMetadata", token, success, error)
		{
			_actions = new CPList ();
		}

		public void AddAction(DropboxFileAction fileAction)
		{
			// Each action is stored as its API string, and duplicates are kept as added.
			_actions.Add (DropboxFileActionString.ConvertToString (fileAction));
		}

		public override string ResolveBaseURL()
		{
			return "https://api.dropboxapi.com/2/";
		}

		public override string ResolveAction ()
		{
			return "sharing/get_file_metadata";
		}

		public override SessionHTTPMethod ResolveHTTPMethod ()
		{
			return SessionHTTPMethod.POST;
		}

		public override string ResolvePostContent ()
		{
			CPJSONObject json = new CPJSONObject();
			json.SetValueForKey("file", File);
			if (_actions.Count > 0)
				json.SetValueForKey ("actions", _actions);

			return json.ConvertToString();
		}

		public override object ProcessJSONResponse(CPJSONObject response)
		{
            return new DropboxFilePermissions (response, TokenState.UserInfo.GetEmail(), TokenState.UserInfo.GetUserId());
		}

		public override void Error (CloudError error)
		{
			base.Error (error);
		}

		/// <summary>
		/// The same 409 is_folder test as the add-member request, for when File names a folder
		/// instead of a file.
		/// </summary>
		public static bool IsIsFolderError(CloudError e)
		{
            CPJSONObject errorJSON = (e.ErrorMessage != null) ? CPJSONObject.CreateFromString (e.ErrorMessage) : null;
			return e.ErrorCode == 409
				&& errorJSON != null
				&& "is_folder" == errorJSON.ResolveStringForKeyPath (new CPList { "error", "access_error", ".tag" });
		}
    }
}
