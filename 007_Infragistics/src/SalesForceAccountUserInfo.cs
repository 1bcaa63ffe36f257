/*
 * Maps an account's display name, email and user id to the JSON keys "name", "email" and
 * "user_id", with no fallback keys.
 */
using System;

using Infragistics;

namespace Infragistics
{
	public class SalesForceAccountUserInfo : CloudAccountUserInfo
	{


		public SalesForceAccountUserInfo(CPJSONObject json)
			: base(json)
		{
		}

		public override String GetDisplayName()
		{
			return ResolveStringForKey("name");
		}
		public override String GetEmail()
		{
			return ResolveStringForKey("email");
		}
		public override String GetUserId()
		{
			return ResolveStringForKey("user_id");
		}
	}
}
