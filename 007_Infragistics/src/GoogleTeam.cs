/*
 * Google team whose identifier comes from "resourceName" and name from "formattedName". It has no
 * description, so Description is always null.
 */
namespace Infragistics
{
	public class GoogleTeam : CloudTeam
	{
        #region Fields
        
        #endregion

        #region Methods
        
        public GoogleTeam() 
		{
		}

		public GoogleTeam(CPJSONObject json) : base(json)
		{
		}

		#endregion

        #region Properties

        public override string Description
		{
			get { return null; }
		}

		public override string Identifier
		{
			get { return ResolveStringForKey("resourceName"); }
		}

		public override string Name
		{
			get { return ResolveStringForKey("formattedName"); }
		}

		/// <summary>
		/// Read from "memberCount" only; it is not derived from the inherited Members list.
		/// </summary>
		public int MemberCount
		{
			get { return ResolveIntegerForKey("memberCount"); }
		}

		public override CloudProviderType ProviderType
		{
			get { return CloudProviderType.Google; }
		}

		#endregion
	}
}
