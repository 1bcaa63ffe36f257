/*
 * Configures Marketing Cloud SOAP calls. The endpoint is the token's soap_instance_url with
 * Service.asmx appended, requests and responses are XML, and the parsed XML is returned unchanged.
 */
namespace Infragistics
{
    public abstract class SalesForceMarketingCloudSoapRequestBase : SalesForceMarketingCloudRequestBase
    {
        public SalesForceMarketingCloudSoapRequestBase(string key, GenericOAuthProvider oauthProvider, TokenState token, RequestSuccessBlock success, RequestErrorBlock error):
            base(key, oauthProvider, token, success, error)
        {
            if (token != null)
            {
                // Without a token the base URL stays null, and the endpoint becomes just
                // Service.asmx.
                _baseURL = token.Token.ResolveStringForKey("soap_instance_url");
            }
        }

        public override string ResolveBaseURL()
        {
            // Appended directly, so the instance URL needs its own trailing slash to form a path.
            return base.ResolveBaseURL() + "Service.asmx";
        }

        public override SessionResponseType ResolveResponseType()
        {
            return SessionResponseType.XML;
        }

        public override SessionContentType ResolveContentType()
        {
            return SessionContentType.XML;
        }

        public override object ProcessXMLResponse(NativeXmlProxy response)
        {
            return response;
        }
    }
}
