/*
 * Lists the account's shared drives that are not hidden, asking for at most 100 in a single
 * request with no page token. Each drive's JSON is tagged with a synthetic mime type before it
 * becomes a GoogleFile carrying the token's AdditionalIdentifier. Shared drives therefore travel
 * through the same file type as folders and files. Unlike the files request, each response builds
 * a new list.
 */
namespace Infragistics {

/// <exclude />
public class GoogleGetSharedDrivesRequest : GoogleRequestBase {

	public GoogleGetSharedDrivesRequest(string contextId, TokenState token, RequestSuccessBlock success, 
		RequestErrorBlock error) : 
		base(contextId, @"Google_GetSharedDrives", token, success, error) { }

	public override string ResolveAction() {
		return @"drive/v3/drives";
	}

	public override SessionHTTPMethod ResolveHTTPMethod() {
		return SessionHTTPMethod.GET;
	}

    public override CPDictionary ResolveParams() {
        var p = base.ResolveParams();
        
        // Query to get all shared drives
        p["q"] = @"hidden=false";
        p["pageSize"] = 100;

        return p;
    }

    public override object ProcessJSONResponse(CPJSONObject response) {
        var sharedDrives = new CPList();
        var data = response.ResolveListForKey(@"drives");
        for (int i = data.Count, k = 0; k < i; k++) {
            var sharesDriveJson = CPJSONObject.CreateFromJSONObject(data[k]);
            // Set mimeType to differentiate shared drives from regular files/folders
            sharesDriveJson.SetValueForKey("mimeType", "application/vnd.infragistics-file-providers.sharedDrives");
            var file = new GoogleFile(sharesDriveJson, TokenState.AdditionalIdentifier);
            sharedDrives.Add(file);
        }

        return sharedDrives;
    }

    public override void Error(CloudError message) {
        base.Error(message);
    }
}

}
