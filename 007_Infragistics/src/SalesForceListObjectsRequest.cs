/*
 * Lists the object types available at the given instance URL.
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
	public  class SalesForceListObjectsRequest : SalesForceRequestBase
	{
		public SalesForceListObjectsRequest(string key, TokenState token, string baseUrl, RequestSuccessBlock success, RequestErrorBlock error) : base(key, token, success, error)
		{
			this._baseURL = baseUrl;
		}
		public override string ResolveAction()
		{
			return "/sobjects/";
		}
		public override object ProcessJSONResponse(CPJSONObject response)
		{
			// Only the "sobjects" list from the reply is returned. If that key is missing, the
			// caller receives null rather than an error.
			if (response.ContainsKey("sobjects"))
			{
				return response.ResolveListForKey("sobjects");
			}
			return null;
		}
	}
}
