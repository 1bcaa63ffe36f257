/*
 * Removes a member, identified by email, from a file or a shared folder. The isFolderMember flag
 * picks both the endpoint and how the id is keyed in the body. The member is sent as an
 * email-tagged object, and the raw JSON reply is returned.
 */
namespace Infragistics
{
    public class DropboxSharingRemoveFileMemberRequest : DropboxRequestBase
    {
		private string _id;
		private string _email;
		private bool _isFolderMember;

		public DropboxSharingRemoveFileMemberRequest(string id, string email, bool isFolderMember, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base("Dropbox_remove_file_member", token, success, error)
		{
			_id = id;
			_email = email;
			_isFolderMember = isFolderMember;
		}

		public override string ResolveBaseURL()
		{
			return "https://api.dropboxapi.com/2/";
		}

		public override string ResolveAction ()
		{
			return _isFolderMember ? "sharing/remove_folder_member" : "sharing/remove_file_member_2";
		}

		public override SessionHTTPMethod ResolveHTTPMethod ()
		{
			return SessionHTTPMethod.POST;
		}

		public override string ResolvePostContent ()
		{
			CPJSONObject json = new CPJSONObject();
			if (_isFolderMember)
			{
				json.SetValueForKey ("shared_folder_id", _id);
				// Per the Dropbox API, leave_a_copy set to false means the removed member keeps no
				// copy of the folder's contents.
				json.SetValueForKey ("leave_a_copy", false);
			}
			else
				json.SetValueForKey ("file", _id);

			CPJSONObject member = new CPJSONObject ();
			member.SetValueForKey (".tag", "email");
			member.SetValueForKey ("email", _email);

			// Nested as its underlying JSON object, the same way the add-member request builds its
			// member entry.
			json.SetValueForKey ("member", member.JSONObject);

			return json.ConvertToString();
		}

		public override object ProcessJSONResponse(CPJSONObject response)
		{
			return response;
		}

		public override void Error (CloudError error)
		{
			base.Error (error);
		}
    }
}
