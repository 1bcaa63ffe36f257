using System;

#if POCKET_PC || WINCE || DOTNET_FRAMEWORK || MONOTOUCH || MONODROID || MIN_CF
#endif

namespace Infragistics
{
    /// <summary>
    /// Gets an organization.
    /// </summary>    
    public class MicrosoftOrganizationRequest : MicrosoftRequestBase
    {
        
        public MicrosoftOrganizationRequest( String contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error ) : base( contextId, "Organization", token, success, error )
        {
        }

        public override SessionHTTPMethod ResolveHTTPMethod()
        {
            return SessionHTTPMethod.GET;
        }

        public override string ResolveBaseURL()
        {
            return  MicrosoftRequestBase.GraphURL + "v1.0/";
        }

        public override string ResolveAction()
        {
            return "organization";
        }

        public override Object ProcessJSONResponse( CPJSONObject response)
        {            
            CPList responseList = response.ResolveListForKey( "value" );
            if ( responseList.Count == 0 )
            {
                return null;
            }

            return new MicrosoftOrganization(CPJSONObject.CreateFromJSONObject(responseList[0]));
        }
    }
}
