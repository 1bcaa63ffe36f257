/*
 * Shared base for SharePoint file operations. It holds the source and destination paths, takes the
 * site path from the token's endpoint, and sends a POST that asks for verbose OData JSON. Its own
 * action is empty and its reply handler returns null, so subclasses supply the real call.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Xml.Serialization;
using System.Runtime;
using System.Web;
using DateTime = System.DateTime;
using StringBuilder = System.Text.StringBuilder;
using Console = System.Console;

namespace Infragistics
{
	public  class SharePointFileRequest : SharePointRequestBase
	{
		public string FilePath
		{
			get; set;
		}
		public string DestinationPath
		{
			get; set;
		}
		public SharePointFileRequest(string contextId, string key, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, key, token, success, error)
		{
			this.SitePath = token.Token.GetEndPoint();
		}
		public override SessionHTTPMethod ResolveHTTPMethod()
		{
			return SessionHTTPMethod.POST;
		}
		public override CPDictionary ResolveAdditionalHeaderFields()
		{
			// A new dictionary is built without calling the base class, so these headers replace
			// any the base would supply.
			CPDictionary headers = new CPDictionary();
			headers["Accept"] = "application/json;odata=verbose";
			return headers;
		}
		public override string ResolveAction()
		{
			return "";
		}
		public override object ProcessJSONResponse(CPJSONObject response)
		{
			return null;
		}
		public override void Error(CloudError message)
		{
			base.Error(message);
		}
	}
}
