/*
 * Base for Graph API requests: it sets the graph base address, the JSON content type and a
 * FacebookOAuthProvider built from the token's keys, whatever provider type the token records.
 * Subclasses add the action, the HTTP method and response parsing.
 */
namespace Infragistics {

/// <exclude />
public abstract class FacebookRequestBase : OAuthRequestBase {

	/// <summary>
	/// Leaves the progress and download callbacks null.
	/// </summary>
	public FacebookRequestBase(string key, TokenState token,
		RequestSuccessBlock success, RequestErrorBlock error) :
		this(key, token, success, error, null, null) { }

	public FacebookRequestBase(string key, TokenState token,
		RequestSuccessBlock success, RequestErrorBlock error,
		SessionRequestProgressUpdateBlock progress, SessionRequestFileDownloadedBlock downloaded) :
		base(key, token, success, error, progress, downloaded) { }

	public override string ResolveBaseURL() {
		return @"https://graph.facebook.com/";
	}

    public override SessionContentType ResolveContentType() {
		return SessionContentType.JSON;
	}

	protected override OAuthProvider ResolveProvider(string contextId, TokenState token) {
		return new FacebookOAuthProvider(contextId, token.ProviderKeys);
	}
}

}
