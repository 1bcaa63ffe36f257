/*
 * Keeps the member permissions for one cloud file in a dictionary keyed by lowercased email, and
 * builds on ActivityTrackingBackingStore by overriding its factory hooks so that new stores are
 * CloudFilePermissions. SetMemberPermissions adds or merges members. Lookups go by email through
 * the key, or by user id through a full scan, and RemoveMember drops a member. The member
 * dictionary always starts empty, and the JSON passed in reaches only the base class.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Infragistics
{
    public class CloudFilePermissions : ActivityTrackingBackingStore
    {
        /// <summary>
        /// Maps a lowercased email to its CloudFileMemberPermissions. Every method lowercases
        /// before touching it, so email matching ignores case.
        /// </summary>
        private CPDictionary _allMembers;

        public CloudFilePermissions() : this(null)
        {
        }

        public CloudFilePermissions(CPJSONObject json) : base(null, json)
        {
            _allMembers = new CPDictionary();
        }

        protected override ActivityTrackingBackingStore CreateNewBackingStoreObject(CPJSONObject json)
        {
            return(new CloudFilePermissions(json));
        }

        protected override ActivityTrackingBackingStore CreateNewBackingStoreObjectWithId(string identifier)
        {
            CloudFilePermissions result = new CloudFilePermissions();
            
            result.Identifier = identifier;
            return(result);
        }

        /// <summary>
        /// This class always answers false for Share, View and Edit. They are virtual, so a derived
        /// type can return other values.
        /// </summary>
        public virtual bool Share
        {
            get
            {
                return(false);
            }
        }

        public virtual bool View
        {
            get
            {
                return(false);
            }
        }

        public virtual bool Edit
        {
            get
            {
                return(false);
            }
        }

        public CPDictionary GetMembers
        {
            get
            {
                return(_allMembers);
            }
        }

        public CloudFileMemberPermissions ResolveMemberForEmail(string email)
        {
            if (email != null && NativeDictionaryUtility.ContainsKey(_allMembers, email.ToLower()))
            {
                return((CloudFileMemberPermissions)_allMembers[email.ToLower()]);
            }
            return(null);
        }

        /// <summary>
        /// Walks every key and compares UserId with string equality, which is case-sensitive. The
        /// first match in key order wins, and a null userId returns null without scanning.
        /// </summary>
        public CloudFileMemberPermissions ResolveMemberForUserId(string userId)
        {
            if (userId != null)
            {
                CPList allKeys = NativeDictionaryUtility.GetKeys(_allMembers);
                {
                    int itemCount = allKeys.Count;

                    for (int i = 0; i < itemCount; i++)
                    {
                        string key = (string)allKeys[i];

                        if (NativeDictionaryUtility.ContainsKey(_allMembers, key))
                        {
                            CloudFileMemberPermissions perms = (CloudFileMemberPermissions)_allMembers[key];

                            if (perms.UserId == userId)
                            {
                                return(perms);
                            }
                        }
                    }
                }
            }
            return(null);
        }

        /// <summary>
        /// permissions and its Email must not be null. For a new email, the passed object itself is
        /// stored. For a known email, the stored object keeps its name, user id, links and external
        /// flag and can only gain rights. For example, a stored viewer updated with an editor
        /// record becomes editor and viewer, while a stored owner stays owner even when the update
        /// carries only viewer. Its permission key is always replaced.
        /// </summary>
        public void SetMemberPermissions(CloudFileMemberPermissions permissions)
        {
            string key = permissions.Email.ToLower();
            
            if (NativeDictionaryUtility.ContainsKey(_allMembers, key))
            {
                CloudFileMemberPermissions existing = (CloudFileMemberPermissions)_allMembers[key];
                existing.UpdatePermissions(permissions.PermissionKey, permissions.IsOwner, permissions.IsEditor, permissions.IsViewer);
                permissions = existing;
            }
            _allMembers[key] = permissions;
        }

        /// <summary>
        /// email must not be null, because ToLower is called on it. An unknown email is ignored.
        /// </summary>
        public void RemoveMember(string email)
        {
            if (NativeDictionaryUtility.ContainsKey(_allMembers, email.ToLower()))
            {
                NativeDictionaryUtility.RemoveValue(_allMembers, email.ToLower());
            }
        }

        public virtual string ViewAccessLink { get; set; }
        
        public virtual string EditAccessLink { get; set; }
    }
}
