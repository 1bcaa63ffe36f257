
/*
 * Maps HubSpot account JSON to user info, using the hub domain as the display name, the "user"
 * field as the email and "user_id" as the id.
 */
namespace Infragistics
{
    public class HubspotAccountUserInfo : CloudAccountUserInfo
    {
        public HubspotAccountUserInfo(CPJSONObject json) : base(json)
        {

        }

        public override string GetDisplayName()
        {
            return ResolveStringForKey("hub_domain");
        }

        public override string GetEmail()
        {
            return ResolveStringForKey("user");
        }

        public override string GetUserId()
        {
            return ResolveStringForKey("user_id");
        }
    }
}
