/*
 * Lists the children of a drive folder through Microsoft Graph, turning each entry into a
 * MicrosoftFile and optionally keeping only folders. Without paging, one request asks for up to
 * 1000 items; with paging, the first request may carry a name sort, and later requests follow the
 * next link the response returns. Results accumulate in one list across pages. Success re-executes
 * the same request while a next link exists and no sort is set, so the callback gets the combined
 * list once. An empty page triggers a scope check that can end the request with an authorization
 * error.
 */
using System;

namespace Infragistics
{
    //**********************************************************************
    // MicrosoftGetFilesRequest
    //**********************************************************************

    /// <summary>
    /// External request for getting list of files.
    /// </summary>
    public class MicrosoftGetFilesRequest : MicrosoftRequestBase
    {
        /// <summary>
        /// Accumulates files across every page handled by this instance; it is created on the first
        /// response and never cleared, so reusing the instance appends to earlier results.
        /// </summary>
        private CPList _files;

        public MicrosoftGetFilesRequest(string contextId, bool isPagingEnabled, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "OneDriveGetFiles", token, success, error)
        {
            this.IsPagingEnabled = isPagingEnabled;
        }
        public string Path { get; set; }
        public bool FoldersOnly { get; set; }
        public string NextLink { get; set; }
        public CloudFileSortBy SortBy { get; set; }
        /// <summary>
        /// Query string for the first paged request, including its leading "?"; empty for any sort
        /// other than name ascending or descending.
        /// </summary>
        private string OrderByParameter
        {
            get
            {
                if (CloudFileSortBy.NameAsc == SortBy)
                {
                    return "?$orderby=name%20asc";
                }
                else if (CloudFileSortBy.NameDesc == SortBy)
                {
                    return "?$orderby=name%20desc";
                }
                return "";
            }
        }
        private bool IsPagingEnabled { get; set; }
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override string ResolveBaseURL()
        {
            // Once a page has returned a next link, that absolute link becomes the base URL and
            // ResolveAction returns null.
            if (IsPagingEnabled && !CPStringUtility.IsNullOrEmpty(NextLink))
            {
                return NextLink;
            }
            return base.ResolveBaseURL();
        }
        public override string ResolveAction()
        {
            // Non-paged mode ignores NextLink and SortBy and asks for at most 1000 children in one
            // call; a null or empty Path means the drive root.
            if (!IsPagingEnabled)
            {
                if (Path == null || Path.Length == 0)
                {
                    return "drive/root/children?$top=1000";
                }
                return "drive/items/" + Path + "/children?$top=1000";
            }

            if (CPStringUtility.IsNullOrEmpty(NextLink))
            {
                if (Path == null || Path.Length == 0)
                {
                    return "drive/root/children" + OrderByParameter;
                }
                return "drive/items/" + Path + "/children" + OrderByParameter;
            }
            // The full address already comes from NextLink in this state.
            return null;
        }

        public override object ProcessJSONResponse(CPJSONObject response)
        {
            if (_files == null)
            {
                _files = new CPList();
            }

            CPList children = response.ResolveListForKey("value");
            int childrenCount = children.Count;
            // An empty listing may mean the token lacks a file read scope rather than an empty
            // folder, so scopes are checked before an empty list is returned.
            if (childrenCount == 0)
            {
                CloudError error = CheckFileReadAccess();
                if (error != null)
                {
                    // Reports the authorization error and returns null instead of the list.
                    this.Error(error);
                    return null;
                }
            }
            for (int i = 0; i < childrenCount; i++)
            {
                var childValues = CPJSONObject.CreateFromJSONObject(children[i]);
                var folder = childValues.ResolveJSONForKey("folder");
                if (folder != null)
                {
                    //N.B. Microsoft chose not to give a folder size per file and instead Microsoft populates 'childCount' in the folder object.
                    //We'll want to set this as a file size (in the childValues dictionary) and
                    //then make containsChildren = true in the file constructor.
                    long childCount = folder.ResolveLongForKey("childCount");
                    childValues.SetValueForKey("size", childCount);
                }

                var childCloudFile = new MicrosoftFile(childValues, this.OwnerUserId, this.TokenState.AdditionalIdentifier);

                // Keeps every item when FoldersOnly is false, and only folders when it is true.
                if (FoldersOnly && childCloudFile.IsFolder || !FoldersOnly)
                {
                    _files.Add(childCloudFile);
                }

            }

            if (IsPagingEnabled)
            {
                // Null when this was the last page, which ends the re-execution loop in Success.
                this.NextLink = response.ResolveStringForKey("@odata.nextLink");
                this.NextToken = NextLink;		//overriding nextToken just a convenience on calling code
            }

            return _files;
        }

        public override void Success(object obj)
        {
            // Only unsorted paging is followed automatically. With SortBy NameAsc and a next link,
            // the first page is delivered and the caller continues via NextToken; unsorted, the
            // request re-runs until no link remains.
            if (IsPagingEnabled && String.IsNullOrEmpty(OrderByParameter) && !CPStringUtility.IsNullOrEmpty(this.NextToken))
            {
                this.Execute();
                return;
            }

            // Delivers the accumulated list, not the obj passed in.
            base.Success(_files);
        }
    }
}
