/*
 * Works out whether the current user may view, edit or share a Box item from three sources: the
 * item's own role field, its shared link permissions, and a table of members. The constructor
 * records the owner and SetCollaborationMember adds each collaborator, both through SetMemberInfo,
 * which maps the owner, viewer and editor roles to CloudFileMemberPermissions. The View, Edit and
 * Share getters look the current user up in that table by email and then by user id, so members
 * should be added before these flags are read.
 */
namespace Infragistics
{
    public class BoxFilePermissions : CloudFilePermissions
    {
        private readonly string _userId;
        private CPJSONObject _permissions;
        private CPJSONObject _owner;
        private string _email;
        private string _role;
        private const string OwnerKey = "owner";
        private const string EditorKey = "editor";
        private const string ViewerKey = "viewer";
        public BoxFilePermissions (CPJSONObject json, string userId, string email)
        {
            // With null json every field stays null, so the flags can only come from members added
            // later. Because _email and _userId also stay null, the lookups in HasRole then run
            // with null keys.
            if (json != null)
            {
                var sharedLink = json.ResolveJSONForKey("shared_link");
                _permissions = sharedLink != null ? sharedLink.ResolveJSONForKey("permissions") : null;
                _owner = json.ResolveJSONForKey("owned_by");
                _role = json.ResolveStringForKey("role");
                _userId = userId;
                _email = email;

                if (_owner != null)
                {
                    var login = _owner.ResolveStringForKey("login");
                    var name = _owner.ResolveStringForKey("name");
                    // The owner is recorded only when both login and name are present, and its id
                    // is passed both as member id and as collaborator id.
                    if (login != null && name != null)
                    {
                        SetMemberInfo(login, name, _owner.ResolveStringForKey("id"), OwnerKey, _owner.ResolveStringForKey("id"));    
                    }
                }
            }
        }
        public void SetCollaborationMember(BoxFileCollaborationPermissions collaboration)
        {
            var id = collaboration.ResolveStringForKey("id");
            var role = collaboration.ResolveStringForKeyPath(new CPList{"role"});

            if(role != null && id != null)
            {
                var inviteEmail = collaboration.ResolveStringForKeyPath(new CPList { "invite_email" });
                // A pending invitation carries only an email, so the email doubles as the name and
                // the collaboration id doubles as the member id.
                if (inviteEmail != null)
                {
                    SetMemberInfo(inviteEmail, inviteEmail, id, role, id);
                }
                else
                {
                    var userId = collaboration.UserId;
                    var name = collaboration.UserName;
                    var email = collaboration.Login;

                    if (userId != null && name != null && email != null)
                    {
                        SetMemberInfo(email, name, userId, role, id);
                    }
                }
            }
        }
        private void SetMemberInfo(string email, string name, string id, string role, string collaboratorId)
        {
            // Roles other than owner, viewer and editor, such as co-owner or previewer, add no
            // member entry at all.
            if (role == OwnerKey)
            {
                SetMemberPermissions(new CloudFileMemberPermissions(email, name, id, collaboratorId, true, true, true, false));
            }
            else if(role == ViewerKey)
            {
                SetMemberPermissions(new CloudFileMemberPermissions(email, name, id, collaboratorId, false, false, true, false));
            }
            else if(role == EditorKey)
            {
                SetMemberPermissions(new CloudFileMemberPermissions(email, name, id, collaboratorId, false, true, false, false));
            }
        }
        public override bool View {
            get {
                // The editor role implies View, and Share implies View here, as it does Edit.
                return (_role != null && (_role == ViewerKey || _role == EditorKey)) || Share || _permissions != null && _permissions.ResolveBoolForKey("can_preview") || HasRole(ViewerKey); }
        }
        public override bool Edit {
            get {
                // The shared link's can_download permission counts as Edit, and Share also implies
                // Edit.
                return (_role != null && _role == EditorKey) || Share || _permissions != null && _permissions.ResolveBoolForKey("can_download") || HasRole(EditorKey); }
        }
        public override bool Share {
            // Ownership is detected by role, by comparing the owned_by id with the current user's
            // id, or by an owner entry in the member table.
            get { return (_role != null && _role == OwnerKey) || (_owner != null && _owner.ResolveStringForKey("id") == _userId) || HasRole (OwnerKey); }
        }
        private bool HasRole(string role)
        {
            // A match by email wins; the user-id lookup runs only when the email lookup finds no
            // member with the asked role.
            var permissions = ResolveMemberForEmail(_email);
            if (FoundRoleForPermission(role, permissions))
                return true;

            permissions = ResolveMemberForUserId(_userId);
            return FoundRoleForPermission(role, permissions);
        }
        private bool FoundRoleForPermission(string role, CloudFileMemberPermissions permissions)
        {
            if (permissions != null)
            {
                if (role == OwnerKey)
                    return permissions.IsOwner;
                if (role == ViewerKey)
                    return permissions.IsViewer;
                if (role == EditorKey)
                    return permissions.IsEditor;
            }
            return false;
        }
    }
}
