/*
 * Creates a sharing link for a SharePoint item by POSTing a share request to BaseUrl plus
 * /ShareLink with verbose OData headers, then pulls the new link's URL out of the reply. BaseUrl,
 * LinkKind and Role have to be set before the request is resolved, because the URL and body are
 * built from them.
 */
using System;
using Newtonsoft.Json;

namespace Infragistics
{
    public class SharePointCreateSharedLinkRequest : SharePointRequestBase
    {
        public SharePointCreateSharedLinkRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error)
            : base(contextId, "SharePointCreateSharedLinkRequest", token, success, error)
        {
            // SitePath is filled from the token's endpoint, while the address actually used comes
            // from BaseUrl below.
            this.SitePath = token.Token.GetEndPoint();
        }

        public String BaseUrl { get; set; }

        public String LinkKind { get; set; }

        public String Role { get; set; }

        public override string ResolveBaseURL()
        {
            return BaseUrl;
        }

        public override string ResolveAction()
        {
            return "/ShareLink";
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }

        // The post content is intentionally hand cranked because the native version
        // exposes a strongly typed object which is then serialized. Therefore, any 
        // missing property during serialization would be the result of missing object
        // definitions and not the result of a missing json field.
        
        public override CPDictionary ResolveAdditionalHeaderFields()
        {
            CPDictionary headerFields = new CPDictionary();
            // Verbose OData wraps the reply under a top-level "d" object, which is the first key
            // ProcessJSONResponse looks up.
            headerFields["Accept"] = "application/json;odata=verbose";
            headerFields["Content-Type"] = "application/json;odata=verbose";
            return headerFields;
        }

        public override string ResolvePostContent()
        {
            // LinkKind and Role are spliced in without added quotes, so each must already be valid
            // JSON text; with LinkKind "2" and Role "1" the settings read "linkKind":2 and
            // "role":1.
            return "{\"request\":{\"createLink\":true,\"settings\":{\"linkKind\":" + LinkKind + ",\"expiration\":null,\"role\":" + Role + ",\"restrictShareMembership\":false,\"updatePassword\":false,\"password\":\"\"}}}";
        }

        public override Object ProcessJSONResponse(CPJSONObject response)
        {
            // Walks d, then ShareLink, then sharingLinkInfo, then Url; if any level is missing the
            // result stays null and null is returned instead of failing.
            String shareLinkUrl = null;
            CPJSONObject resultDictionary = response.ResolveJSONForKey("d");
            if (resultDictionary != null)
            {
                CPJSONObject shareLink = resultDictionary.ResolveJSONForKey("ShareLink");
                if (shareLink != null)
                {
                    CPJSONObject sharingLinkInfo = shareLink.ResolveJSONForKey("sharingLinkInfo");
                    if (sharingLinkInfo != null)
                    {
                        shareLinkUrl = sharingLinkInfo.ResolveStringForKey("Url");
                    }
                }
            }

            return shareLinkUrl;
        }
    }
}
