/*
 * Base for Marketing Cloud requests. It always uses the GenericOAuthProvider given at
 * construction, and takes its base URL from _baseURL, which only subclasses set.
 */
namespace Infragistics
{
    public abstract class SalesForceMarketingCloudRequestBase : OAuthRequestBase
    {
        private GenericOAuthProvider _genericOAuthProvider;
        /// <summary>
        /// Null until a subclass assigns it, and ResolveBaseURL returns it as is.
        /// </summary>
        protected string _baseURL;

        public SalesForceMarketingCloudRequestBase(string key, GenericOAuthProvider oauthProvider, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) :
            base(key, token, success, error)
        {
            _genericOAuthProvider = oauthProvider;
        }

        public override string ResolveBaseURL()
        {
            return _baseURL;
        }

        protected override OAuthProvider ResolveProvider(string contextId, TokenState token)
        {
            return _genericOAuthProvider;
        }
    }
}
