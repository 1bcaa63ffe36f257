/*
 * Builds a SharePoint search postquery body from a SearchQuery and turns the returned result table
 * into typed cloud items. ResolvePostContent sets paging, the query text with "*" as a fallback, a
 * fixed list of selected properties, and refinement filters for extension, author, modified-date
 * range and sites when they apply. ProcessJSONResponse walks PrimaryQueryResult, RelevantResults,
 * Table, Rows, copies the known cells of each row into a flat JSON object with some keys renamed,
 * and classifies the row as a folder, site, external list, list item or file. SearchQuery must be
 * set before the body is built, and it must be a SharePointSearchQuery because it is cast there.
 */
using System;

namespace Infragistics
{
    public class SharePointSearchFilesRequest : SharePointRequestBase
    {
        public SharePointSearchFilesRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) :
            base(contextId, "SharePointSearchFiles", token, success, error)
        {
            this.SitePath = token.Token.GetEndPoint();
        }

        public String Query { get; set; }

        /// <summary>
        /// Only code in this assembly can assign it; the body is built entirely from this object.
        /// </summary>
        public SearchQuery SearchQuery { get; internal set; }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }

        public override CPDictionary ResolveAdditionalHeaderFields()
        {
            CPDictionary headerFields = new CPDictionary();
            headerFields["Accept"] = "application/json";

            return headerFields;
        }

        public override string ResolvePostContent()
        {
            CPJSONObject root = new CPJSONObject();
            CPJSONObject request = new CPJSONObject();
            root.SetJSONForKey("request", request);

            // RowLimit and StartRow page the results: StartAt 20 with ItemsPerPage 10 asks for at
            // most ten rows starting at row 20.
            request.SetValueForKey("RowLimit", SearchQuery.ItemsPerPage);
            request.SetValueForKey("StartRow", SearchQuery.StartAt);
            // SharePoint query omits a single asterisk, since it actually performs a ranking match with *, which always fails.
            if (SearchQuery.Text != null && SearchQuery.Text.Length > 0)
            {
                request.SetValueForKey("Querytext", SearchQuery.Text);
            }
            else
            {
                // A null or empty text becomes "*" so the query still matches everything.
                request.SetValueForKey("Querytext", "*");
            }

            // Only these columns come back in each row's cells, and the response loop picks its
            // fields from among them by Key.
            CPList selectProperties = new CPList();
            selectProperties.Add("Title");
            selectProperties.Add("Name");
            selectProperties.Add("Path");
            selectProperties.Add("DisplayName");
            selectProperties.Add("Author");
            selectProperties.Add("FileExtension");
            selectProperties.Add("Size");
            selectProperties.Add("ContentClass");
            selectProperties.Add("UniqueID");
            selectProperties.Add("SPWebUrl");
            selectProperties.Add("ServerRedirectedEmbedURL");
            selectProperties.Add("LastModifiedTime");
            request.SetValueForKey("SelectProperties", selectProperties);

            // When querying for library/file results to inflate, we need to expose the following properties
            // so we can determine the type of things

            CPList filters = new CPList();
            // Extensions are joined as quoted, comma-separated values; one extension gives
            // fileExtension:equals("pdf"), while two give fileExtension:or("docx","pdf").
            if (SearchQuery.FileExtensions != null && SearchQuery.FileExtensions.Count > 0)
            {
                String fileExtensionsJSONString = "";
                for (int i = 0; i < SearchQuery.FileExtensions.Count; i++)
                {
                    String fileExtension = (String)SearchQuery.FileExtensions[i];
                    if (i > 0)
                    {
                        fileExtensionsJSONString += ",";
                    }

                    fileExtensionsJSONString += "\"" + fileExtension + "\"";
                }

                if (SearchQuery.FileExtensions.Count == 1)
                {
                    filters.Add("fileExtension:equals(" + fileExtensionsJSONString + ")");
                }
                else
                {
                    filters.Add("fileExtension:or(" + fileExtensionsJSONString + ")");
                }
            }

            if (SearchQuery.Author != null && SearchQuery.Author.Length > 0)
            {
                // The author name is matched as a quoted phrase, for example Author:("Jane Doe").
                filters.Add("Author:(\"" + SearchQuery.Author + "\")");
            }

            // With both dates there is one range from since to before; with only ModifiedBefore
            // the range is min to that date, and with only ModifiedSince it is that date to max.
            // Dates are written in RFC 3339 UTC.
            if (!NativeDateUtility.DateIsNull(SearchQuery.ModifiedSince) && !NativeDateUtility.DateIsNull(SearchQuery.ModifiedBefore))
            {
                filters.Add("LastModifiedTime:range(" + DateUtility.FormatDateToRFC3339UTC(SearchQuery.ModifiedSince) + ", " + DateUtility.FormatDateToRFC3339UTC(SearchQuery.ModifiedBefore) + ")");
            }
            else
            {
                if (!NativeDateUtility.DateIsNull(SearchQuery.ModifiedBefore))
                {
                    filters.Add("LastModifiedTime:range(min, " + DateUtility.FormatDateToRFC3339UTC(SearchQuery.ModifiedBefore) + ")");
                }

                if (!NativeDateUtility.DateIsNull(SearchQuery.ModifiedSince))
                {
                    filters.Add("LastModifiedTime:range(" + DateUtility.FormatDateToRFC3339UTC(SearchQuery.ModifiedSince) + ", max)");
                }
            }

            // The cast throws InvalidCastException if SearchQuery is any other SearchQuery type;
            // the site filter keeps only STS_Web and STS_Site content classes.
            if (((SharePointSearchQuery)SearchQuery).SearchSites)
            {
                filters.Add("contentclass:or(\"STS_Web\", \"STS_Site\")");
            }
            // RefinementFilters is added only when at least one filter exists, so an unfiltered
            // search omits the key.
            if (filters.Count > 0)
            {
                request.SetValueForKey("RefinementFilters", filters);
            }

            return root.ConvertToString();
        }

        public override String ResolveAction()
        {
            return "/search/postquery";
        }

        // This returns the clean version of the object that is then processed into a final object in SharePointProvider

        public override Object ProcessJSONResponse(CPJSONObject response)
        {
            CPList sharePointThings = new CPList();

            CPJSONObject root = response;

            CPList path = new CPList();
            path.Add("PrimaryQueryResult");
            path.Add("RelevantResults");
            path.Add("Table");
            path.Add("Rows");

            // Each row holds a Cells list of Key and Value pairs, one for each selected property.
            CPList resultsRows = root.ResolveListForKeyPath(path);

            for (int i = 0, ic = resultsRows.Count; i < ic; i++)
            {
                CPJSONObject result = new CPJSONObject();

                Object resultsRow = resultsRows[i];

                CPList cells = CPJSONObject.CreateFromJSONObject(resultsRow).ResolveListForKey("Cells");
                for (int l = 0, lc = cells.Count; l < lc; l++)
                {
                    Object rowCell = cells[l];
                    CPJSONObject cell = CPJSONObject.CreateFromJSONObject(rowCell);
                    // Cells without a Value are skipped, and so are keys not listed below, so the
                    // result object holds only the mapped fields.
                    if (cell.ContainsKey("Value"))
                    {
                        String key = cell.ResolveStringForKey("Key");
                        String value = cell.ResolveStringForKey("Value");

                        // Title is stored as Name, UniqueID as UniqueId and
                        // ServerRedirectedEmbedURL as ServerRedirectedEmbedUrl; every other mapped
                        // key keeps its own name.
                        if (key.Equals("Author"))
                        {
                            result.SetValueForKey("Author", value);
                        }
                        else if (key.Equals("Title"))
                        {
                            result.SetValueForKey("Name", value);
                        }
                        else if (key.Equals("FileExtension"))
                        {
                            result.SetValueForKey("FileExtension", value);
                        }
                        else if (key.Equals("ContentClass"))
                        {
                            result.SetValueForKey("ContentClass", value);
                        }
                        else if (key.Equals("Size"))
                        {
                            result.SetValueForKey("Size", value);
                        }
                        else if (key.Equals("Path"))
                        {
                            result.SetValueForKey("Path", value);
                        }
                        else if (key.Equals("UniqueID"))
                        {
                            result.SetValueForKey("UniqueId", value);
                        }
                        else if (key.Equals("SPWebUrl"))
                        {
                            result.SetValueForKey("SPWebUrl", value);
                        }
                        else if (key.Equals("ServerRedirectedEmbedURL"))
                        {
                            result.SetValueForKey("ServerRedirectedEmbedUrl", value);
                        }
                        else if (key.Equals("LastModifiedTime"))
                        {
                            result.SetValueForKey("LastModifiedTime", value);
                        }
                    }
                }

                // The folder test runs first, so a zero-size list item with no extension never
                // reaches the content-type classification.
                if (isFolder(result))
                {
                    sharePointThings.Add(new SharePointFolder(result, this.AdditionalIdentifier));
                }
                else
                {
                    String contentClass = result.ResolveStringForKey("ContentClass");
                    String fileExtension = result.ResolveStringForKey("FileExtension");
                    // The type name is derived from both the content class and the extension, and
                    // the branches below compare against it.
                    String type = SharePointProviderUtility.ResolveContentType(contentClass, fileExtension);
                    if (type == "Site")
                    {
                        String name = result.ResolveStringForKey("Name");
                        // The row's Title cell was stored under Name, so it is copied back to
                        // Title before the site object is built.
                        result.SetValueForKey("Title", name);
                        sharePointThings.Add(new SharePointSite(result, this.AdditionalIdentifier));
                    }
                    else if (type == "ExternalList")
                    {
                        sharePointThings.Add(new SharePointList(result, this.AdditionalIdentifier));
                    }
                    else
                    {
                        CloudFile item = null;
                        // Typically this service shouldn't ever deal with types not in the above list, and
                        // would instead process those as regular SharePointFiles.
                        if (SharePointProviderUtility.IsListItemContentType(type))
                        {
                            result.SetValueForKey("ContentType", type);
                            item = new SharePointListItem(result, this.AdditionalIdentifier);
                        }
                        else
                        {
                            // Search returns the title without its extension, so the display name
                            // is rebuilt; Title Report with extension docx becomes Report.docx.
                            String nameWithExtension = result.ResolveStringForKey("Name") + "." + fileExtension;
                            result.SetValueForKey("Name", nameWithExtension);
                            item = new SharePointFile(result, this.AdditionalIdentifier);
                        }

                        if (result.ContainsKey("Path"))
                        {
                            // The absolute path is URL-encoded and stored on the item as
                            // EncodedAbsUrl.
                            String absEscapedPath = NativeRequestUtility.Utility().URLEncodeString(result.ResolveStringForKey("Path"));
                            item.SetValueForKey("EncodedAbsUrl", absEscapedPath);
                        }

                        sharePointThings.Add(item);
                    }
                }
            }

            return sharePointThings;
        }

        private bool isFolder(CPJSONObject json)
        {
            // A row counts as a folder only when its content class starts with sts_listitem in any
            // case, its size is zero, and it has no extension. A missing or empty Size counts as
            // 0, and a size such as "0.0" is parsed as a double and truncated to 0; for example,
            // ContentClass STS_ListItem_DocumentLibrary with Size 0 and no extension is a folder.
            Boolean isListItem = NativeStringUtility.StartsWith(json.ResolveStringForKey("ContentClass").ToLower(), "sts_listitem");

            String sizeString = json.ResolveStringForKey("Size");
            int size = 0;
            if (sizeString != null && sizeString.Length > 0)
            {
                size = (int)NativeStringUtility.ConvertToDouble(sizeString);
            }

            String fileExtension = json.ResolveStringForKey("FileExtension");

            return isListItem && (size == 0) &&
                (fileExtension == null || fileExtension.Length == 0);
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }
    }
}
