/*
 * Deletes a SharePoint item by sending a POST that carries an X-HTTP-Method: DELETE override
 * header, addressed directly at the percent-encoded PathIdentifier.
 */
using System;

namespace Infragistics
{
    public class SharePointDeleteRequest : SharePointRequestBase
    {
        public SharePointDeleteRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "SharePointDelete", token, success, error)
        {
        }

        public String PathIdentifier { get; set; }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.POST;
        }

        public override CPDictionary ResolveAdditionalHeaderFields()
        {
            CPDictionary dictionary = new CPDictionary();
            // The override header tells the server to handle this POST as a delete; without it the
            // call would be a plain POST.
            dictionary["X-HTTP-Method"] = "DELETE";
            return dictionary;
        }

        public override String ResolveURL()
        {
            // PathIdentifier alone forms the URL, so it must be the item's full address;
            // ResolveAction adds nothing.
            return NativeRequestUtility.Utility().URLStringByAddingPercentEncoding(this.PathIdentifier);
        }

        public override string ResolveAction()
        {
            return null;
        }
    }
}
