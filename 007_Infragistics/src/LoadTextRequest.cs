/*
 * Fetches a URL with GET and passes the body to the success handler as a string, because the
 * inherited ProcessStringResponse returns it unchanged.
 */
using System.Web;

namespace Infragistics
{
    /// <summary>
    /// Downloads the request from a specified URL and parses it as a text response
    /// </summary>
	public class LoadTextRequest : SessionRequestBase
	{
		private string _url;

        public LoadTextRequest(string url, RequestSuccessBlock success, RequestErrorBlock error)
            :  base(success, error)
        {
            this._url = url;
        }

        public override string ResolveAction() {
            return "";
        }
        public override string ResolveBaseURL() {
	        return this._url;
	    }

        public override SessionResponseType ResolveResponseType() {
            return SessionResponseType.STRING;

        }
        /// <summary>
        /// Only a User-Agent header is added here, so CreateSession finds no content-type header
        /// and falls back to application/json from the base ResolveContentType.
        /// </summary>
        public override CPDictionary ResolveAdditionalHeaderFields() {
            CPDictionary headers = new CPDictionary();
            headers["User-Agent"] = "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/535.2 (KHTML, like Gecko) Chrome/15.0.874.121 Safari/535.2";
            return headers;

        }
	}
}
