/*
 * Maps display name, email and user id to the keys "name", "upn" and "sub", with no fallback keys.
 */
using System;

namespace Infragistics
{
	public class SharePointAccountUserInfo : CloudAccountUserInfo
	{
		
		
		public SharePointAccountUserInfo(CPJSONObject json) : base(json) { }

		public override String GetDisplayName()
		{
			return ResolveStringForKey("name");
		}
		public override String GetEmail()
		{
			return ResolveStringForKey("upn");
		}
		public override String GetUserId()
		{
			return ResolveStringForKey("sub");
		}

		private SharePointUser _sharePointUser;

		/// <summary>
		/// Built once from whatever ResolveJSONForKey returns for "sharePointUserInfo", then
		/// reused, so later changes to that key are not seen.
		/// </summary>
		public SharePointUser SharePointUser
		{
			get
			{
				if (_sharePointUser == null)
				{
					CPJSONObject data = ResolveJSONForKey("sharePointUserInfo");
					_sharePointUser = new SharePointUser(data);
				}
				return _sharePointUser;
			}
		}

	}
}
