/*
 * Exposes decoded JWT claims as account user info: the claim JSON seeds the base class, the user
 * id is the sub claim, and the email falls back from email to unique_name, then null.
 */
using System.Net.Http;
using System.Net.Http.Headers;
namespace Infragistics
{
	public
		class CloudAccountUserInfoFromJWT: CloudAccountUserInfo
	{
		private readonly JWTDecoder jwt;

		public CloudAccountUserInfoFromJWT(JWTDecoder jwt): base(jwt.Json)
		{
			this.jwt = jwt;
		}

		public
			override

			string GetUserId()
		{
			return jwt.Sub;
		}

		public
			override

			string GetEmail()
		{
			string res = jwt.Email;
			if (res != null)
			{
				return res;
			}
			res = jwt.UniqueName;
			if (res != null)
			{
				return res;
			}
			return null;
		}
	}

}
