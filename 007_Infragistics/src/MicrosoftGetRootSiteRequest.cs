/*
 * Builds a GET-style request for the root SharePoint site through Microsoft Graph and turns the
 * JSON reply into a SharePointSiteGraphObject.
 */
using System;

namespace Infragistics
{

    public class MicrosoftGetRootSiteRequest : MicrosoftRequestBase
    {       
        public MicrosoftGetRootSiteRequest( String contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error )
            : base( contextId, "GetRootSite", token, success, error )
        {
        }

        public override String ResolveBaseURL()
        {
            // The base URL ends in "/" so that the relative action "sites/root" can be appended
            // directly.
            return MicrosoftRequestBase.GraphURL + Version + "/";
        }

        public override String ResolveAction()
        {
            return "sites/root";
        }

        public override Object ProcessJSONResponse(CPJSONObject response)
        {
            return new SharePointSiteGraphObject(response);
        }

        public override void Error(CloudError message)
        {
            base.Error(message);
        }

    }
}
