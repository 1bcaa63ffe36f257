/*
 * Wraps a data.world user JSON object, reading the display name from "displayName" and the user id
 * from "id".
 */
namespace Infragistics
{
    public class DataDotWorldUserInfo : CloudAccountUserInfo
    {
        public DataDotWorldUserInfo(CPJSONObject json) : base(json.CloneJSON()) {}

        public override string GetDisplayName() => ResolveStringForKey("displayName");

        public override string GetUserId() => ResolveStringForKey("id");
    }
}
