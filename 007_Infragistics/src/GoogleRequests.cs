/*
 * Builds the Google REST calls the program makes for calendar, directory, Drive files, sharing,
 * contacts and account info, each as a GoogleRequestBase subclass. Every class overrides resolve
 * hooks (HTTP method, base URL, action path, query parameters, body, extra headers) that the base
 * class uses to assemble the call, and process hooks that turn the reply into program objects.
 * Inputs live in properties or constructor arguments and are read only when those hooks run, so
 * they must be set before the request is sent. A resumable upload takes two steps: a session
 * request whose result is the response headers, then chunk requests that PUT byte ranges to the
 * session address. GoogleFilePermissions turns Drive permission JSON into member roles and
 * Share/View/Edit flags, and GoogleTeamManager creates team requests and keeps a static cache of
 * loaded members shared by all its instances.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Infragistics
{
    #region Calendar

    /// <summary>
    /// Lists the events of one calendar with a GET; it defines no ProcessJSONResponse, so the reply
    /// is handled by the base class.
    /// </summary>
    public class GoogleGetEventsRequest : GoogleRequestBase
    {
        public GoogleGetEventsRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error)
            : base(contextId, "Google_GetEvents", token, success, error)
        {
        }

        /// <summary>
        /// Placed into the URL path as given, without escaping, so it must already be a valid path
        /// segment.
        /// </summary>
        public string CalendarID { get; set; }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override String ResolveAction()
        {
            return "calendar/v3/calendars/" + CalendarID + "/events";
        }
    }

    #endregion

    #region Directory

    /// <summary>
    /// Lists directory users with a GET; the two fixed parameters below are added on top of
    /// whatever the base class supplies.
    /// </summary>
    public class GoogleListDirectoryRequest : GoogleRequestBase
    {
        public GoogleListDirectoryRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error)
            : base(contextId, "Google_ListDirectory", token, success, error)
        {
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override String ResolveAction()
        {
            return "admin/directory/v1/users";
        }

        /// <summary>
        /// Starts from the base parameters and overwrites only the customer and viewType keys, so
        /// any other base entries are sent unchanged.
        /// </summary>
        public override CPDictionary ResolveParams()
        {
            CPDictionary parameters = base.ResolveParams();
            parameters["customer"] = "my_customer";
            parameters["viewType"] = "domain_public";
            return parameters;
        }
    }

    #endregion

    #region Rooms

    /// <summary>
    /// Lists calendar resources for the fixed customer path with a GET and no extra parameters; the
    /// reply goes to the base class.
    /// </summary>
    public class GoogleListRoomsRequest : GoogleRequestBase
    {
        public GoogleListRoomsRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error)
            : base(contextId, "Google_GetRooms", token, success, error)
        {
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override string ResolveAction()
        {
            return "admin/directory/v1/customer/my_customer/resources/calendars";
        }
    }

    #endregion

    #region Availability

    /// <summary>
    /// Asks for free/busy information for a set of attendees over one time window, sent as a POST
    /// with a JSON body.
    /// </summary>
    public class GoogleGetUserAvailabilityRequest : GoogleRequestBase
    {
        public GoogleGetUserAvailabilityRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error)
            : base(contextId, "Google_GetAvailability", token, success, error)
        {
        }

        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        /// <summary>
        /// Each entry becomes the id of one item in the request body; it must be set before the
        /// body is built.
        /// </summary>
        public CPList Attendees { get; set; }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }

        public override string ResolveAction()
        {
            return "calendar/v3/freeBusy";
        }

        /// <summary>
        /// Builds {timeMin, timeMax, items:[{id}, ...]} in attendee order, one item object per
        /// attendee.
        /// </summary>
        public override String ResolvePostContent()
        {
            CPList items = new CPList();
            for (int i = 0; i< Attendees.Count; i++)
            {
                CPJSONObject userObject = new CPJSONObject();
                userObject.SetValueForKey("id", Attendees[i]);
                items.Add(userObject.JSONObject);
            }

            CPJSONObject json = new CPJSONObject();
            // Converts to UTC first, because the "s" format writes no offset; the appended "Z"
            // marks the value as UTC and any fractional seconds are dropped.
            json.SetValueForKey("timeMin", Start.ToUniversalTime().ToString("s") + "Z");
            json.SetValueForKey("timeMax", End.ToUniversalTime().ToString("s") + "Z");
            json.SetValueForKey("items", items);
            return json.ConvertToString();
        }
    }

    #endregion

    /// <summary>
    /// Reads the signed-in account's profile from the userinfo endpoint and wraps it in
    /// GoogleAccountUserInfo; GoogleOrganizationRequest reuses this call.
    /// </summary>
    public class GoogleGetAccountInfo : GoogleRequestBase
    {
        public GoogleGetAccountInfo(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error)
            : base(contextId, "Google_GetAccountInfo", token, success, error)
        {
        }

        /// <summary>
        /// Same request without a context, passing null as the context id to the base class.
        /// </summary>
        public GoogleGetAccountInfo(TokenState token, RequestSuccessBlock success, RequestErrorBlock error)
            : base(null, "Google_GetAccountInfo", token, success, error)
        {
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override String ResolveAction()
        {
            return "oauth2/v3/userinfo";
        }

        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return new GoogleAccountUserInfo(response);
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }
    }

    /// <summary>
    /// Searches Drive for files that are not trashed, either by a name fragment in Query or by a
    /// complete query string in Q.
    /// </summary>
    public class GoogleSearchFilesRequest : GoogleRequestBase
    {

        public GoogleSearchFilesRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "GoogleSearchFiles", token, success, error)
        {
        }

        public string Query
        {
            get; set;
        }

        /// <summary>
        /// When set, replaces the built query entirely and is sent as given, with no escaping of
        /// its own.
        /// </summary>
        public string Q
        {
            get; set;
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override string ResolveAction()
        {
            return "drive/v3/files";
        }

        public override CPDictionary ResolveParams()
        {
            // Backslashes are doubled before quotes are escaped; in the other order the backslash
            // added for each quote would itself be doubled. Example: O'Brien becomes O\'Brien.
            string escapedQuery = Query?.Replace("\\", "\\\\").Replace("'", "\\'");
            // If Query is null, escapedQuery is null and concatenates as empty, giving name
            // contains '' and trashed=false.
            string queryString = "name contains '" + escapedQuery + "' and trashed=false" ;
            if (Q != null)
            {
                queryString = Q;
            }

            CPDictionary parameters = base.ResolveParams();
            // The final query is URL-encoded here, and the shared file fields are added to the
            // same dictionary by the static helper.
            parameters["q"] = NativeRequestUtility.Utility().URLEncodeString(queryString);
            GoogleRequestBase.SetFilesQueryFields(parameters);
            return parameters;
        }

        /// <summary>
        /// Wraps each entry of the files array in a GoogleFile tagged with the token's
        /// AdditionalIdentifier, keeping the server's order; an empty array gives an empty list.
        /// </summary>
        public override object ProcessJSONResponse(CPJSONObject response)
        {
            CPList files = new CPList();

            CPList filesJson = response.ResolveListForKey("files");

            var filesCount = filesJson.Count;
            for (var i = 0; i < filesCount; i++)
            {
                files.Add(new GoogleFile(CPJSONObject.CreateFromJSONObject(filesJson[i]), TokenState.AdditionalIdentifier));
            }

            return files;
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }
    }

    /// <summary>
    /// Looks up files with an exact name inside one parent folder, skipping trashed ones, and
    /// returns them as a list of GoogleFile.
    /// </summary>
    public class GoogleGetFileRequest : GoogleRequestBase
    {
        public GoogleGetFileRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "GoogleGetFileRequest", token, success, error)
        {
        }

        public string FileName
        {
            get; set;
        }

        public string ParentFolderId
        {
            get; set;
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override string ResolveAction()
        {
            return "drive/v3/files";
        }

        public override CPDictionary ResolveParams()
        {
            CPDictionary parameters = base.ResolveParams();

            // Both values are escaped the same way as in GoogleSearchFilesRequest, because both
            // are inserted between single quotes in the query.
            string fileName = this.FileName?.Replace("\\", "\\\\").Replace("'", "\\'");
            string parentFolderId = this.ParentFolderId?.Replace("\\", "\\\\").Replace("'", "\\'");

            string queryString;
            // Example: FileName a.txt and ParentFolderId P give name = 'a.txt' AND 'P' IN parents
            // AND trashed=false.
            queryString = "name = '" + fileName + "'" + " AND " + "'" + parentFolderId + "'" + " IN parents" + " AND trashed=false";

            parameters["q"] = NativeRequestUtility.Utility().URLEncodeString(queryString);
            SetFilesQueryFields(parameters);

            return parameters;
        }

        /// <summary>
        /// The result is a list, not one file: it is empty when nothing matches and holds every
        /// match when several files in the folder share the name.
        /// </summary>
        public override object ProcessJSONResponse(CPJSONObject response)
        {
            CPList files = new CPList();

            CPList filesJson = response.ResolveListForKey("files");

            var filesCount = filesJson.Count;
            for (var i = 0; i < filesCount; i++)
            {
                files.Add(new GoogleFile(CPJSONObject.CreateFromJSONObject(filesJson[i]), TokenState.AdditionalIdentifier));
            }

            return files;
        }

        public override void Error(CloudError error)
        {
            base.Error(error);
        }
    }

    /// <summary>
    /// Creates a folder under one parent with a POST and returns the created item as a GoogleFile.
    /// </summary>
    public class GoogleCreateFolderRequest : GoogleRequestBase
    {
        public GoogleCreateFolderRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "GoogleCreateFolder", token, success, error)
        {
        }

        public string NewFolderName
        {
            get; set;
        }

        public string ParentFolderId
        {
            get; set;
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }

        public override string ResolveAction()
        {
            return "drive/v3/files";
        }

        /// <summary>
        /// The body names exactly one parent; the folder MIME type is what makes Drive create a
        /// folder instead of an empty file.
        /// </summary>
        public override string ResolvePostContent()
        {
            CPJSONObject json = new CPJSONObject();
            json.SetValueForKey("name", NewFolderName);
            CPList ids = new CPList();
            ids.Add(ParentFolderId);
            json.SetValueForKey("parents", ids);
            json.SetValueForKey("mimeType", "application/vnd.google-apps.folder");

            return json.ConvertToString();
        }

        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return new GoogleFile(response, TokenState.AdditionalIdentifier);
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }
    }

    /// <summary>
    /// Removes a file with a DELETE on its id; unlike GoogleTrashFileRequest it does not move the
    /// file to the trash.
    /// </summary>
    public class GoogleDeleteFileRequest : GoogleRequestBase
    {
        public GoogleDeleteFileRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "GoogleDeleteFile", token, success, error)
        {
        }

        public string FileId
        {
            get; set;
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.DELETE;
        }

        /// <summary>
        /// FileId is placed into the path unescaped; with a null id the path ends in a bare slash.
        /// </summary>
        public override string ResolveAction()
        {
            return "drive/v3/files" + "/" + FileId;
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }
    }

    /// <summary>
    /// Moves a file to the trash by updating its trashed field instead of deleting it.
    /// </summary>
    public class GoogleTrashFileRequest : GoogleRequestBase
    {
        #region Class Methods
        public GoogleTrashFileRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "GoogleTrashFile", token, success, error)
        { }
        #endregion Class Methods

        #region Class Properties
        public string FileId
        {
            get; set;
        }
        #endregion Class Properties

        #region Public Methods
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }

        public override CPDictionary ResolveAdditionalHeaderFields()
        {
            CPDictionary additionalHeaders = new CPDictionary();
            additionalHeaders["X-HTTP-Method-Override"] = "PATCH";// This is neede because our Networking layer does not currently support PATCH.
            return additionalHeaders;
        }

        public override String ResolvePostContent()
        {

            CPJSONObject json = new CPJSONObject();
            // The body carries only this one field, so no other file metadata is changed by the
            // update.
            json.SetValueForKey("trashed", true);

            return json.ConvertToString();
        }

        public override string ResolveAction()
        {
            return "drive/v3/files" + "/" + FileId;
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }
        #endregion Public Methods
    }


    /// <summary>
    /// Opens a resumable upload session for a new file with the given name and parent; the upload
    /// data itself is sent later by GoogleUploadDataChunkRequest.
    /// </summary>
    public class GoogleCreateUploadSessionRequest : GoogleRequestBase
    {
        #region Class Methods
        public GoogleCreateUploadSessionRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "GoogleCreateUploadSession", token, success, error)
        {
        }
        #endregion Class Methods

        #region Class Properties
        public string Title
        {
            get; set;
        }

        public string ParentFolderId
        {
            get; set;
        }
        #endregion Class Properties

        #region Public Methods
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }

        public override SessionContentType ResolveContentType()
        {
            return SessionContentType.JSON;
        }

        public override String ResolvePostContent()
        {

            CPJSONObject json = new CPJSONObject();
            json.SetValueForKey("name", Title);
            CPList ids = new CPList();
            ids.Add(ParentFolderId);
            json.SetValueForKey("parents", ids);

            return json.ConvertToString();
        }

        /// <summary>
        /// Drive returns the resumable session address in a response header, so the header
        /// dictionary is passed to Success as the result instead of a parsed body.
        /// </summary>
        public override bool ProcessHeaders(int statusCode, CPDictionary response)
        {
            Success(response);
            return true;
        }

        public override String ResolveAction()
        {
            // The uploadType and fields settings are written into the action path itself, not
            // added through ResolveParams.
            return "upload/drive/v3/files" + "?uploadType=resumable" + "&fields=*";
        }

        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return response;
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }
        #endregion Public Methods
    }

    /// <summary>
    /// Opens a resumable session that replaces the content of an existing file, sent as a POST
    /// overridden to PATCH; there is no body, unlike the create-session request.
    /// </summary>
    public class GoogleCreateOverwriteSessionRequest : GoogleRequestBase
    {
        #region Class Methods
        public GoogleCreateOverwriteSessionRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "GoogleCreateOverwriteSessionRequest", token, success, error)
        {
        }
        #endregion Class Methods

        #region Class Properties
        public string FileId
        {
            get; set;
        }
        #endregion Class Properties

        #region Public Methods
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }

        public override CPDictionary ResolveAdditionalHeaderFields()
        {
            CPDictionary additionalHeaders = new CPDictionary();
            additionalHeaders["X-HTTP-Method-Override"] = "PATCH";// This is neede because our Networking layer does not currently support PATCH.
            return additionalHeaders;
        }

        public override bool ProcessHeaders(int statusCode, CPDictionary response)
        {
            Success(response);
            return true;
        }

        public override String ResolveAction()
        {
            // Same endpoint as the create-session request but with the file id appended, which
            // makes the session write to that file.
            return "upload/drive/v3/files" + "/" + FileId + "?uploadType=resumable" + "&fields=*";
        }

        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return response;
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }
        #endregion Public Methods
    }

    /// <summary>
    /// Sends one byte range of a resumable upload with a PUT directly to the session URL, with a
    /// Content-Range header describing where the range sits in the whole file.
    /// </summary>
    public class GoogleUploadDataChunkRequest : GoogleRequestBase
    {
        #region Class Methods
        /// <summary>
        /// All range values are fixed here through private setters, so one instance always
        /// describes one range.
        /// </summary>
        public GoogleUploadDataChunkRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error, string uploadUrl, long rangeStart, long rangeEnd, long totalSize, System.Array data) :
            base(contextId, "GoogleUploadDataChunkRequest", token, success, error)
        {
            this.UploadUrl = uploadUrl;
            this.RangeStart = rangeStart;
            this.RangeEnd = rangeEnd;
            this.TotalSize = totalSize;
            this.Data = data;
        }


        #endregion Class Methods

        #region Class Properties
        public string UploadUrl
        {
            get; private set;
        }

        public long RangeStart
        {
            get; private set;
        }

        public long RangeEnd
        {
            get; private set;
        }

        public long TotalSize
        {
            get; private set;
        }

        public Array Data
        {
            get; private set;
        }

        /// <summary>
        /// Unlike the other inputs this stays settable; it is what ResolvePostContentAsObject
        /// returns, while Data is returned by ResolvePostContentData.
        /// </summary>
        public object Chunk
        {
            get; set;
        }

        /// <summary>
        /// RangeEnd is inclusive, so the range covers the end of the file when RangeEnd + 1 reaches
        /// TotalSize. Example: TotalSize 1000 with range 0-999 is last, range 0-499 is not.
        /// </summary>
        public bool IsLast
        {
            get
            {
                return TotalSize <= RangeEnd + 1;
            }
        }
        #endregion Class Properties

        #region Public Methods
        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.PUT;
        }

        /// <summary>
        /// The session URL is used whole as the base URL, which is why the action is an empty
        /// string.
        /// </summary>
        public override string ResolveBaseURL()
        {
            return UploadUrl;
        }

        public override string ResolveAction()
        {
            return "";
        }

        public override Array ResolvePostContentData()
        {
            return Data;
        }

        public override object ResolvePostContentAsObject()
        {
            return this.Chunk;
        }

        public override SessionResponseType ResolveResponseType()
        {
            return SessionResponseType.JSON;
        }

        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return response;
        }

        public override object ProcessDataResponse(Array response)
        {
            return response;
        }

        /// <summary>
        /// With a TotalSize of zero or less the header is left out and an empty dictionary is
        /// returned.
        /// </summary>
        public override CPDictionary ResolveAdditionalHeaderFields()
        {
            CPDictionary additionalHeaders = new CPDictionary();
            if (TotalSize > 0)
            {
                // Example: RangeStart 0, RangeEnd 499, TotalSize 1000 produce bytes 0-499/1000.
                string contentRange = "bytes " + RangeStart.ToString() + "-" + RangeEnd.ToString() + "/" + TotalSize.ToString();
                additionalHeaders["Content-Range"] = contentRange;
            }
            return additionalHeaders;
        }
        #endregion Public Methods
    }

    /// <summary>
    /// Reads the user's contacts from the People API and flattens them into {name, email} objects.
    /// </summary>
    public class GoogleGetEmailAddressesRequest : GoogleRequestBase
    {
        #region Class Methods
        public GoogleGetEmailAddressesRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "GoogleGetEmailAddressesRequest", token, success, error)
        {
        }
        #endregion Class Methods

        #region Class Properties

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public string UID { get; set; }

        public ProviderBase GoogleProvider { get; set; }

        public override String ResolveBaseURL()
        {
            return "https://people.googleapis.com/v1/";
        }

        public override string ResolveAction()
        {

            return "people/me/connections";
        }

        /// <summary>
        /// personFields selects which parts of each connection are returned; only names and email
        /// addresses are asked for, which is all the parser reads.
        /// </summary>
        public override CPDictionary ResolveParams()
        {
            CPDictionary dict = base.ResolveParams();

            dict["personFields"] = "names,emailAddresses";

            return dict;
        }

        /// <summary>
        /// A contact with two addresses yields two entries that share one name; only the first name
        /// entry's displayName is used.
        /// </summary>
        public override object ProcessJSONResponse(CPJSONObject response)
        {
            CPList emailAddresses = new CPList();
            CPList connections = response.ResolveListForKey("connections");
            for (int i = 0; i < connections.Count; i++)
            {
                CPJSONObject connectionJSON = CPJSONObject.CreateFromJSONObject(connections[i]);
                CPList names = connectionJSON.ResolveListForKey("names");
                //In case the name is empty the provider won't return any names
                string currentName = "";
                // A null or empty names list leaves the name as the empty string.
                if (names != null && names.Count > 0)
                {
                    currentName = CPJSONObject.CreateFromJSONObject(names[0]).ResolveStringForKey("displayName");
                }

                CPList emailAddressesList = connectionJSON.ResolveListForKey("emailAddresses");
                // Email entries are added only when both lists are present, so a connection
                // without a names list adds nothing even if it has addresses.
                if (names != null && emailAddressesList != null)
                {
                    for (int j = 0; j < emailAddressesList.Count; j++)
                    {
                        string selectedEmailAddress = CPJSONObject.CreateFromJSONObject(emailAddressesList[j]).ResolveStringForKey("value");
                        CPJSONObject connectionSummary = new CPJSONObject();
                        connectionSummary.SetValueForKey("name", currentName);
                        connectionSummary.SetValueForKey("email", selectedEmailAddress);
                        emailAddresses.Add(connectionSummary);
                    }
                }
            }

            return emailAddresses;
        }

        public override void Error(CloudError error)
        {
            base.Error(error);
        }
        #endregion //Class Properties
    }

    /// <summary>
    /// Reads a file's capabilities and shared flag and builds GoogleFilePermissions for the
    /// signed-in user.
    /// </summary>
    public class GoogleGetFilePermissionsRequest : GoogleRequestBase
    {
        #region Class Methods
        public GoogleGetFilePermissionsRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "GoogleGetFilePermissionsRequest", token, success, error)
        {
        }
        #endregion Class Methods

        #region Class Properties

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        // the UID for the file we need the permissions for
        public string FileId { get; set; }

        public override String ResolveBaseURL()
        {
            return "https://www.googleapis.com/";
        }

        public override string ResolveAction()
        {

            // The fields setting asks only for capabilities and shared, so the permissions list
            // and role that GoogleFilePermissions can read are not part of this reply.
            return "drive/v3/files" + "/" + FileId + "?fields=capabilities,shared";
        }

        public override object ProcessJSONResponse(CPJSONObject response)
        {
            // The email and user id from the token's user info are what HasRole later uses to find
            // the current user among the members.
            return new GoogleFilePermissions(response, TokenState.UserInfo.GetEmail(), TokenState.UserInfo.GetUserId());
        }

        public override void Error(CloudError error)
        {
            base.Error(error);
        }

        #endregion //Class Properties
    }

    /// <summary>
    /// Lists the permission entries of a file and returns the raw JSON unchanged.
    /// </summary>
    public class GoogleListFilePermissionsRequest : GoogleRequestBase
    {
        #region Class Methods
        public GoogleListFilePermissionsRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "GoogleListFilePermissionsRequest", token, success, error)
        {
        }
        #endregion Class Methods

        #region Class Properties

        // the UID for the file we need the permissions for
        public string FileId { get; set; }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override String ResolveBaseURL()
        {
            return "https://www.googleapis.com/";
        }

        public override string ResolveAction()
        {

            return "drive/v3/files" + "/" + FileId + "/permissions" + "?fields=permissions";
        }

        /// <summary>
        /// These two flags are added on top of the base parameters; the fields setting is already
        /// in the action path.
        /// </summary>
        public override CPDictionary ResolveParams()
        {
            CPDictionary dict = base.ResolveParams();
            dict["supportsAllDrives"] = "true";
            dict["includeItemsFromAllDrives"] = "true";
            return dict;
        }

        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return response;
        }

        public override void Error(CloudError error)
        {
            base.Error(error);
        }

        #endregion //Class Properties
    }

    /// <summary>
    /// Removes one permission from a file by its permission id with a DELETE; both ids are placed
    /// into the path unescaped.
    /// </summary>
    public class GoogleDeleteFilePermissionsRequest : GoogleRequestBase
    {
        #region Class Methods
        public GoogleDeleteFilePermissionsRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "GoogleDeleteFilePermissionsRequest", token, success, error)
        {
        }
        #endregion Class Methods

        #region Class Properties

        // the UID for the file we need the permissions for
        public string FileId { get; set; }

        // the UID for the permission we need to remove
        public string PermissionId { get; set; }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.DELETE;
        }

        public override String ResolveBaseURL()
        {
            return "https://www.googleapis.com/";
        }

        public override string ResolveAction()
        {
            return "drive/v3/files" + "/" + FileId + "/" + "permissions" + "/" + PermissionId;
        }

        public override CPDictionary ResolveParams()
        {
            CPDictionary dict = base.ResolveParams();
            dict["supportsAllDrives"] = "true";
            dict["includeItemsFromAllDrives"] = "true";
            return dict;
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }

        #endregion //Class Properties
    }

    /// <summary>
    /// Interprets Drive permission JSON: known member roles are recorded through
    /// SetMemberPermissions, and Share, View and Edit combine those members with the capabilities
    /// object, the top-level role and the shared flag.
    /// </summary>
    public class GoogleFilePermissions : CloudFilePermissions
    {
        private CPJSONObject _capabilities;
        private CPList _permissions;
        private string _email;
        private string _userId;
        private string _role;

        private const string OwnerKey = "owner";
        private const string EditorKey = "writer";
        private const string ViewerKey = "reader";

        private bool _isShared;

        /// <summary>
        /// A null json leaves every field at its default, including email and user id, so no
        /// members are set.
        /// </summary>
        public GoogleFilePermissions(CPJSONObject json, string email, string userId)
        {
            if (json != null)
            {
                this._email = email;
                this._userId = userId;
                _capabilities = json.ResolveJSONForKey("capabilities");
                _permissions = json.ResolveListForKey("permissions");
                _role = json.ResolveStringForKey("role");
                _isShared = json.ResolveBoolForKey("shared");

                this.SetMembers();
            }
        }

        /// <summary>
        /// An entry is skipped when it has no id or role, or when it has neither a display name nor
        /// an email address.
        /// </summary>
        private void SetMembers()
        {
            if (_permissions != null)
            {
                for (int i = 0; i < _permissions.Count; i++)
                {
                    CPJSONObject json = CPJSONObject.CreateFromJSONObject(_permissions[i]);
                    string id = json.ResolveStringForKey("id");
                    string role = json.ResolveStringForKey("role");
                    if (!CPStringUtility.IsNullOrEmpty(id) && !CPStringUtility.IsNullOrEmpty(role))
                    {
                        string name = json.ResolveStringForKey("displayName");
                        string email = json.ResolveStringForKey("emailAddress");
                        // Falls back to the email address when there is no display name, so the
                        // member still has something to show.
                        if (CPStringUtility.IsNullOrEmpty(name))
                        {
                            name = email;
                        }
                        if (!CPStringUtility.IsNullOrEmpty(name))
                        {
                            // The permission id is passed twice, as the member id and as the
                            // permission id.
                            this.SetMemberInfo(email, name, id, role, id);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only owner, reader and writer are mapped; any other role string creates no member entry.
        /// </summary>
        private void SetMemberInfo(string email, string name, string id, string role, string permissionId)
        {
            if (role == OwnerKey)
            {
                SetMemberPermissions(new CloudFileMemberPermissions(email, name, id, permissionId, true, true, true, false));
            }
            else if (role == ViewerKey)
            {
                SetMemberPermissions(new CloudFileMemberPermissions(email, name, id, permissionId, false, false, true, false));
            }
            else if (role == EditorKey)
            {
                SetMemberPermissions(new CloudFileMemberPermissions(email, name, id, permissionId, false, true, false, false));
            }
        }

        /// <summary>
        /// True when any one source allows it: the shared flag, the user being an owner member, the
        /// canShare capability, or a top-level owner role.
        /// </summary>
        public override bool Share
        {
            get
            {
                return _isShared
                || HasRole(OwnerKey)
                || (_capabilities?.ResolveBoolForKey("canShare") ?? false)
                || _role == OwnerKey;
            }
        }

        /// <summary>
        /// Any non-empty capabilities object counts as view access, whatever its values.
        /// </summary>
        public override bool View
        {

            get
            {
                return HasRole(ViewerKey)
                    || _role == ViewerKey || _role == EditorKey
                    || (_capabilities != null && _capabilities.GetKeys().Count > 0);
            }
        }

        /// <summary>
        /// True through the editor role of the user's member entry, the canEdit capability, or a
        /// top-level writer role.
        /// </summary>
        public override bool Edit
        {
            get
            {
                return HasRole(EditorKey)
                    || (_capabilities?.ResolveBoolForKey("canEdit") ?? false)
                    || _role == EditorKey;
            }
        }

        /// <summary>
        /// Looks the user up by email first and tries the user id only when the email match does
        /// not give the role.
        /// </summary>
        private bool HasRole(string role)
        {
            CloudFileMemberPermissions permissions = ResolveMemberForEmail(_email);
            if (FoundRoleForPermission(role, permissions))
            {
                return true;
            }

            permissions = ResolveMemberForUserId(_userId);
            return FoundRoleForPermission(role, permissions);
        }

        /// <summary>
        /// Returns false for a missing member and for any role other than the three known keys.
        /// </summary>
        private bool FoundRoleForPermission(string role, CloudFileMemberPermissions permissions)
        {
            if (permissions != null)
            {
                if (role == OwnerKey)
                {
                    return permissions.IsOwner;
                }
                if (role == ViewerKey)
                {
                    return permissions.IsViewer;
                }
                if (role == EditorKey)
                {
                    return permissions.IsEditor;
                }
            }
            return false;
        }

        /// <summary>
        /// Read from the capabilities object, not from the top level of the JSON; null when there
        /// is no capabilities object.
        /// </summary>
        public string Id
        {
            get
            {
                if (_capabilities == null)
                {
                    return null;
                }
                else
                {
                    return _capabilities.ResolveStringForKey("id");
                }
            }
        }
    }

    /// <summary>
    /// Gives one user write access to a file without sending a notification email.
    /// </summary>
    public class GoogleShareObjectRequest : GoogleRequestBase
    {
        public string FileId { get; set; }

        public string EmailAddress { get; set; }

        public GoogleShareObjectRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "GoogleShareObjectRequest", token, success, error)
        {
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }

        public override String ResolveBaseURL()
        {
            return "https://www.googleapis.com/";
        }

        public override string ResolveAction()
        {
            return "drive/v3/files" + "/" + FileId + "/" + "permissions" + "?sendNotificationEmail=false";
        }

        public override CPDictionary ResolveParams()
        {
            CPDictionary dict = base.ResolveParams();
            dict["supportsAllDrives"] = "true";
            dict["includeItemsFromAllDrives"] = "true";
            return dict;
        }

        /// <summary>
        /// The role and type are fixed, so this request always grants writer access to a single
        /// user.
        /// </summary>
        public override string ResolvePostContent()
        {
            CPJSONObject json = new CPJSONObject();
            json.SetValueForKey("emailAddress", EmailAddress);
            json.SetValueForKey("role", "writer");
            json.SetValueForKey("type", "user");
            return json.ConvertToString();
        }

        public override object ProcessJSONResponse(CPJSONObject response)
        {
            return response;
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }
    }

    /// <summary>
    /// Makes a file readable by anyone through a permission of type anyone with the reader role.
    /// </summary>
    public class GoogleCreateSharedLinkRequest : GoogleRequestBase
    {
        public string FileId { get; set; }

        public GoogleCreateSharedLinkRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "GoogleCreateSharedLinkRequest", token, success, error)
        {
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }

        public override String ResolveBaseURL()
        {
            return "https://www.googleapis.com/";
        }

        public override string ResolveAction()
        {
            return "drive/v3/files" + "/" + FileId + "/" + "permissions" + "?sendNotificationEmail=false";
        }

        public override CPDictionary ResolveParams()
        {
            CPDictionary dict = base.ResolveParams();
            dict["supportsAllDrives"] = "true";
            dict["includeItemsFromAllDrives"] = "true";
            return dict;
        }

        public override string ResolvePostContent()
        {
            CPJSONObject json = new CPJSONObject();
            json.SetValueForKey("role", "reader");
            json.SetValueForKey("type", "anyone");
            return json.ConvertToString();
        }


        public override void Error(CloudError message)
        {
            base.Error(message);
        }
    }

    /// <summary>
    /// Removes the anyone permission by a fixed permission id in the path instead of looking the id
    /// up first.
    /// </summary>
    public class GoogleDeleteSharedLinkRequest : GoogleRequestBase
    {
        private string _fileId;

        public GoogleDeleteSharedLinkRequest(string contextId, string fileId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "GoogleDeleteSharedLinkRequest", token, success, error)
        {
            _fileId = fileId;
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.DELETE;
        }

        public override String ResolveBaseURL()
        {
            return "https://www.googleapis.com/";
        }

        public override string ResolveAction()
        {
            return "drive/v3/files" + "/" + _fileId + "/" + "permissions" + "/" + "anyoneWithLink";
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }
    }

    /// <summary>
    /// Hands out the team-related Google requests and loads team members through a cache that is
    /// shared by every instance.
    /// </summary>
    public class GoogleTeamManager : CloudTeamManager
    {
        /// <summary>
        /// Static, so cached members and pending handlers outlive any one manager and are shared by
        /// all of them.
        /// </summary>
        private static CPDictionary cachedMembers;
        /// <summary>
        /// Maps a member identifier to the list of success handlers still waiting for that member's
        /// pending request.
        /// </summary>
        private static CPDictionary requestsHandlers;

        public GoogleTeamManager(string contextId, TokenState state) : base(contextId, state) { }
        public GoogleTeamManager(TokenState state) : base(null, state) { }
        public override OAuthRequestBase GetTeamsImMemberOf(RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
        {
            return new GoogleGroupsUserBelongsToRequest(ContextId, this.TokenState, successHandler, errorHandler);
        }
        public override Request GetMembers(CloudTeam team, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
        {
            return new GoogleGroupMembersRequest(ContextId, team, this.TokenState, successHandler, errorHandler);
        }
        public override Request GetOrganization(RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
        {
            return new GoogleOrganizationRequest(ContextId, this.TokenState, successHandler, errorHandler);
        }

        /// <summary>
        /// Returns the request the caller must send, or null when nothing needs sending: on a cache
        /// hit, or when a request for the same member is already pending.
        /// </summary>
        public override Request LoadTeamMember(CloudTeamMember teamMember, RequestSuccessBlock successHandler, RequestErrorBlock errorHandler)
        {
            if (GoogleTeamManager.cachedMembers == null)
            {
                GoogleTeamManager.cachedMembers = new CPDictionary();
            }

            if (GoogleTeamManager.cachedMembers.ContainsKey(teamMember.Identifier))
            {
                // On a cache hit the handler runs at once with a null request argument, before
                // this method returns.
                successHandler(null, GoogleTeamManager.cachedMembers[teamMember.Identifier]);
                return null;
            }
            else
            {
                if (GoogleTeamManager.requestsHandlers == null)
                {
                    GoogleTeamManager.requestsHandlers = new CPDictionary();
                }

                CPList successHandlers;
                GoogleGetPersonDetailsRequest request = null;
                // Example: two loads of member A before any reply; the first creates the request
                // and the list [h1], the second appends h2 and gets null back.
                if (GoogleTeamManager.requestsHandlers.ContainsKey(teamMember.Identifier))
                {
                    successHandlers = (CPList)GoogleTeamManager.requestsHandlers[teamMember.Identifier];
                }
                else
                {
                    successHandlers = new CPList();
                    // The request's success goes through UpdateTeamMember, which runs every queued
                    // handler. On failure the queue entry is removed, so the next load sends a new
                    // request; the errorHandler belongs to the first caller only, so later callers
                    // are not notified.
                    request = new GoogleGetPersonDetailsRequest(ContextId, (GoogleTeamMember)teamMember, this.TokenState, (RequestBase r, Object o) =>
                    {
                        GoogleTeamManager.UpdateTeamMember(teamMember,r,o);
                    }, (RequestBase r, CloudError e) =>
                    {
                        GoogleTeamManager.requestsHandlers.Remove(teamMember.Identifier);
                        if (errorHandler != null)
                            errorHandler(r, e);
                    });
                }

                // The handler is queued in both branches, so the first caller's handler also waits
                // for the reply.
                successHandlers.Add(successHandler);
                GoogleTeamManager.requestsHandlers[teamMember.Identifier] = successHandlers;

                return request;
            }
        }

        /// <summary>
        /// Caches the returned member and then runs and clears the waiting handlers.
        /// </summary>
        private static void UpdateTeamMember(CloudTeamMember teamMember, RequestBase r, Object o)
        {
            CloudTeamMember member = (CloudTeamMember)o;
            // The cache key comes from the returned member, while the handler list is found by the
            // requested member's identifier.
            GoogleTeamManager.cachedMembers[member.Identifier] = member;

            CPList successHandlers = (CPList)GoogleTeamManager.requestsHandlers[teamMember.Identifier];
            // The entry is removed before the handlers run, so a handler that loads the same
            // member again hits the cache instead of joining a finished queue.
            GoogleTeamManager.requestsHandlers.Remove(teamMember.Identifier);
            for (int i = 0; i < successHandlers.Count; i++)
            {
                ((RequestSuccessBlock)successHandlers[i])(r, o);
            }
        }
    }

    /// <summary>
    /// Lists the user's contact groups from the People API and turns them into GoogleTeam objects.
    /// </summary>
    public class GoogleGroupsUserBelongsToRequest : GoogleRequestBase
    {
        public GoogleGroupsUserBelongsToRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "GoogleGroupsUserBelongsTo", token, success, error)
        {
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override String ResolveBaseURL()
        {
            return "https://people.googleapis.com/";
        }

        public override string ResolveAction()
        {
            return "v1/contactGroups";
        }

        public override object ProcessJSONResponse(CPJSONObject response)
        {
            CPList teams = new CPList();
            CPList groups = response.ResolveListForKey("contactGroups");
            for (int i = 0; i < groups.Count; i++)
            {
                CPJSONObject groupJSON = CPJSONObject.CreateFromJSONObject(groups[i]);
                // Each group's JSON is tagged with the token's AdditionalIdentifier before
                // GoogleTeam reads it.
                groupJSON.SetValueForKey("providerId", this.TokenState.AdditionalIdentifier);
                GoogleTeam team = new GoogleTeam(groupJSON);
                // Groups with no members are left out of the result.
                if (team.MemberCount > 0)
                {
                    teams.Add(team);
                }
            }
            return teams;
        }
    }

    /// <summary>
    /// Sends the same userinfo request as GoogleGetAccountInfo but reads only the hd field from the
    /// reply.
    /// </summary>
    public class GoogleOrganizationRequest : GoogleGetAccountInfo
    {
        public GoogleOrganizationRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, token, success, error)
        {
        }

        public override Object ProcessJSONResponse(CPJSONObject response)
        {
            // When hd is absent the result is null and no organization is created.
            string workspaceName = response.ResolveStringForKey("hd");
            if (workspaceName != null)
            {
                return new GoogleOrganization(workspaceName);
            }
            else
            {
                return null;
            }
        }
    }

}
