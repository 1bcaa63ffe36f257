/*
 * Reads one Box collaboration entry and turns its role string into the View, Edit and Share flags
 * of CloudFilePermissions. It also exposes the collaborating user's id, name and login from the
 * nested accessible_by object.
 */
namespace Infragistics
{
    public class BoxFileCollaborationPermissions : CloudFilePermissions
    {
        private CPList idPath;
        private CPList namePath;
        private CPList loginPath;
        private string _role;
        
        public BoxFileCollaborationPermissions(CPJSONObject json):base(json)
        {
            // Each key path walks into the nested accessible_by object, so this one reads
            // accessible_by then id.
            idPath = new CPList { "accessible_by", "id" };
            namePath = new CPList { "accessible_by", "name" };
            loginPath = new CPList { "accessible_by", "login" };
        }
        public override bool Share {
            get {
                // Share is granted exactly when Edit is, so every role counted as editing also
                // allows sharing, and View in turn includes both.
                return Edit; }
        }
        public override bool View {
            get {
                return Edit || Role == "viewer" || Role == "previewer" || Role == "previewer uploader"; }
        }
        public override bool Edit {
            get {
                return Role == "editor" || Role == "owner" || Role == "co-owner" || Role == "viewer uploader"; }
        }
        public string Role {
            get {
                // The role is cached after the first lookup; a missing role stays null and is
                // looked up again on each read.
                if (_role == null) {
                    _role = ResolveStringForKey ("role");
                }
                return _role; }
        }
        public string UserId {
            get {
                return ResolveStringForKeyPath(idPath);
            }
        }
        public string UserName {
            get {
                return ResolveStringForKeyPath(namePath);
            }
        }
        public string Login {
            get {
                return ResolveStringForKeyPath(loginPath);
            }
        }
    }
}
