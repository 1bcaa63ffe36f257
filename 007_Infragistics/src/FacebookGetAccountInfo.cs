/*
 * A Graph API request that issues GET on the "me" path and wraps the returned JSON in a
 * FacebookAccountUserInfo as its processed result.
 */
namespace Infragistics {

/// <exclude />
public class FacebookGetAccountInfo : FacebookRequestBase {
	public FacebookGetAccountInfo(TokenState token, RequestSuccessBlock success,
		RequestErrorBlock error) : 
		base(@"Facebook_GetAccountInfo", token, success, error) { }

	public override SessionHTTPMethod ResolveHTTPMethod() {
		return SessionHTTPMethod.GET;
	}

	public override string ResolveAction() {
		return "me";
	}

	public override object ProcessJSONResponse(CPJSONObject response) {
		return new FacebookAccountUserInfo(response);
	}

	public override void Error(CloudError message) {
		base.Error(message);
	}
}

}
