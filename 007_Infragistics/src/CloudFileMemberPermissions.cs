/*
 * Holds one member's sharing rights on a cloud file: name, email, user id and external flag set at
 * construction, optional edit and view access links, a permission key, and three rights flags.
 * UpdatePermissions raises the flags by precedence. CloudFilePermissions stores these objects by
 * lowercased email and merges later updates into the stored instance through UpdatePermissions. No
 * member here ever sets a flag back to false, so rights only grow over an object's lifetime.
 */
namespace Infragistics
{
    public class CloudFileMemberPermissions
    {
        private string _email;
        private string _name;
        private string _userId;
        private string _permissionKey;
        private string _editAccessLink;
        private string _viewAccessLink;
        private bool _isOwner;
        private bool _isEditor;
        private bool _isViewer;
        private bool _isExternal;

        /// <summary>
        /// Leaves every string null and every flag false. An instance built this way has a null
        /// Email, so it must not be passed to CloudFilePermissions.SetMemberPermissions, which
        /// calls ToLower on Email.
        /// </summary>
        public CloudFileMemberPermissions()
        {
        }

        /// <summary>
        /// The identity fields are set before UpdatePermissions runs. A new object starts with all
        /// flags false, so the flags show only the highest flag passed. For example, isOwner false,
        /// isEditor true and isViewer false give IsEditor and IsViewer true and IsOwner false.
        /// removePermissionKey becomes PermissionKey.
        /// </summary>
        public CloudFileMemberPermissions(string email, string name, string userId, string removePermissionKey, bool isOwner, bool isEditor, bool isViewer, bool isExternal)
        {
            _email = email;
            _name = name;
            _userId = userId;
            _isExternal = isExternal;
            UpdatePermissions(removePermissionKey, isOwner, isEditor, isViewer);
        }

        /// <summary>
        /// Same as the constructor above, but also stores the two access links, which have no
        /// setter and are assigned only here.
        /// </summary>
        public CloudFileMemberPermissions(string email, string name, string userId, string removePermissionKey, bool isOwner, bool isEditor, bool isViewer, bool isExternal, string editAccessLink, string viewAccessLink)
        {
            _email = email;
            _name = name;
            _userId = userId;
            _isExternal = isExternal;
            _editAccessLink = editAccessLink;
            _viewAccessLink = viewAccessLink;
            UpdatePermissions(removePermissionKey, isOwner, isEditor, isViewer);
        }

        /// <summary>
        /// Applies rights by precedence: owner over editor over viewer, and only the highest flag
        /// passed takes effect. Owner forces editor and viewer on. Editor turns viewer on as well and
        /// leaves owner as it was. Viewer alone only sets viewer. With all three false the flags
        /// are left unchanged, so calling this can never revoke owner. The permission key is always
        /// replaced, even with null.
        /// </summary>
        public void UpdatePermissions(string removePermissionKey, bool isOwner, bool isEditor, bool isViewer)
        {
            if (isOwner)
            {
                // isOwner is always true inside this branch, so this always sets the owner flag.
                _isOwner = isOwner;
                _isEditor = true;
                _isViewer = true;
            }
            else if (isEditor)
            {
                _isEditor = true;
                _isViewer = true;
            }
            else if (isViewer)
            {
                _isViewer = true;
            }
            _permissionKey = removePermissionKey;
        }

        /// <summary>
        /// No constructor sets this, so it stays null until a caller assigns it.
        /// </summary>
        public string Identifier { get; set; }
        
        public string Email
        {
            get
            {
                return(_email);
            }
        }

        public string Name
        {
            get
            {
                return(_name);
            }
        }

        public string UserId
        {
            get
            {
                return(_userId);
            }
        }

        public bool IsExternal
        {
            get
            {
                return(_isExternal);
            }
        }

        public string PermissionKey
        {
            get
            {
                return(_permissionKey);
            }
        }

        public bool IsOwner
        {
            get
            {
                return(_isOwner);
            }
        }

        public bool IsEditor
        {
            get
            {
                return(_isEditor);
            }
        }

        public bool IsViewer
        {
            get
            {
                return(_isViewer);
            }
        }

        public string EditAccessLink
        {
            get
            {
                return(_editAccessLink);
            }
        }

        public string ViewAccessLink
        {
            get
            {
                return(_viewAccessLink);
            }
        }
    }
}
