/*
 * Sends a caller-supplied string body as an HTTP POST to a caller-supplied URL and returns the
 * reply as a string. The base class builds the session from the Resolve overrides here, then
 * passes the processed response to the success handler.
 */
using System.Web;

namespace Infragistics
{
	public class GenericPostRequest : SessionRequestBase
	{
		private string _url;
		private string _body;
		
		
		
		public GenericPostRequest(string url, string body, RequestSuccessBlock success, RequestErrorBlock error)  
		:  base(success, error)
		{
			this._url = url;
			this._body = body;
		}

        /// <summary>
        /// CreateSession reads the Content-Type set here through
        /// URLRequest.GetContentTypeHeaderValue, and it takes precedence over GetContentTypeString,
        /// so the body is sent as text/plain even though ResolveContentType returns None.
        /// </summary>
        public override CPDictionary ResolveAdditionalHeaderFields() {
            CPDictionary headers = new CPDictionary();
            headers["User-Agent"] = "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/535.2 (KHTML, like Gecko) Chrome/15.0.874.121 Safari/535.2";
            headers["Content-Type"] = "text/plain";
            return headers;

        }
	    public override SessionContentType ResolveContentType() {
            return SessionContentType.None;

        }
        public override SessionHTTPMethod ResolveHTTPMethod() {
            return SessionHTTPMethod.POST;
        }

        public override string ResolveAction() {
            return "";

        }
        public override string ResolvePostContent() {
            return this._body;
        }

        public override string ResolveBaseURL() {
	        return this._url;
	    }

        public override SessionResponseType ResolveResponseType() {
            return SessionResponseType.STRING;

        }

        public override object ProcessDataResponse(System.Array response)
	    {
		    return response;
	    }
	}
}
