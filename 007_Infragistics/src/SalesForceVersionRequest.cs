/*
 * Asks the instance which API versions it offers. It uses the bare instance URL without the
 * version path, and it reads the reply as a string because the body is a top-level JSON array.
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
	public  class SalesForceVersionRequest : SalesForceRequestBase
	{
		public SalesForceVersionRequest(string key, TokenState token, string baseUrl, RequestSuccessBlock success, RequestErrorBlock error) : base(key, token, success, error)
		{
			this._baseURL = baseUrl;
		}
		public override string ResolveAction()
		{
			return "/services/data/";
		}
		public override string ResolveBaseURL()
		{
			return this._baseURL;
		}
		public override SessionResponseType ResolveResponseType()
		{
			return SessionResponseType.STRING;
		}
		public override object ProcessStringResponse(string response)
		{
			// Wrapping lets the object parser handle the array: "[{...}]" becomes {"result":
			// [{...}]}, and the list under "result" is returned.
			CPJSONObject wrapped = CPJSONObject.CreateFromString("{ \"result\" : " + response + "}");
			if (wrapped.ContainsKey("result"))
			{
				return wrapped.ResolveListForKey("result");
			}
			return null;
		}
	}
}
