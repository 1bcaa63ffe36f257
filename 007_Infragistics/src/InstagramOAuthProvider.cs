/*
 * Reuses the Facebook endpoints but reports the Instagram provider type and forces the user to
 * reauthenticate. It replaces the scope with Instagram basic and insights permissions plus page
 * read permissions.
 */
namespace Infragistics {

/// <exclude />
public class InstagramOAuthProvider : FacebookOAuthProvider {

    public InstagramOAuthProvider(OAuthKeys keys) : base(keys) { }
    public InstagramOAuthProvider(string contextId, OAuthKeys keys) : base(contextId, keys) { }

    public override CloudProviderType CloudProvider {
        get {
            return CloudProviderType.Instagram;
        }
    }

    public override void AddAdditionalAccessCodeParams(CPDictionary json)
    {
        json["auth_type"] = @"reauthenticate";
        json["scope"] = @"instagram_basic,pages_show_list,pages_read_engagement,instagram_manage_insights";
    }
}

}
