/*
 * Adapts a pair of delegates to OAuthTokenStateCallback: a refreshed TokenState goes to the
 * success block and a failure to the error block, with neither block checked for null.
 */
namespace Infragistics
{
    public class RQTokenStateRefreshCallback : OAuthTokenStateCallback
    {
        private TokenRecievedBlock _success;
        private CloudErrorBlock _error;

        public RQTokenStateRefreshCallback(TokenRecievedBlock success, CloudErrorBlock error)
        {
            _success = success;
            _error = error;
        }

        public void FoundTokenState(TokenState tokenState)
        {
            _success(tokenState);
        }

        public void TokenStateError(CloudError error)
        {
            _error(error);
        }
    }
}
