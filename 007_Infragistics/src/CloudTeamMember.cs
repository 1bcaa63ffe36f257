/*
 * Abstract team member whose provider subclasses map Identifier, Name and Email onto their own
 * JSON keys; CloudTeam matches members by Identifier when replacing or removing them.
 */
namespace Infragistics
{
    public abstract class CloudTeamMember : BackingStoreObjectBase
    {
        #region Methods

        public CloudTeamMember()
        {
        }

        public CloudTeamMember(CPJSONObject json) : base(json)
        {
        }

        #endregion

        #region Properties

        public abstract string Identifier { get; }

        public abstract string Name { get; }

        public abstract string Email { get; }

        public virtual string ProviderId
        {
            get { return ResolveStringForKey("providerId"); }
        }

        #endregion
    }
}
