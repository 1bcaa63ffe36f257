/*
 * Defines how data.world API calls are assembled: RequestBuilder points a builder at the v0 API
 * with a data.world OAuth provider, and RetrieveUserDataRequest uses it to fetch the current user
 * as a DataDotWorldUserInfo.
 */
namespace Infragistics
{
    public class DataDotWorldRequests
    {
        #region Request handling

        public static IRequest RetrieveUserDataRequest(string contextId, TokenState tokenState, RequestSuccessBlock accountSuccess, RequestErrorBlock error)
        {
            // The request is a GET to the v0 base URL plus "/user"; the builder's provider is
            // created with null keys.
            return RequestBuilder(contextId, tokenState).AppendStringToURL("/user").SetHttpMethod(SessionHTTPMethod.GET).SetRequestSuccessBlock((r, o) =>
            {
                // The response object is cast to CPJSONObject, so a non-JSON result throws here
                // instead of reaching accountSuccess.
                accountSuccess(r, new DataDotWorldUserInfo((CPJSONObject)o));
            }).SetRequestErrorBlock(error).Build();
        }

        #endregion

        #region Request building

        public static HttpRequestBuilder RequestBuilder(string contextId, TokenState ts) => HttpRequestBuilder.Create(new DataDotWorldOAuthProvider(contextId, null), ts).SetURL("https://api.data.world/v0");

        #endregion
    }
}
