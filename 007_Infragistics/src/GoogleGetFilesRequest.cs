/*
 * Lists the children of one Google Drive folder. Execute answers a null, empty or "/" path at once
 * with GoogleFile.SpecialFolders and sends no request. Any other path goes through the base
 * request: ResolveParams builds the Drive query, and ProcessJSONResponse turns each returned item
 * into a GoogleFile. When paging is on, NextPageToken is sent as pageToken, and the token read
 * back from each response is stored in NextToken.
 */
namespace Infragistics {

/// <exclude />
public class GoogleGetFilesRequest : GoogleRequestBase {

	public GoogleGetFilesRequest(string contextId, TokenState token, RequestSuccessBlock success, 
		RequestErrorBlock error) : 
		base(contextId, @"Google_GetFiles", token, success, error) { }

	public string Path { get; set; }

	public bool FoldersOnly { get; set; }

	public override string ResolveAction() {
		return @"drive/v3/files";
	}

	public override SessionHTTPMethod ResolveHTTPMethod() {
		return SessionHTTPMethod.GET;
	}

    public string NextPageToken { get; set; }

    public CloudFileSortBy SortBy { get; set; }

    /// <summary>
    /// Folders sort first in every case. An unrecognised SortBy gives an empty string, which
    /// ResolveParams treats as no orderBy.
    /// </summary>
    private string OrderByParameter {
        get {
            if (CloudFileSortBy.NameAsc == SortBy) {
                return @"folder,name_natural";
            }
            if (CloudFileSortBy.NameDesc == SortBy) {
                return @"folder,name_natural desc";
            }
            if (CloudFileSortBy.DateAsc == SortBy) {
                return @"folder,modifiedTime";
            }
            if (CloudFileSortBy.DateDesc == SortBy) {
                return @"folder,modifiedTime desc";
            }
            return @"";
        }
    }

    public bool IsPagingEnabled { get; set; }

    public override CPDictionary ResolveParams() {
		var p = base.ResolveParams();
		string q = null;
		if (this.Path != null) {
			var sf = GoogleFile.SpecialFolders;
			// Path is compared with the id part of each special folder's PathIdentifier. There is
			// no break, so if several folders match, the last match's stored query is used.
			for (int i = sf.Count, k = 0; k < i; k++) {
				var f = (GoogleFile)sf[k];
				if (this.Path.Equals(GoogleFile.ExtractId(f.PathIdentifier))) {
					var specialFolder = f;
					q = specialFolder.ResolveStringForKeyPath(new CPList { "query" });
				}
			}
		}

		// Example: Path "abc" gives the query 'abc' in parents and trashed=false; a null or empty
		// Path uses GoogleFile.RootKey instead.
		if (q == null) {
			q = "'" + (this.Path == null || this.Path.Length == 0 ? GoogleFile.RootKey : this.Path) + "' in parents and trashed=false";
		}

		p["q"] = NativeRequestUtility.Utility().URLEncodeString(q);
        // Paging requests ask for 200 items per page and non-paging requests ask for 1000.
        p["pageSize"] = IsPagingEnabled ? 200 : 1000;

        // enable support for google drive shared drives
        p["supportsAllDrives"] = @"true";
        p["includeItemsFromAllDrives"] = @"true";

        GoogleRequestBase.SetFilesQueryFields(p);

        // The page token and ordering are sent only when paging is on, so a non-paging request
        // gets Drive's default order.
        if (IsPagingEnabled)
        {
            if (!CPStringUtility.IsNullOrEmpty(NextPageToken))
            {
                p["pageToken"] = NextPageToken;
            }

            if (!CPStringUtility.IsNullOrEmpty(OrderByParameter)) {
                p["orderBy"] = OrderByParameter;
            }
        }

        return p;
	}

    /// <summary>
    /// Lives as long as the instance, so each processed response appends to the same list and the
    /// result grows across pages.
    /// </summary>
    private CPList _files;

    public override object ProcessJSONResponse(CPJSONObject response) {
        if (_files == null) {
            _files = new CPList();
        }
        var filesList = response.ResolveListForKey(@"files");
        var i = filesList.Count;
        for (var k = 0; k < i; k++) {
            var file = new GoogleFile(CPJSONObject.CreateFromJSONObject(filesList[k]), TokenState.AdditionalIdentifier);
            // Keeps every item unless FoldersOnly is set, in which case only folders are kept.
            if (FoldersOnly && file.IsFolder || !FoldersOnly) {
                _files.Add(file);
            }
        }

        // An empty or missing token clears NextToken to null, which marks the last page.
        var token = response.ResolveStringForKey(@"nextPageToken");
        if (! CPStringUtility.IsNullOrEmpty(token)) {
            NextToken = token;
        } else {
            NextToken = null;
        }

        return _files;
    }

	public override void Error(CloudError message) {
		base.Error(message);
	}

	public override void Execute() {
		if (this.Path == null || this.Path.Length == 0 || this.Path.Equals(@"/")) {
			Success(GoogleFile.SpecialFolders);
		} else {
			base.Execute();
		}
	}
}

}
