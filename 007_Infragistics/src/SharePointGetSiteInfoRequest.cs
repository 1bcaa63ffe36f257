/*
 * Reads the title of the SharePoint site in the token's endpoint with a GET request and returns
 * the JSON reply unchanged.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Xml.Serialization;
using System.Runtime;
using System.Web;
using StringBuilder = System.Text.StringBuilder;
using DateTime = System.DateTime;
using Console = System.Console;

namespace Infragistics
{
	public  class SharePointGetSiteInfoRequest : SharePointRequestBase
	{
		public SharePointGetSiteInfoRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "SharePointGetSiteInfo", token, success, error)
		{
			// The site path comes from the token, so the request targets the site the token holds
			// as its endpoint.
			this.SitePath = token.Token.GetEndPoint();
		}
		public override SessionHTTPMethod ResolveHTTPMethod()
		{
			return SessionHTTPMethod.GET;
		}
		public override CPDictionary ResolveAdditionalHeaderFields()
		{
			CPDictionary headers = new CPDictionary();
			// This is plain application/json, unlike the verbose OData form used by the file
			// requests.
			headers["Accept"] = "application/json";
			return headers;
		}
		public override string ResolveAction()
		{
			return "/web?$select=Title";
		}
		public override object ProcessJSONResponse(CPJSONObject response)
		{
			return response;
		}
	}
}
