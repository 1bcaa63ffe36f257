/*
 * Microsoft team whose Identifier, Name and Description come straight from the "id", "displayName"
 * and "description" keys, with ProviderType fixed to Microsoft.
 */
namespace Infragistics
{
	public class MicrosoftTeam : CloudTeam
	{
	    #region Fields

		#endregion

		#region Methods

		public MicrosoftTeam() 
		{
		}

		public MicrosoftTeam(CPJSONObject json) : base(json)
		{
		}

		#endregion

		#region Properties

		public override string Identifier
		{
			get { return ResolveStringForKey("id"); }
		}

		public override string Name
		{
			get { return ResolveStringForKey("displayName"); }
		}

		public override string Description
		{
			get { return ResolveStringForKey("description"); }
		}

		public override CloudProviderType ProviderType
		{
			get { return CloudProviderType.Microsoft; }
		}

		#endregion
	}
}
