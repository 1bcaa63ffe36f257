/*
 * Base for Google API requests: it sets the googleapis base address. It builds a
 * GoogleOAuthProvider from the token's keys and recorded provider type, so the provider reports
 * the same CloudProvider as the token.
 */
namespace Infragistics {

/// <exclude />
public abstract class GoogleRequestBase : OAuthRequestBase {

	public GoogleRequestBase(string contextId, string key, TokenState token,
		 RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, key, token, success, error) { }

	public GoogleRequestBase(string contextId, string key, TokenState token,
		 RequestSuccessBlock success, RequestErrorBlock error, SessionRequestProgressUpdateBlock progress, SessionRequestFileDownloadedBlock downloaded) : 
         base(contextId, key, token, success, error, progress, downloaded) { }

	public override string ResolveBaseURL() {
		return @"https://www.googleapis.com/";
	}

	protected override OAuthProvider ResolveProvider(string contextId, TokenState token) {
		return new GoogleOAuthProvider(contextId, token.ProviderKeys, token.Provider);
	}

	/// <summary>
	/// Limits Drive file listings to the listed fields, including nextPageToken, which paging reads
	/// back. The value is URL-encoded because it contains parentheses and commas.
	/// </summary>
	protected static void SetFilesQueryFields(CPDictionary p) {
		// get specific fields
		var fields = @"kind,nextPageToken,incompleteSearch,files(kind,id,name,mimeType,parents,modifiedTime,size,owners,webViewLink,version,webContentLink,driveId)";
		p["fields"] = NativeRequestUtility.Utility().URLEncodeString(fields);
	}
}

}
