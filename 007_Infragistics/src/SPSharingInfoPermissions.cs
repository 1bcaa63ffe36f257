/*
 * Builds the permission list for one file from a SharePoint sharing-information JSON object and
 * answers view, edit and share questions for the current user. The constructor stores the current
 * user's entry from currentRole, then SetMembers walks four sources in turn: user principals,
 * invitees of sharing links, uniquely permissioned users and successful invitations.
 * CreateMemberPermissions turns each entry into an SPCloudFileMemberPermissions. While walking
 * links and invitations it also records the first edit and view link that belongs to the current
 * user's email. View, Edit and Share look the current user up in the members held by the base
 * class, first by email and then by user id.
 */
using System;

namespace Infragistics
{
    public class SPSharingInfoPermissions : CloudFilePermissions
    {
        /// <summary>
        /// Raw sharing-information object read by SetMembers; when it is null the constructor
        /// stores no members at all.
        /// </summary>
        CPJSONObject _sharingInformation;
        /// <summary>
        /// Current user's email, compared case-insensitively with invitee emails and used first by
        /// HasRole.
        /// </summary>
        string _email;
        /// <summary>
        /// Second lookup key for HasRole when the email entry does not grant the right.
        /// </summary>
        string _userId;
        /// <summary>
        /// The view and edit links below are filled only while still empty, by the first link or
        /// invitation whose email matches _email; they stay null if none matches.
        /// </summary>
        string _viewAccessLink;
        string _editAccessLink;

        public SPSharingInfoPermissions(CPJSONObject json, string email, string name, string userId) : base()
        {
            _sharingInformation = json;
            _email = email;
            _userId = userId;
            
            if (_sharingInformation != null)
            {
                // The current user's own role is stored first, with the email doubling as login
                // and isExternal true; a role outside 1..3 stores nothing.
                int role = _sharingInformation.ResolveIntegerForKey("currentRole");
                CreateMemberPermissions(role, email, name, userId, email, false, null, null, true);
                
                SetMembers();
            }
        }

        /// <summary>
        /// Runs only from the constructor, after _email and _userId are set, because the link and
        /// invitation steps compare emails with _email.
        /// </summary>
        void SetMembers()
        {
            //
            // GET THE PRINCIPALS
            //

            CPList principals = _sharingInformation.ResolveListForKeyPath(new CPList{
                "permissionsInformation", 
                "principals"
            });

            // Each principal's identity is read from its nested principal object, but its role
            // comes from the entry's top level.
            for (int i = 0; i < principals.Count; i++)
            {
                CPJSONObject JsonObj = CPJSONObject.CreateFromJSONObject(principals[i]);
                string email = JsonObj.ResolveStringForKeyPath(new CPList
                {
                    "principal", 
                    "email"
                });
                string name = JsonObj.ResolveStringForKeyPath(new CPList
                {
                    "principal", 
                    "name"
                });
                string userId = JsonObj.ResolveStringForKeyPath(new CPList
                {
                    "principal", 
                    "userId"
                });
                string login = JsonObj.ResolveStringForKeyPath(new CPList
                {
                    "principal", 
                    "loginName"
                });
                int principalType = JsonObj.ResolveIntegerForKeyPath(new CPList
                {
                    "principal",
                    "principalType",
                });

                int role = JsonObj.ResolveIntegerForKey("role");

                //Only user principals count; links shared with anyone are left out.  We want links shared with specific users.
                if (!CPStringUtility.IsNullOrEmpty(email) && !CPStringUtility.IsNullOrEmpty(login) && principalType == (int)SPPrincipalType.User)
                {
                    // Stored at once (update true) with the principal's own role, so role 2 gives
                    // an editor entry and role 0 is dropped.
                    CreateMemberPermissions(role, email, name, userId, login, false, null, null, true);
                }
            }

            //
            // GET THE LINKS
            //

            CPList links = _sharingInformation.ResolveListForKeyPath(new CPList{
                "permissionsInformation", 
                "links"
            });

            // Each link carries its Url, edit flag, share id and link kind in linkDetails; every
            // invitee of the link becomes a separate member.
            for (int i = 0; i < links.Count; i++)
            {
                CPJSONObject jsonObj = CPJSONObject.CreateFromJSONObject(links[i]);
                CPJSONObject details = jsonObj.ResolveJSONForKey("linkDetails");

                CPList linkInvitations = details.ResolveListForKey("Invitations");
                bool isEditLink = details.ResolveBoolForKey("IsEditLink");
                string link = details.ResolveStringForKey("Url");
                string shareId = details.ResolveStringForKey("ShareId");
                int linkKind = details.ResolveIntegerForKey("LinkKind");

                for (int j = 0; j < linkInvitations.Count; j++)
                {

                    CPJSONObject Invite = CPJSONObject.CreateFromJSONObject(linkInvitations[j]);
                    CPJSONObject invitee = Invite.ResolveJSONForKey("invitee");

                    // Invitations without an invitee object, or on a link without a share id, are
                    // skipped.
                    if (invitee != null && !CPStringUtility.IsNullOrEmpty(shareId))
                    {
                        string email = invitee.ResolveStringForKey("email");
                        string name = invitee.ResolveStringForKey("name");
                        string login = invitee.ResolveStringForKey("loginName");
                        int id = invitee.ResolveIntegerForKey("id");
                        int principalType = invitee.ResolveIntegerForKey("principalType");

                        if (!CPStringUtility.IsNullOrEmpty(email))
                        {
                            string loginName = !CPStringUtility.IsNullOrEmpty(login) ? login : email;

                            // An edit link yields an Editor member carrying the link as its edit
                            // link; a view link yields a Viewer member carrying it as its view
                            // link. Both are external and get no user id.
                            if (isEditLink)
                            {
                                if (CPStringUtility.IsNullOrEmpty(_editAccessLink) && email.ToLower().Equals(_email.ToLower()))
                                {
                                    _editAccessLink = link;
                                }
                                // update is false here, so the member is stored only after
                                // AddExternalUserInfo has added the share id and link kind.
                                SPCloudFileMemberPermissions member = CreateMemberPermissions((int)LocalSPSharePointMemberRole.Editor, email, name, null, loginName, true, link, null, false);
                                
                                if (member != null)
                                {
                                    member.AddExternalUserInfo(shareId, id, linkKind, principalType);
                                    
                                    SetMemberPermissions(member);
                                }
                            }
                            else
                            {
                                if (CPStringUtility.IsNullOrEmpty(_viewAccessLink) && email.ToLower().Equals(_email.ToLower()))
                                {
                                    _viewAccessLink = link;
                                }
               
                                SPCloudFileMemberPermissions member = CreateMemberPermissions((int)LocalSPSharePointMemberRole.Viewer, email, name, null, loginName, true, null, link, false);
                                
                                if (member != null)
                                {
                                    member.AddExternalUserInfo(shareId, id, linkKind, principalType);
                                    
                                    SetMemberPermissions(member);
                                }
                            }
                        }
                    }
                }
            }

            //
            // GET UNIQUE USERS
            //

            CPList uniquePermissions = _sharingInformation.ResolveListForKey("UniquelyPermissionedUsers");

            // Every uniquely permissioned user becomes a Viewer entry with its Id as user id and
            // its Email as login. It is stored even when Email is empty.
            for (int i = 0; i < uniquePermissions.Count; i++)
            {

                CPJSONObject JsonObj = CPJSONObject.CreateFromJSONObject(uniquePermissions[i]);
                
                string email = JsonObj.ResolveStringForKey("Email");
                string name = JsonObj.ResolveStringForKey("DisplayName");
                string userId = JsonObj.ResolveStringForKey("Id");
                
                CreateMemberPermissions((int)LocalSPSharePointMemberRole.Viewer, email, name, userId, email, false, null, null, true);
            }

            //
            // GET INVITATIONS
            //
            
            CPList invitations = _sharingInformation.ResolveListForKey("InvitedUsers");

            for (int i = 0; i < invitations.Count; i++)
            {
                CPJSONObject JsonObj = CPJSONObject.CreateFromJSONObject(invitations[i]);
                
                //Only count this as being shared if it was definitively successful
                if (JsonObj.ResolveBoolForKey("Succeeded"))
                {
                    string email = JsonObj.ResolveStringForKey("Email");
                    
                    // Only the current user's own invitation counts; invitations for other emails
                    // are neither stored nor used for links.
                    if (!CPStringUtility.IsNullOrEmpty(email) && email.ToLower().Equals(_email.ToLower()))
                    {
                        string inviteLink = JsonObj.ResolveStringForKey("InvitationLink");
                        
                        // The invitation link fills _editAccessLink only if the links step found
                        // no matching edit link, so a link from linkDetails takes precedence.
                        if (!CPStringUtility.IsNullOrEmpty(inviteLink) && CPStringUtility.IsNullOrEmpty(_editAccessLink))
                        {
                            _editAccessLink = inviteLink;
                        }
                         
                        // Stored as a Viewer with the email as name, id and login, the invitation
                        // link as edit link and isExternal true.
                        CreateMemberPermissions((int)LocalSPSharePointMemberRole.Viewer, email, email, email, email, true, inviteLink, null, true);
                    }
                }
            }
        }

        /// <summary>
        /// Maps a role number to owner, editor and viewer flags: Viewer to view only, Editor to
        /// edit and view, Owner to all three. Any other role returns null and nothing is stored.
        /// </summary>
        SPCloudFileMemberPermissions CreateMemberPermissions(int role, string email, string name, string id, string login, bool isExternal, string editAccessLink, string viewAccessLink, bool update)
        {
            SPCloudFileMemberPermissions member = null;
            if (role == (int)LocalSPSharePointMemberRole.Viewer)
            {
                member = new SPCloudFileMemberPermissions(role, email, name, id, login, false, false, true, isExternal, editAccessLink, viewAccessLink);
            }
            else if (role == (int)LocalSPSharePointMemberRole.Editor)
            {
                // For Editor only the editor flag is set; isOwner and isViewer stay false.
                member = new SPCloudFileMemberPermissions(role, email, name, id, login, false, true, false, isExternal, editAccessLink, viewAccessLink);
            }
            else if (role == (int)LocalSPSharePointMemberRole.Owner)
            {
                member = new SPCloudFileMemberPermissions(role, email, name, id, login, true, true, true, isExternal, editAccessLink, viewAccessLink);
            }

            // With update false the caller stores the member itself; a null member, from an
            // unknown role, is never stored.
            if (update && member != null) {
                SetMemberPermissions(member);
            }

            return member;
        }

        public override string ViewAccessLink
        {
            get { return this._viewAccessLink; }
        }

        public override string EditAccessLink
        {
            get { return this._editAccessLink; }
        }

        public override bool Share
        {
            // Share is true for an owner or an editor. An Owner entry also sets the editor flag,
            // so the EditListItems check alone covers both.
            get { return this.HasRole(PermissionKind.ManagePermissions) || this.HasRole(PermissionKind.EditListItems); }
        }

        public override bool View
        {
            // True only if the matched entry has the viewer flag, which the Viewer and Owner roles
            // set.
            get { return this.HasRole(PermissionKind.ViewListItems); }
        }

        public override bool Edit
        {
            // True only if the matched entry has the editor flag, which the Editor and Owner roles
            // set.
            get { return this.HasRole(PermissionKind.EditListItems); }
        }

        bool HasRole(PermissionKind role)
        {
            // The email entry is tried first. If it is missing or lacks the flag, the user id
            // entry gets a second chance, so a matching id can grant a right the email entry did
            // not.
            SPCloudFileMemberPermissions permissions = (SPCloudFileMemberPermissions)this.ResolveMemberForEmail(this._email);
            
            if (this.FoundRoleForPermission(role, permissions))
            {
                return true;
            }
            
            permissions = (SPCloudFileMemberPermissions)this.ResolveMemberForUserId(this._userId);
            
            return this.FoundRoleForPermission(role, permissions);
        }

        /// <summary>
        /// Maps a permission kind to one flag; a null entry or any other kind returns false.
        /// </summary>
        bool FoundRoleForPermission(PermissionKind role, SPCloudFileMemberPermissions permissions)
        {
            if (permissions != null)
            {
                // ManagePermissions returns the owner flag here.
                if (role == PermissionKind.ManagePermissions)
                {
                    return permissions.IsOwner;
                }
                
                if (role == PermissionKind.ViewListItems)
                {
                    return permissions.IsViewer;
                }
                
                if (role == PermissionKind.EditListItems)
                {
                    return permissions.IsEditor;
                }
            }

            return false;
        }

        /// <summary>
        /// Role numbers compared with the JSON role values: 1 Viewer, 2 Editor, 3 Owner; None or
        /// any other number stores nothing.
        /// </summary>
        enum LocalSPSharePointMemberRole
        {
            None = 0,
            Viewer = 1,
            Editor = 2,
            Owner = 3
        };
    }
}
