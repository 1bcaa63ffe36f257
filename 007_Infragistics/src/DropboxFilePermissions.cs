/*
 * Reads a Dropbox sharing reply into the generic CloudFilePermissions shape checked by the rest of
 * the program. The constructor pulls the results, users and invitees member lists, the permissions
 * list, the preview URL and the caller's own access type from the JSON. SetMembers then registers
 * each listed member through SetMemberInfo. Share, View and Edit combine three sources: the
 * caller's own role, the explicit permissions list (for edit only), and the member entry matching
 * the caller's email or user id. DropboxExplicitSharePermissions is a fixed variant that grants
 * share only.
 */
using System;

namespace Infragistics
{
    public class DropboxFilePermissions : CloudFilePermissions
    {
		private CPList _results;
		/// <summary>
		/// Entries pairing an action tag with an allow flag, searched by IsActionAllowed.
		/// </summary>
		private CPList _permissions;
		private CPList _users;
		private CPList _invitees;
		private string _previewUrl;

		/// <summary>
		/// Identity of the signed-in user, which HasRole uses to find that user's own member entry.
		/// </summary>
		private string _email;
        private string _userId;
        /// <summary>
        /// The caller's own access_type tag from the reply, or null when the reply has none.
        /// </summary>
        private string _role;
        private const string OwnerKey = "owner";
        private const string EditorKey = "editor";
        private const string ViewerKey = "viewer";

		public DropboxFilePermissions (CPJSONObject json, string email, string userId)
		{
			// With null JSON nothing is read and no members are set.
			if (json != null) {
				_results = json.ResolveListForKey ("results");
				_permissions = json.ResolveListForKey ("permissions");
				_users = json.ResolveListForKey ("users");
				_invitees = json.ResolveListForKey ("invitees");
				_previewUrl = json.ResolveStringForKey ("preview_url");

				_email = email;
                _userId = userId;
                // The key path walks nested objects. For example, access_type holding a .tag of
                // editor yields the string editor.
                _role = json.ResolveStringForKeyPath(new CPList { "access_type", ".tag" });
                // The preview URL doubles as the caller's edit or view link, depending on that
                // role. Owners and any other role get neither link.
                if (_role != null)
                {
                    if (_role == EditorKey)
                    {
                        _editAccessLink = PreviewUrl;
                    }
                    else if (_role == ViewerKey)
                    {
                        _viewAccessLink = PreviewUrl;
                    }
                }
				SetMembers ();
			}
		}

        void SetMembers()
        {
            if (_results != null)
            {
                // A results entry is kept only when its result tag is success and it has an email.
                // The role is read from the nested result.success.tag.
                for (int i = 0; i < _results.Count; i++)
                {
                    CPJSONObject item = CPJSONObject.CreateFromJSONObject(_results[i]);

                    string email = item.ResolveStringForKeyPath(new CPList { "member", "email" });
                    string tag = item.ResolveStringForKeyPath(new CPList { "result", ".tag" });
                    string resultRole = item.ResolveStringForKeyPath(new CPList { "result", "success", ".tag" });
                    if (email != null && resultRole != null && tag == "success")
                    {
                        // The email serves as both the email and the name, and the id is null
                        // because these lists give none.
                        SetMemberInfo(email, email, null, resultRole);
                    }
                }
            }

            if (_users != null)
            {
                for (int i = 0; i < _users.Count; i++)
                {
                    CPJSONObject item = CPJSONObject.CreateFromJSONObject(_users[i]);

                    string email = item.ResolveStringForKeyPath(new CPList { "user", "email" });
                    string role = item.ResolveStringForKeyPath(new CPList { "access_type", ".tag" });

                    if (email != null && role != null)
                    {
                        SetMemberInfo(email, email, null, role);
                    }
                }
            }

            if (_invitees != null)
            {
                for (int i = 0; i < _invitees.Count; i++)
                {
                    CPJSONObject item = CPJSONObject.CreateFromJSONObject(_invitees[i]);

                    string email = item.ResolveStringForKeyPath(new CPList { "invitee", "email" });
                    string role = item.ResolveStringForKeyPath(new CPList { "access_type", ".tag" });

                    if (email != null && role != null)
                    {
                        SetMemberInfo(email, email, null, role);
                    }
                }
            }

        }

        /// <summary>
        /// Owner sets the first three boolean flags, viewer only the third, and editor only the
        /// second. Any other tag, such as viewer_no_comment, registers no member.
        /// </summary>
        void SetMemberInfo(string email, string name, string id, string role)
        {
            if (role == OwnerKey)
            {
                SetMemberPermissions(new CloudFileMemberPermissions(email, name, id, email, true, true, true, false));
            }
            else if (role == ViewerKey)
            {
                SetMemberPermissions(new CloudFileMemberPermissions(email, name, id, email, false, false, true, false));
            }
            else if (role == EditorKey)
            {
                SetMemberPermissions(new CloudFileMemberPermissions(email, name, id, email, false, true, false, false));
            }
        }

        /// <summary>
        /// Returns the allow flag of the first permissions entry whose action tag matches the
        /// action's API string. A missing list or no match gives false.
        /// </summary>
        bool IsActionAllowed(DropboxFileAction fileAction)
        {
            bool res = false;

            if (_permissions != null)
            {
                for (int i = 0; i < _permissions.Count; i++)
                {
                    CPJSONObject p = CPJSONObject.CreateFromJSONObject(_permissions[i]);
                    if (p.ResolveJSONForKey("action").ResolveStringForKey(".tag") == DropboxFileActionString.ConvertToString(fileAction))
                    {
                        res = p.ResolveBoolForKey("allow");
                        break;
                    }
                }
            }

            return res;
        }

        string _viewAccessLink = null;
        public override String ViewAccessLink
        {
            get
            {
                return _viewAccessLink;
            }
        }

        string _editAccessLink = null;
        public override String EditAccessLink
		{
            get
            {
                return _editAccessLink;
            }
		}

		public override bool Share
		{
            get
            {
                // Owner either by the caller's own access type or by an owner flag on the caller's
                // member entry.
                return (_role != null && _role == OwnerKey) || HasRole(OwnerKey);
            }
		}

		public override bool View
		{
            get
            {
                // An editor access type also counts as view, but the member lookup tests only the
                // viewer flag.
                return ((_role != null && (_role == ViewerKey || _role == EditorKey)) || HasRole(ViewerKey));
            }
		}

		public override bool Edit
		{
            get
            {
                // An explicit edit_contents permission grants edit even when the caller's role is
                // viewer.
                return IsActionAllowed(DropboxFileAction.EditContents) || (_role != null && _role == EditorKey) || HasRole(EditorKey);
            }
		}

        bool HasRole(string role)
        {
            // Lookup by email comes first, then by user id, so a match on either identity is
            // enough.
            CloudFileMemberPermissions permissions = ResolveMemberForEmail(_email);
            if (FoundRoleForPermission(role, permissions))
                return true;
            permissions = ResolveMemberForUserId(_userId);
            return FoundRoleForPermission(role, permissions);
        }

        /// <summary>
        /// Null permissions or an unrecognized role string give false.
        /// </summary>
        bool FoundRoleForPermission(string role, CloudFileMemberPermissions permissions)
        {
            if (permissions != null)
            {
                if (role == OwnerKey)
                {
                    return permissions.IsOwner;
                }
                else if (role == ViewerKey)
                {
                    return permissions.IsViewer;
                }
                else if (role == EditorKey)
                {
                    return permissions.IsEditor;
                }
            }
            return false;
        }

		public string PreviewUrl
		{
			get
			{
				return _previewUrl;
			}
		}
    }

    /// <summary>
    /// Fixed answers, whatever the file: share allowed, view and edit not.
    /// </summary>
    public class DropboxExplicitSharePermissions : CloudFilePermissions
    {
        public override bool Share
        {
            get
            {
                return true;
            }
        }

        public override bool View
        {
            get
            {
                return false;
            }
        }

        public override bool Edit
        {
            get
            {
                return false;
            }
        }
    }
}
