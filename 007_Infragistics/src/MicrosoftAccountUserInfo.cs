/*
 * Reads a Microsoft account's fields from the wrapped JSON, falling back to "userPrincipalName"
 * for the display name when it is null or empty. The two-string constructor writes the id and mail
 * keys into a new empty object.
 */
using System;

namespace Infragistics
{
	public class MicrosoftAccountUserInfo : CloudAccountUserInfo
	{
		private static readonly string EMAIL = "mail";
		private static readonly string USER_ID = "id";

		public MicrosoftAccountUserInfo(CPJSONObject json)
			: base(json)
		{

		}

		public MicrosoftAccountUserInfo(String userId, String email)
			: this(new CPJSONObject())
		{
			SetValueForKey(USER_ID, userId);
			SetValueForKey(EMAIL, email);
		}

		public override string GetDisplayName()
		{
			String name = ResolveStringForKey("displayName");
			if (name != null && name.Length > 0)
			{
				return name;
			}
			return ResolveStringForKey("userPrincipalName");
		}
		public override string GetEmail()
		{
			// Unlike the display name, an empty mail string is returned as is; only null falls
			// back.
			String email = ResolveStringForKey(EMAIL);
			if (email != null)
			{
				return email;
			}
			return ResolveStringForKey("userPrincipalName");
		}
		public override string GetUserId()
		{
			return ResolveStringForKey(USER_ID);
		}
	}
}
