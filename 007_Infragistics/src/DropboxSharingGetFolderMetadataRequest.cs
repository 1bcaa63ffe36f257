/*
 * Fetches sharing metadata for a shared folder by its id and reads it into DropboxFilePermissions,
 * using the signed-in user's email and id. Actions added through AddAction are sent as API
 * strings. The actions key is omitted when none were added.
 */
namespace Infragistics
{
    public class DropboxSharingGetFolderMetadataRequest : DropboxRequestBase
    {
		public string SharedFolderId { get; set; }
		CPList _actions;

		public DropboxSharingGetFolderMetadataRequest ( 
			TokenState token,
			RequestSuccessBlock success, 
			RequestErrorBlock error
		) : base("Dropbox_Sharing_GetFolderMetadata", token, success, error)
		{
			_actions = new CPList ();
		}

		public void AddAction(DropboxFolderAction folderAction)
		{
			// Folder actions use their own string conversion, separate from the file action
			// strings.
			_actions.Add (DropboxFolderActionString.ConvertToString (folderAction));
		}

		public override string ResolveBaseURL()
		{
			return "https://api.dropboxapi.com/2/";
		}

		public override string ResolveAction ()
		{
			return "sharing/get_folder_metadata";
		}

		public override SessionHTTPMethod ResolveHTTPMethod ()
		{
			return SessionHTTPMethod.POST;
		}

		public override string ResolvePostContent ()
		{
			CPJSONObject json = new CPJSONObject();
			json.SetValueForKey("shared_folder_id", SharedFolderId);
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
    }
}
