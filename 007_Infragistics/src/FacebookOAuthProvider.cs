/*
 * Supplies Facebook's endpoints to the shared OAuthProvider flow: the dialog address for
 * authorization with an empty action, and the Graph token address with the action access_token. It
 * requests the ads_read scope, has no logout address and reports no support for the refresh-token
 * grant. Subclasses reuse these endpoints and change only CloudProvider and the scopes.
 */
namespace Infragistics {

/// <exclude />
public class FacebookOAuthProvider : OAuthProvider {

    public FacebookOAuthProvider(string contextId, OAuthKeys keys) : 
            base(contextId, keys) { }
    public FacebookOAuthProvider(OAuthKeys keys) : base(keys) { }

    public override string GetAuthURL() {
        return @"https://www.facebook.com/v15.0/dialog/oauth/";
    }

    public override string GetAuthAction() {
        return "";
    }

    public override void AddAdditionalAccessCodeParams(CPDictionary json)
    {
        // Subclasses override this without calling it, so their scopes replace ads_read rather
        // than add to it.
        json["scope"] = @"ads_read";
    }

    public override string GetTokenURL() {
        return @"https://graph.facebook.com/v20.0/oauth/";
    }

    public override string GetTokenAction() {
        return @"access_token";
    }

    public static string ProviderLogoutUrl {
        get { return null; }
    }

    public override string GetLogoutUrl() {
        return ProviderLogoutUrl;
    }

    public override CloudProviderType CloudProvider {
        get {
            return CloudProviderType.Facebook;
        }
    }

    /// <summary>
    /// The account id is whatever the token state holds as AdditionalIdentifier.
    /// </summary>
    public static string AccountId(TokenState tokenState) {
        return tokenState.AdditionalIdentifier;
    }

    /// <summary>
    /// Returns null when the string does not parse into a JSON object; otherwise the id comes from
    /// the token state loaded from that object.
    /// </summary>
    public static string AccountId(string providerJsonStr) {
        var providerJson = CPJSONObject.CreateFromString(providerJsonStr);
        if (providerJson == null) {
        return null;
        }
        return AccountId(TokenState.LoadFromJSON(providerJson));
    }

    public override bool SupportsRefreshTokenGrantType {
        get {
            return false;
        }
    }
}

}
