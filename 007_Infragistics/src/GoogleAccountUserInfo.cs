namespace Infragistics
{
	/// <summary>
	/// GoogleAccountUserInfo
	/// </summary>
	public class GoogleAccountUserInfo : CloudAccountUserInfo
	{

        /// <summary>
        /// GoogleAccountUserInfo
        /// </summary>
        public GoogleAccountUserInfo() 
        {
        }

        /// <summary>
        /// GoogleAccountUserInfo
        /// </summary>
        /// <param name="response"></param>
        public GoogleAccountUserInfo(CPJSONObject response) : base(response)
        {
        }

        /// <summary>
        /// Returns the user's name
        /// </summary>
        public override string GetDisplayName()
		{
			return ResolveStringForKey("name");
		}

        /// <summary>
        /// Returns user's email
        /// </summary>
        public override string GetEmail()
		{
			return ResolveStringForKey("email");
		}

        /// <summary>
        /// Returns user's id
        /// </summary>
        public override string GetUserId()
		{
			// Google reports the user id as the "sub" claim rather than "id".
			return ResolveStringForKey("sub");
		}
	}
}
