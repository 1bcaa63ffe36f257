/*
 * Reads the "value" list of a OneDrive or SharePoint permissions reply and registers a member
 * entry for each direct grant, each listed identity and each invitation. It also picks out share
 * links for the user whose email and id were passed in. The Share, View and Edit answers come from
 * HasRole, which checks the stored member for that email, then for that user id, and finally
 * rescans the raw permission list through FindMyRole. Email comparisons lowercase both sides, so
 * the email passed in must not be null once any entry has a matching email field to compare.
 */
using System;

namespace Infragistics
{
    public class MicrosoftItemPermissions : CloudFilePermissions
    {
    private CPList _permissions;
        private string _email;
        private string _displayName;
        private string _userId;

    /// <summary>
    /// These role strings match what MicrosoftRoleUtility produces for Write and Read, plus
    /// "owner".
    /// </summary>
    private static readonly String OwnerKey = "owner";
    private static readonly String EditorKey = "write";
    private static readonly String ViewerKey = "read";

        private String _viewAccessLink;
    private String _editAccessLink;
    
    public MicrosoftItemPermissions(CPJSONObject json, string email, string displayName, string userId)
    {
    	_email = email;
        _displayName = displayName;
        _userId = userId;
        // With null JSON, _permissions stays null and the Permissions getter yields an empty list,
        // so no members are registered.
        if (json != null)
        {
            _permissions = json.ResolveListForKey("value");
            SetMembers();
        }
    }

        private void SetMembers() 
        {
        	
            for ( int i =0; i < Permissions.Count; i++ ) 
            {
                CPJSONObject json = CPJSONObject.CreateFromJSONObject(Permissions[ i ]);

                var id = json.ResolveStringForKey("id");
                String email = json.ResolveStringForKeyPath( new CPList{ "grantedTo", "user", "email" } );
                String displayName = json.ResolveStringForKeyPath( new CPList{ "grantedTo", "user", "displayName" } );
                String userId = json.ResolveStringForKeyPath( new CPList{ "grantedTo", "user", "id" } ) ;

                CPList members = json.ResolveListForKey("grantedToIdentities");
                String inviteEmail = json.ResolveStringForKeyPath(new CPList{ "invitation", "email" } );
                CPList roles = json.ResolveListForKey("roles");
                String linkType = json.ResolveStringForKeyPath(new CPList{ "link", "type" } );
                String accessLink = json.ResolveStringForKeyPath( new CPList{ "link", "webUrl" } );
                // Scope is read for each entry so that an anonymous link is remembered whichever
                // member branch applies.
                var scope = json.ResolveStringForKeyPath(new CPList{ "link", "scope" }); // anonymous || organization
                SearchForAnonymousLink( accessLink, linkType, scope );
                // A direct grant needs a permission id, a user email and at least one role; only
                // the first role is used, and no access links are stored for it.
                if ( !CPStringUtility.IsNullOrEmpty( id ) && !CPStringUtility.IsNullOrEmpty( email ) && roles != null && roles.Count > 0 )
            {
                        SetMemberInfo( email, displayName, userId, ( String ) roles[ 0 ], id, false, null, null );
                    }
                    else if ( members != null && members.Count > 0 && roles != null && roles.Count > 0 ) 
                    {
                        for ( int j = 0; j < members.Count; j++ ) 
                        {
                            CPJSONObject identity = CPJSONObject.CreateFromJSONObject( members[j] );
                            String memberEmail = identity.ResolveStringForKeyPath( new CPList{ "user", "email" });
                            String memberName = identity.ResolveStringForKeyPath( new CPList{ "user", "displayName" });
                            if ( !CPStringUtility.IsNullOrEmpty( memberEmail ) ) 
                            {
                                if ( !CPStringUtility.IsNullOrEmpty( id ) )
                                {
                        // For identity grants, the permission id is passed as both the member id
                        // and the permission id, and the one link is passed as both the edit and
                        // the view link.
                        SetMemberInfo( memberEmail, memberName, id, ( String ) roles[ 0 ], id, true, accessLink, accessLink );
                    }
                                // Only the identity matching the signed-in user's email records
                                // its link as this user's edit or view link.
                                if ( memberEmail.ToLower().Equals( _email.ToLower() ) )
                                {
                                   SetAccessLinks( accessLink, linkType, scope );
                                }
                    }
                }
                    } 
                    else if ( !CPStringUtility.IsNullOrEmpty( id ) && !CPStringUtility.IsNullOrEmpty( inviteEmail ) && roles != null && roles.Count > 0 ) 
                    {
                // An invitation has no user object, so the invite email serves as both email and
                // name, and the member id is null.
                SetMemberInfo( inviteEmail, inviteEmail, null, ( String ) roles[ 0 ], id, true, accessLink, accessLink );
                        // When the link has no type, the first role, such as "write" or "read",
                        // decides whether the link is stored as the edit or the view link.
                        SetAccessLinks( accessLink, linkType != null ? linkType : ( String ) roles[ 0 ], scope );
            }
        }
    }

        /// <summary>
        /// Scans the raw permissions for an entry that holds the role and names this user by user
        /// id, direct email or invite email, or that lists the user among its identities. A match
        /// on user id or email returns true at once, without storing links.
        /// </summary>
        public bool FindMyRole( String role ) 
        {
        for ( int i =0; i < Permissions.Count; i++ )
        {
                CPJSONObject json = CPJSONObject.CreateFromJSONObject(Permissions[ i ]);

                String email = json.ResolveStringForKeyPath( new CPList{ "grantedTo", "user", "email" } );
                String userId = json.ResolveStringForKeyPath( new CPList{ "grantedTo", "user", "id" } ) ;
                CPList members = json.ResolveListForKey("grantedToIdentities");
                String inviteEmail = json.ResolveStringForKeyPath(new CPList{ "invitation", "email" } );
                CPList roles = json.ResolveListForKey("roles");
                String linkType = json.ResolveStringForKeyPath(new CPList{ "link", "type"} );
                String accessLink = json.ResolveStringForKeyPath(new CPList{"link", "webUrl"} );
                String scope = json.ResolveStringForKeyPath(new CPList{"link", "scope"} );// anonymous || organization

                if ( roles != null && roles.Count > 0 && roles.Contains( role ) ) 
                {
                    // The && binds tighter than ||, so the id test means a non-empty userId equal
                    // to _userId, and the two email tests are separate alternatives.
                    if ( !CPStringUtility.IsNullOrEmpty( userId ) && userId == _userId || ( !CPStringUtility.IsNullOrEmpty( email ) && email.ToLower().Equals(_email.ToLower()) ) || ( !CPStringUtility.IsNullOrEmpty( inviteEmail ) && inviteEmail.ToLower().Equals(_email.ToLower()) )) 
                    {
                        return true;
                }
                    else if (members != null && members.Count > 0 ) 
                    {
                        for ( int j = 0; j < members.Count; j++ )
                        {
                            CPJSONObject member = CPJSONObject.CreateFromJSONObject(members[ j ]);
                            
                            String memberEmail = member.ResolveStringForKeyPath(new CPList{ "user", "email"});
                            if ( !CPStringUtility.IsNullOrEmpty( memberEmail) && memberEmail.ToLower().Equals( _email.ToLower() ) ) 
                            {
                                SetAccessLinks( accessLink, linkType, scope );
                    return true;
                }
            }
        }
                    else 
                    {
                        // An entry that holds the role with no matching user and no identity list
                        // still stores its link, but the scan carries on.
                        SetAccessLinks( accessLink, linkType, scope );
                    }
                }
            }
            return false;
        }
        
    /// <summary>
    /// Only the first link of each kind is kept: "edit" or "write" fills the edit link, and "view"
    /// or "read" fills the view link.
    /// </summary>
    private void SetAccessLinks(string accessLink, string linkType, string scope) 
    {
        if ( !CPStringUtility.IsNullOrEmpty( linkType ) && !CPStringUtility.IsNullOrEmpty( accessLink ) ) 
        {
                if ( linkType.Equals( "edit" ) || linkType.Equals( EditorKey ) )
        {
                    if ( CPStringUtility.IsNullOrEmpty( _editAccessLink ) )
        {
               _editAccessLink = accessLink;
        }
                }
            if (linkType.Equals("view")||linkType.Equals(ViewerKey)) 
            {
                if ( CPStringUtility.IsNullOrEmpty( _viewAccessLink ))
                {
                    _viewAccessLink = accessLink;
        }
            }
            }
        }
        
    private void SearchForAnonymousLink(string accessLink, string linkType, string scope) 
    {
            // Only a link whose scope is exactly "anonymous" is kept; a later anonymous link
            // replaces an earlier one.
            if ( !CPStringUtility.IsNullOrEmpty( linkType ) && !CPStringUtility.IsNullOrEmpty( accessLink ) && !CPStringUtility.IsNullOrEmpty( scope ) && scope.Equals( "anonymous" ) )
            {
                AnonymousLink = accessLink;
        }
    }            
        
        	public string AnonymousLink
        	{
            	get; set;
        }
        
        public override string ViewAccessLink
    {
            get
            {
                return _viewAccessLink;
            }
        }
        public override string EditAccessLink
    {
            get
            {
                return _editAccessLink;
            }
        }
        
        /// <summary>
        /// Maps a role to the flags (owner, editor, viewer): owner gets all three, write gets
        /// editor and viewer, read gets viewer only, and an unknown role adds nothing.
        /// </summary>
        private void SetMemberInfo( String email, String name, String id, String role, String permissionId, bool isExternal, String editAccessLink, String viewAccessLink ) 
            {
                
                
                // Roles other than the three keys register no member.
                if ( role == OwnerKey )
        {
                        SetMemberPermissions(new CloudFileMemberPermissions( email, name, id, permissionId, true, true, true, isExternal, editAccessLink, viewAccessLink ) );
                    }
            else if ( role == EditorKey )
        {
                        SetMemberPermissions(new CloudFileMemberPermissions( email, name, id, permissionId, false, true, false, isExternal, editAccessLink, viewAccessLink ) );
                    }
            else if ( role == ViewerKey )
        {
                        SetMemberPermissions(new CloudFileMemberPermissions( email, name, id, permissionId, false, false, true, isExternal, editAccessLink, viewAccessLink ) );
                }
            }

        public override bool Share 
    {
            get
            {
                // Only the owner role allows sharing.
                return HasRole(OwnerKey);
            }
        }

        public override bool View
    {
            get
            {
                // Any of the three roles allows viewing; an owner or editor doesn't need a
                // separate read grant.
                return HasRole(OwnerKey) || HasRole(EditorKey) || HasRole(ViewerKey);
            }
        }

        public override bool Edit
    {
            get
            {
                return HasRole(OwnerKey) || HasRole(EditorKey);
            }
        }
        
    private bool HasRole( String role ) 
    {
            // The member stored for the email is checked first, then the one stored for the user
            // id, and the raw permissions scan comes last.
            CloudFileMemberPermissions permissions = ResolveMemberForEmail( _email );
        if ( FoundRoleForPermission( role, permissions ) )
        {
        	return true;
        }
            permissions = ResolveMemberForUserId( _userId );
            if ( FoundRoleForPermission( role, permissions ) )
        {
        	return true;
        }
        
        	// search for myRole via email of logged in User;
        	bool found = FindMyRole( role );
        	if ( found ) 
        	{
                return true;
            }
        return false;
    }
    
    private bool FoundRoleForPermission( String role, CloudFileMemberPermissions permissions )
    {
        	if ( permissions != null )
            {
                // Each role key reads only its own flag, and an unknown role or a missing member
                // gives false.
                if ( role == OwnerKey ) 
                {
                    return permissions.IsOwner;
                } 
                else if ( role == ViewerKey )
                { 
                    return permissions.IsViewer;
                } 
                else if ( role == EditorKey )
                { 
                    return permissions.IsEditor;
                }
            }
            return false;
    }

        public CPList Permissions
        {
            get
            {
                // Created on first access, so callers always get a list, even when no JSON was
                // given.
                if ( _permissions == null )
                {
                    _permissions = new CPList();        
                }
                return _permissions;
            }
        }

    }
}
