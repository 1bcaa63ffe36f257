
/*
 * Maps account JSON to user info, reading the display name from "name", the email from "email" and
 * the user id from the "sub" field.
 */
namespace Infragistics
{
    public class InfragisticsAccountUserInfo : CloudAccountUserInfo
    {
        public InfragisticsAccountUserInfo(CPJSONObject json) : base(json)
        {

        }

        public override string GetDisplayName()
        {
            return ResolveStringForKey("name");
        }

        public override string GetEmail()
        {
            return ResolveStringForKey("email");
        }

        public override string GetUserId()
        {
            return ResolveStringForKey("sub");
        }
    }
}
