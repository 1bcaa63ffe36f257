/*
 * Adds one member, identified by email, to a file's sharing with the level set in AccessLevel.
 * ResolvePostContent nests the email and the level as tagged objects, and the reply comes back
 * unchanged. IsIsFolderError lets callers tell when the call failed because File named a folder.
 */
namespace Infragistics
{
    public class DropboxSharingAddFileMemberRequest : DropboxRequestBase
    {
		public string File { get; set; }
		public string Email { get; set; }
		public DropboxAccessLevel AccessLevel { get; set; }

		public DropboxSharingAddFileMemberRequest ( 
			TokenState token,
			RequestSuccessBlock success, 
			RequestErrorBlock error
		) : base("Dropbox_Sharing_AddFileMember", token, success, error)
		{
		}

		public override string ResolveBaseURL()
		{
			return "https://api.dropboxapi.com/2/";
		}

		public override string ResolveAction ()
		{
			return "sharing/add_file_member";
		}

		public override SessionHTTPMethod ResolveHTTPMethod ()
		{
			return SessionHTTPMethod.POST;
		}

		public override string ResolvePostContent ()
		{
			CPJSONObject json = new CPJSONObject();
			json.SetValueForKey("file", File);
			CPList members = new CPList();
			CPJSONObject accessType = new CPJSONObject();
			accessType.SetValueForKey(".tag", "email");
			accessType.SetValueForKey("email", Email);
			// The members list holds this single entry, added as its underlying JSON object. The
			// email tag tells the server the value is an address.
			members.Add(accessType.JSONObject);
			json.SetValueForKey("members", members);

			CPJSONObject level = new CPJSONObject();
			level.SetValueForKey(".tag", DropboxAccessLevelString.ConvertToString(AccessLevel));
			json.SetValueForKey ("access_level", level.JSONObject);
			// Per the Dropbox API, quiet set to true stops the added member from being notified.
			json.SetValueForKey ("quiet", true);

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

		public static bool IsIsFolderError(CloudError e)
		{
            // A null message gives null JSON and therefore false.
            CPJSONObject errorJSON = (e.ErrorMessage != null) ? CPJSONObject.CreateFromString (e.ErrorMessage) : null;
			// Example: status 409 with error.access_error.tag equal to is_folder returns true. Any
			// other code or tag returns false.
			return e.ErrorCode == 409
				&& errorJSON != null
				&& "is_folder" == errorJSON.ResolveStringForKeyPath (new CPList { "error", "access_error", ".tag" });
		}
    }
}
