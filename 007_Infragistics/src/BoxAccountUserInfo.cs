/*
 * Reads a Box user record and maps the display name, email and user id to the JSON keys "name",
 * "login" and "id"; no first name is supplied, so the base class's null answer stands.
 */
namespace Infragistics
{
    public class BoxAccountUserInfo : CloudAccountUserInfo
    {
    	public BoxAccountUserInfo( CPJSONObject json ) : base( json )
        {
            
        }

        public override string GetDisplayName()
        {
            return this.ResolveStringForKey("name");
        }

        public override string GetEmail()
        {
            return this.ResolveStringForKey("login");
        }

        public override string GetUserId()
        {
            return this.ResolveStringForKey("id");
        }
    }
}
