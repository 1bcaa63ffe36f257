/*
 * Request types that share a SharePoint item with a user, read its sharing information, remove a
 * user's access and remove an invitee from a sharing link, plus a reader for 64-bit permission
 * masks. Each request is a POST whose address is built by SharePointFileBase.GetItemByIdUrl from a
 * path identifier, with an action appended and a JSON body assembled either by string
 * concatenation or through CPJSONObject. The share and get-information requests return the parsed
 * reply unchanged, while both remove requests ask for a string reply. SPPermissions is filled by
 * the permission requests in SharePointRequests.cs and answers single-permission questions from
 * the High and Low halves.
 */
using System;
using Newtonsoft.Json;

namespace Infragistics
{
    public class SharePointShareObject : SharePointRequestBase
    {
        public SharePointShareObject(string contextId, String pathIdentifier, SharePointUser sharePointUser, TokenState token, RequestSuccessBlock success, RequestErrorBlock error)
            : base(contextId, "SharePointShareObject", token, success, error)
        {
            this.PathIdentifier = pathIdentifier;
            this.SharePointUser = sharePointUser;
        }

        public String PathIdentifier { get; private set; }

        public SharePointUser SharePointUser { get; private set; }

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

        public override String ResolveBaseURL()
        {
            // All four requests here address the item through the same GetItemByIdUrl helper, and
            // each action below is appended to that item URL.
            return SharePointFileBase.GetItemByIdUrl(PathIdentifier);
        }

        public override String ResolveAction()
        {
            return "/ShareObject";
        }

        public override String ResolvePostContent()
        {
            CPJSONObject rootObject = new CPJSONObject();
            // Email is used when present and non-empty; otherwise the user's UserPrincipalName
            // field from its JSON is used as the identifier.
            String userIdentifier = !CPStringUtility.IsNullOrEmpty(this.SharePointUser.Email) ? this.SharePointUser.Email : this.SharePointUser.ResolveStringForKey("UserPrincipalName");
            // JsonConvert.ToString returns a complete quoted and escaped JSON string, quotes
            // included, so it is concatenated below without adding quotes; for the input a"b it
            // yields "a\"b".
            String userIdentifierJson = JsonConvert.ToString(userIdentifier);
            // peoplePickerInput is a string whose content is itself a JSON array, so serialized
            // JSON is nested inside a string field; the one identifier fills Key, DisplayText,
            // Description, SPUserID, Email, AccountName and SIPAddress.
            rootObject.SetValueForKey("peoplePickerInput", "[{\"Key\":" + userIdentifierJson + ",\"DisplayText\":" + userIdentifierJson + ",\"IsResolved\":true,\"Description\":" + userIdentifierJson + ",\"EntityType\":\"\",\"EntityData\":{\"SPUserID\":" + userIdentifierJson + ",\"Email\":" + userIdentifierJson + ",\"IsBlocked\":\"False\",\"PrincipalType\":\"UNVALIDATED_EMAIL_ADDRESS\",\"AccountName\":" + userIdentifierJson + ",\"SIPAddress\":" + userIdentifierJson + ",\"IsBlockedOnODB\":\"False\"},\"MultipleMatches\":[],\"ProviderName\":\"\",\"ProviderDisplayName\":\"\"}]");
            rootObject.SetValueForKey("roleValue", "role:1073741827");
            rootObject.SetValueForKey("sendEmail", true);
            rootObject.SetValueForKey("emailBody", "");
            rootObject.SetValueForKey("includeAnonymousLinkInEmail", false);
            rootObject.SetValueForKey("propagateAcl", true);
            rootObject.SetValueForKey("useSimplifiedRoles", true);
            return rootObject.ConvertToString();
        }

        public override Object ProcessJSONResponse(CPJSONObject response)
        {
            // The parsed reply is returned as is, leaving callers to read whichever fields they
            // need.
            return response;
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }
    }

    public class SharePointGetSharingInformation : SharePointRequestBase
    {
        public SharePointGetSharingInformation(string contextId, String pathIdentifier, TokenState token, RequestSuccessBlock success, RequestErrorBlock error)
            : base(contextId, "SharePointGetShareObject", token, success, error)
        {
            this.PathIdentifier = pathIdentifier;
        }

        public String PathIdentifier { get; private set; }

        public SharePointUser SharePointUser { get; private set; }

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

        public override String ResolveBaseURL()
        {
            return SharePointFileBase.GetItemByIdUrl(PathIdentifier);
        }

        public override String ResolveAction()
        {
            // The list id and list item id are pulled out of PathIdentifier and passed as the @a1
            // and @a2 parameter aliases, and $Expand adds permissionsInformation and
            // pickerSettings to the reply.
            return "/GetSharingInformation?@a1=" + SharePointFileBase.ExtractListId(this.PathIdentifier) + "&@a2=" + SharePointFileBase.ExtractListItemId(this.PathIdentifier) + "&$Expand=permissionsInformation,pickerSettings";
        }

        public override String ResolvePostContent()
        {
            // The call carries no parameters in its body, so an empty JSON object is posted.
            return "{}";
        }

        public override Object ProcessJSONResponse(CPJSONObject response)
        {
            return response;
        }
    }

    public class SharePointRemoveShareObject : SharePointRequestBase
    {
        public SharePointRemoveShareObject(string contextId, String pathIdentifier, TokenState token, RequestSuccessBlock success, RequestErrorBlock error)
            : base(contextId, "SharePointRemoveShareObject", token, success, error)
        {
            // Kept in a private readonly field instead of a property, so the target item is fixed
            // once the request is constructed.
            this.pathIdentifier = pathIdentifier;
        }

        public String LoginName { get; set; }

        public Int32 Role { get; set; }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }

        public override CPDictionary ResolveAdditionalHeaderFields()
        {
            CPDictionary headerFields = new CPDictionary();
            headerFields["Accept"] = "application/json;odata=verbose";
            headerFields["Content-Type"] = "application/json;odata=verbose";
            return headerFields;
        }

        private readonly string pathIdentifier;

        public override String ResolveBaseURL()
        {
            return SharePointFileBase.GetItemByIdUrl(pathIdentifier);
        }

        public override String ResolveAction()
        {
            return "/UpdateDocumentSharingInfo";
        }

        public override String ResolvePostContent()
        {
            // Posts a single role assignment for LoginName, escaped through JsonConvert.ToString,
            // with a literal Role of 0, additiveMode false, propagateAcl true and no server
            // notification.
            return "{\"userRoleAssignments\":[{\"UserId\":" + JsonConvert.ToString(this.LoginName) + ",\"Role\":0}],\"validateExistingPermissions\":false,\"additiveMode\":false,\"sendServerManagedNotification\":false,\"customMessage\":null,\"includeAnonymousLinksInNotification\":false,\"propagateAcl\":true}";
        }

        public override SessionResponseType ResolveResponseType()
        {
            // The reply is taken as a plain string instead of being parsed as JSON.
            return SessionResponseType.STRING;
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }
    }

    public class SharePointRemoveShareLinkObject : SharePointRequestBase
    {
        public SharePointRemoveShareLinkObject(string contextId, String pathIdentifier, TokenState token, RequestSuccessBlock success, RequestErrorBlock error)
            : base(contextId, "SharePointRemoveShareObject", token, success, error)
        {
            this.PathIdentifier = pathIdentifier;
        }

        public String PathIdentifier { get; set; }

        public Int32 LinkKind { get; set; }

        public Int32 Role { get; set; }

        public String ShareId { get; set; }

        public Int32 Id { get; set; }

        public String LoginName { get; set; }

        public String Name { get; set; }

        public Boolean IsExternal { get; set; }

        public Int32 PrincipalType { get; set; }

        public String Email { get; set; }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }

        public override CPDictionary ResolveAdditionalHeaderFields()
        {
            CPDictionary headerFields = new CPDictionary();
            headerFields["Accept"] = "application/json;odata=verbose";
            headerFields["Content-Type"] = "application/json;odata=verbose";
            return headerFields;
        }


        public override String ResolveBaseURL()
        {
            return SharePointFileBase.GetItemByIdUrl(PathIdentifier);
        }

        public override String ResolveAction()
        {
            // Same aliasing as the sharing-information request: @a1 is the list id and @a2 the
            // list item id, both taken from PathIdentifier.
            return "/ShareLink?@a1=" + SharePointFileBase.ExtractListId(PathIdentifier) + "&@a2=" + SharePointFileBase.ExtractListItemId(PathIdentifier);
        }

        public override String ResolvePostContent()
        {
            // LinkKind, Role and Id are written as quoted strings while PrincipalType stays a bare
            // number, and IsExternal.ToString() gives "True" or "False"; with LinkKind 2, Role 1
            // and IsExternal true the payload holds "linkKind":"2", "role":"1" and
            // "isExternal":"True".
            return "{\"request\":{\"createLink\":true,\"settings\":{\"linkKind\":\"" + LinkKind.ToString() + "\",\"expiration\":null,\"role\":\"" + Role.ToString() + "\",\"restrictShareMembership\":true,\"shareId\":" + JsonConvert.ToString(ShareId) + ",\"inviteesToRemove\":{\"results\":[{\"id\":\"" + Id.ToString() + "\",\"loginName\":" + JsonConvert.ToString(LoginName) + ",\"name\":" + JsonConvert.ToString(Name) + ",\"isExternal\":\"" + IsExternal.ToString() + "\",\"principalType\":" + PrincipalType.ToString() + ",\"email\":" + JsonConvert.ToString(Email) + "}]}},\"emailData\":{\"body\":\"\"}}}";
        }

        public override SessionResponseType ResolveResponseType()
        {
            return SessionResponseType.STRING;
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }
    }

    public class SPPermissions : CloudFilePermissions
    {
        /// <summary>
        /// Upper and lower 32-bit halves of the permission mask; Has maps PermissionKind value n to
        /// bit n-1 across these 64 bits.
        /// </summary>
        private int _high;
        private int _low;
        public override bool Share {
            get {
                // Either ManagePermissions or EditListItems is enough, so any user who can edit
                // list items also counts as able to share.
                return this.Has(PermissionKind.ManagePermissions) || this.Has(PermissionKind.EditListItems);
            }
        }

        public override bool View {
            get {
                return this.Has(PermissionKind.ViewListItems);
            }
        }

        public override bool Edit {
            get {
                return this.Has(PermissionKind.EditListItems);
            }
        }
        public SPPermissions(int high, int low) { _high = high; _low = low; }
        
        public Boolean Has(PermissionKind permission)
        {
            // EmptyMask asks for no bits, so it is always satisfied.
            if (permission == PermissionKind.EmptyMask) return true;
            // FullMask is reported only when the low 15 bits of High are all set and Low equals
            // exactly 0xffff.
            if (permission == PermissionKind.FullMask) return (_high & 0x7fff) == 0x7fff && _low == 0xffff;

            // Kinds are numbered from 1, so the bit index is one less: value 3 gives bit 2 and
            // tests mask 4 against Low, and value 37 gives bit 36 and tests 1 shifted by 4, which
            // is 16, against High.
            var bit = (int)permission - 1;
            int mask = 1;

            if (bit < 32 && bit >= 0)
            {
                mask <<= bit;
                return (_low & mask) != 0;
            }
            else if (bit >= 32 && bit < 64)
            {
                mask <<= bit - 32;
                return (_high & mask) != 0;
            }

            // Any kind whose value falls outside 1 to 64 lands here and is reported as not held.
            return false;
        }
    }
}
