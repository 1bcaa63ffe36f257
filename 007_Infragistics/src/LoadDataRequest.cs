/*
 * Fetches a URL with the inherited GET method and passes the raw response bytes to the success
 * handler.
 */
using System.Web;

namespace Infragistics
{
    /// <summary>
    /// Downloads the response of the specified request as a data
    /// </summary>
	public class LoadDataRequest : SessionRequestBase
	{
		private string _url;
		
		public LoadDataRequest(string url, RequestSuccessBlock success, RequestErrorBlock error)  
		:  base(success, error)
		{
			this._url = url;
		}

        public override CPDictionary ResolveAdditionalHeaderFields() {
            CPDictionary headers = new CPDictionary();
            headers["User-Agent"] = "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/535.2 (KHTML, like Gecko) Chrome/15.0.874.121 Safari/535.2";
            return headers;
        }
        public override string ResolveAction() {
            return "";

        }
	    /// <summary>
	    /// ResolveURL appends the empty action, and the base ResolveParams is empty, so no query
	    /// string is added and the request goes to this URL exactly as given.
	    /// </summary>
	    public override string ResolveBaseURL() {
	        return this._url;
	    }

        public override SessionResponseType ResolveResponseType() {
            return SessionResponseType.DATA;

        }

	    /// <summary>
	    /// SessionComplete calls this for DATA responses, and the array reaches Success unchanged.
	    /// </summary>
	    public override object ProcessDataResponse(System.Array response)
	    {
		    return response;
	    }
	}
}
