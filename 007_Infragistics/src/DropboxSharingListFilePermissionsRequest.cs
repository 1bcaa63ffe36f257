/*
 * Lists the members of a file or a shared folder, as chosen by the isFolder flag, and reads the
 * reply into DropboxFilePermissions for the signed-in user. The same id is sent as
 * shared_folder_id for folders or as file otherwise. The users and invitees lists in the reply
 * become member entries.
 */
namespace Infragistics
{
    public class DropboxSharingListFilePermissionsRequest : DropboxRequestBase
    {
		private string _id;
		private bool _isFolder;

		public DropboxSharingListFilePermissionsRequest(string id, bool isFolder, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base("Dropbox_Sharing_GetFileMetadata", token, success, error)
		{
			_id = id;
			_isFolder = isFolder;
		}

		public override string ResolveBaseURL()
		{
			return "https://api.dropboxapi.com/2/";
		}

		public override string ResolveAction ()
		{
			// The same flag picks both this endpoint and the body key in ResolvePostContent, so
			// the two always match.
			return _isFolder ? "sharing/list_folder_members" : "sharing/list_file_members";
		}

		public override SessionHTTPMethod ResolveHTTPMethod ()
		{
			return SessionHTTPMethod.POST;
		}

		public override string ResolvePostContent ()
		{
			CPJSONObject json = new CPJSONObject();
			if (_isFolder)
				json.SetValueForKey ("shared_folder_id", _id);
			else
				json.SetValueForKey ("file", _id);
			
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
