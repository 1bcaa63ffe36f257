/*
 * Uses the same Facebook endpoints and flow, but reports the FacebookOrganic provider type. Its
 * scopes for page listing, engagement, insights, user content and business management replace
 * ads_read.
 */
namespace Infragistics {

/// <exclude />
public class FacebookOrganicOAuthProvider : FacebookOAuthProvider {

    public FacebookOrganicOAuthProvider(string contextId, OAuthKeys keys) : 
            base(contextId, keys) { }
    public FacebookOrganicOAuthProvider(OAuthKeys keys) : base(keys) { }

    public override CloudProviderType CloudProvider {
        get {
            return CloudProviderType.FacebookOrganic;
        }
    }

    public override void AddAdditionalAccessCodeParams(CPDictionary json)
    {
        json["scope"] = @"pages_show_list,pages_read_engagement,read_insights,pages_read_user_content,business_management";
    }
}

}
