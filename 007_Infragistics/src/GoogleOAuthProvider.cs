/*
 * Configures the shared OAuthProvider flow for Google: authorization and token endpoints, a logout
 * address, and extra authorization parameters that ask for offline access with a forced consent
 * prompt. The endpoints are public static fields, so a change to one affects every instance.
 * CloudProvider reports the sub-provider type given to the constructor, which defaults to Google.
 * This lets GoogleRequestBase pass the token's own provider type, so one class serves several
 * Google-backed provider types.
 */
using System;

namespace Infragistics {

/// <exclude />
public class GoogleOAuthProvider : OAuthProvider
{
    public static String AuthURL = @"https://accounts.google.com/o/oauth2/v2/";
    public static String AuthAction = @"auth";
    public static String TokenUrl = @"https://www.googleapis.com/oauth2/v4/";

    private CloudProviderType _subProviderType;

    public GoogleOAuthProvider(string contextId, OAuthKeys keys) : base(contextId, keys) {
        _subProviderType = CloudProviderType.Google;
    }

    public GoogleOAuthProvider(string contextId, OAuthKeys keys, CloudProviderType subProviderType) : base(contextId, keys) {
        _subProviderType = subProviderType;
    }

    public GoogleOAuthProvider(OAuthKeys keys, CloudProviderType subProviderType) : base(keys) {
        _subProviderType = subProviderType;
    }

    public override string GetAuthAction() {
        return AuthAction;
    }

    public override string GetAuthURL() {
        return AuthURL;
    }

    public override string GetTokenURL() {
        return TokenUrl;
    }

    public override string GetLogoutUrl()
    {
        return ProviderLogoutUrl;
    }

    /// <summary>
    /// Static so the same parameters can be added without an instance; the override only forwards
    /// here.
    /// </summary>
    public static void AddAdditionalAccessCodeParamsStatic(CPDictionary json)
    {
        json["access_type"] = @"offline";
        json["prompt"] = @"consent";
    }

    public override void AddAdditionalAccessCodeParams(CPDictionary json)
    {
        AddAdditionalAccessCodeParamsStatic(json);
    }

    public static string ProviderLogoutUrl {
        get { return @"https://accounts.google.com/logout"; }
    }

    public override CloudProviderType CloudProvider {
        get {
            return _subProviderType;
        }
    }
}

}
