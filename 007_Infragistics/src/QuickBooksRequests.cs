/*
 * Builds QuickBooks HTTP requests through HttpRequestBuilder, with a keyless
 * QuickBooksOAuthProvider and the caller's token state. Realm requests target the company path for
 * an explicit realm, or else for the realm saved in the account's user info. The user-data request
 * fetches the OpenID user-info endpoint, merges the realm and subject from the ID token into the
 * returned JSON, and wraps the result as QuickBooksUserInfo.
 */
namespace Infragistics
{
    public class QuickBooksRequests
    {
        public QuickBooksRequests()
        {
        }

        public static readonly string RealmIdProperty = "realmid";
        public static readonly string  QUERY = "query";

        public static HttpRequestBuilder BuilderForRealm(string contextId, TokenState tokenState, string realmId)
        {
            return Builder(contextId, tokenState).SetURL(QuickBooksOAuthProvider.GetRealmBaseUrl(RealmId(tokenState, realmId)));
        }

        private static HttpRequestBuilder Builder(string contextId, TokenState tokenState)
        {
            // A new provider with no keys is made for each request.
            return HttpRequestBuilder.Create(new QuickBooksOAuthProvider(contextId, null), tokenState);
        }

        public static IRequest RetrieveUserDataRequest(string contextId, TokenState tokenState, RequestSuccessBlock accountSuccess, RequestErrorBlock error)
        {
            string idToken = tokenState.Token.GetIDToken();
            // The ID token is decoded before the request runs; its payload, not the user-info
            // response, supplies the realm and subject.
            CPJSONObject idJson = TokenState.ConvertPayloadToJSON(idToken);
            
            return Builder(contextId, tokenState).SetURL(QuickBooksOAuthProvider.GetUserInfoUrl()).SetHttpMethod(SessionHTTPMethod.GET).SetRequestSuccessBlock((RequestBase r, object o) =>
            {
                ProcessUserDataResponse(accountSuccess, r, o, idJson);
            }).SetRequestErrorBlock(error).Build();
        }


        private static void ProcessUserDataResponse(RequestSuccessBlock accountSuccess, RequestBase r, object o, CPJSONObject idJson)
        {
            // For example, subject abc and realm 42 give user id "abc|42", which
            // QuickBooksOAuthProvider.AccountId later returns.
            CPJSONObject json = (CPJSONObject)o;
            // this is known from realm id from id token:
            string realmId = idJson.ResolveStringForKey(RealmIdProperty);
            // set realm id in cloud account json:
            json.SetValueForKey(RealmIdProperty, realmId);
            // set the userId in json:
            json.SetValueForKey(QuickBooksUserInfo.UserIdProperty, idJson.ResolveStringForKey("sub") + "|" + realmId);
            // set the environment:
            json.SetValueForKey(QuickBooksOAuthProvider.EnvironmentProperty, QuickBooksOAuthProvider.GetEnvironment());
            // deserialize:
            QuickBooksUserInfo account = new QuickBooksUserInfo(json);
            accountSuccess(r, account);
        }

        private static string RealmId(TokenState ts, string realmId)
        {
            // An explicit realm wins. Otherwise a saved QuickBooksUserInfo supplies it, and any
            // other user-info type gives null.
            return realmId == null? (ts.UserInfo is QuickBooksUserInfo ? ((QuickBooksUserInfo)ts.UserInfo).GetRealmId() : null) : realmId;
        }
    }
}
