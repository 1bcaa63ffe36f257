/*
 * Holds one SharePoint member's access entry. The base receives the email, name, id, login,
 * owner/editor/viewer flags and access links. This type adds the numeric role and, for members
 * reached through a sharing link, the link's share id, invitee id, link kind and principal type.
 */
namespace Infragistics
{
    public class SPCloudFileMemberPermissions : CloudFileMemberPermissions
    {
        public SPCloudFileMemberPermissions(int role, string email, string name, string id, string loginName, bool isOwner, bool isEditor, bool isViewer, bool isExternal, string editAccessLink, string viewAccessLink) : base(email, name, id, loginName, isOwner, isEditor, isViewer, isExternal, editAccessLink, viewAccessLink) {
            this.Role = role;
            this.LoginName = loginName;
        }

        /// <summary>
        /// Called on link invitees after construction and before the member is stored, so the
        /// stored entry already carries these values.
        /// </summary>
        public void AddExternalUserInfo(string shareId, int id, int linkKind, int principalType)
        {
            this.ShareId = shareId;
            this.Id = id;
            this.LinkKind = linkKind;
            this.PrincipalType = principalType;
        }

        public int Role { get; private set; }
        public string ShareId { get; private set; }
        public int Id { get; private set; }
        public string LoginName { get; private set; }
        public int LinkKind { get; private set; }
        public int PrincipalType { get; private set; }
    }
}
