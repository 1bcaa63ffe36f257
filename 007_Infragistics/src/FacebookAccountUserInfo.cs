namespace Infragistics
{
	/// <summary>
	/// FacebookAccountUserInfo
	/// </summary>
	public class FacebookAccountUserInfo : CloudAccountUserInfo
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="json"></param>
		public FacebookAccountUserInfo(CPJSONObject json) : base(json)
		{
		}

		/// <summary>
		/// Returns the user's name
		/// </summary>
		/// <returns></returns>
		public override string GetDisplayName()
		{
			// Facebook user info exposes the name under "name" and the id under "id".
			return ResolveStringForKey("name");
		}
		/// <summary>
		/// Returns user's id
		/// </summary>
		/// <returns></returns>
		public override string GetUserId()
		{
			return ResolveStringForKey("id");
		}
	}
}
