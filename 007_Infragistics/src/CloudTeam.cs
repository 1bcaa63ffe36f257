/*
 * Abstract team read from a JSON backing store, where each provider subclass maps Identifier,
 * Name, Description and ProviderType onto its own keys while the member list and import flag sit
 * under shared keys. ReplaceMember and RemoveMember edit the "members" list by matching
 * CloudTeamMember.Identifier, then write the list back through the Members setter.
 */
namespace Infragistics
{
    public abstract class CloudTeam : BackingStoreObjectBase
    {
        #region Methods

        public CloudTeam()
        {
        }

        public CloudTeam(CPJSONObject json) : base(json)
        {
        }

        #endregion

        #region Properties

        public abstract string Identifier { get; }

        public abstract string Name { get; }

        public abstract string Description { get; }

        public abstract CloudProviderType ProviderType { get; }

        public virtual string ProviderId
        {
            get { return ResolveStringForKey("providerId"); }
        }

        public CPList Members
        {
            get { return ResolveListForKey("members"); }
            set { SetValueForKey("members", value); }
        }

        public bool Imported
        {
            get { return ResolveBoolForKey("imported"); }
            set { SetValueForKey("imported", value); }
        }

        /// <summary>
        /// Every entry whose Identifier equals the given member's is swapped in place, so
        /// duplicates are all replaced. With no match the list is written back unchanged. Each
        /// entry must be a CloudTeamMember or the cast throws.
        /// </summary>
        public void ReplaceMember(CloudTeamMember member)
        {
            CPList members = this.Members;
            int count = members.Count;
            for (int i = 0; i < count; i++)
            {
                if (((CloudTeamMember) members[i]).Identifier == member.Identifier)
                {
                    members[i] = member;
                }
            }

            // Reassigning stores the list through SetValueForKey, whether or not the resolved list
            // was a copy.
            this.Members = members;
        }

        /// <summary>
        /// Builds a new list of the entries with a different Identifier, so every match is dropped:
        /// members A, B, A minus A leaves B.
        /// </summary>
        public void RemoveMember(CloudTeamMember member)
        {
            CPList members = this.Members;
            int count = members.Count;
            CPList list = new CPList();
            for (int i = 0; i < count; i++)
            {
                if (((CloudTeamMember) members[i]).Identifier != member.Identifier)
                {
                    list.Add(members[i]);
                }
            }

            this.Members = list;
        }

        #endregion
    }
}
