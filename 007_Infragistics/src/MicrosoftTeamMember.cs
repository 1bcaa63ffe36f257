/*
 * Microsoft team member read from "id", "displayName" and a fallback chain of email keys.
 */
namespace Infragistics
{
	public class MicrosoftTeamMember : CloudTeamMember
    {
        #region Methods

        public MicrosoftTeamMember() 
		{
		}

		public MicrosoftTeamMember(CPJSONObject json) : base(json)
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

		public override string Email
		{
			get
			{
				// Tries "mail", then "mailNickname", then "userPrincipalName", passing each
				// fallback through FixExternalMails. A found fallback is stored under "mail", so
				// later reads return it at once.
				string email = ResolveStringForKey("mail");
				if (email != null)
				{
					return email;
				}
				if (email == null)
				{
					email = ResolveStringForKey("mailNickname");
					email = FixExternalMails(email);
				}
				if (email == null)
				{
					email = ResolveStringForKey("userPrincipalName");
					email = FixExternalMails(email);
				}
				if (email != null)
				{
					SetValueForKey("mail", email);
				}

				return email;
			}
		}
		#endregion

		#region Private methods

		private string FixExternalMails(string mail)
		{
			if (mail == null)
			{
				return null;
			}

			// A "#EXT#" marker after index 0 trims the string there and turns every "_" into "@":
			// "a_b#EXT#x" becomes "a@b". A marker at index 0, or no marker, leaves the string
			// unchanged.
			var externalMark = mail.IndexOf("#EXT#");
			if (externalMark > 0)
			{
				mail = mail.Substring(0, externalMark);
				mail = mail.Replace("_", "@");
			}
			return mail;
		}
		#endregion
	}
}
