/*
 * Lists SharePoint site users with a GET request and turns each JSON entry into a SharePointUser.
 * The query keeps only login name, email and title, sorts by title and asks for at most 500 users.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Xml.Serialization;
using System.Runtime;
using System.Web;
using System.Linq;
using DateTime = System.DateTime;
using StringBuilder = System.Text.StringBuilder;
using Console = System.Console;

namespace Infragistics
{
	public  class SharePointGetPeopleRequest : SharePointRequestBase
	{
		public SharePointGetPeopleRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "SharePointGetPeople", token, success, error)
		{
			this.SitePath = token.Token.GetEndPoint();
		}
		public override SessionHTTPMethod ResolveHTTPMethod()
		{
			return SessionHTTPMethod.GET;
		}
		public override CPDictionary ResolveAdditionalHeaderFields()
		{
			CPDictionary headers = new CPDictionary();
			headers["Accept"] = "application/json";
			return headers;
		}
		public override string ResolveAction()
		{
			// Users beyond the first 500 are not requested, and this class follows no further
			// pages.
			return "/web/siteusers?$select=LoginName,Email,Title&$orderby=Title&$top=500";
		}
		public override object ProcessJSONResponse(CPJSONObject response)
		{
			CPList users = new CPList();
			// Each element of "value" is wrapped as its own JSON object before SharePointUser
			// reads it. An empty array gives an empty list.
			CPList values = response.ResolveListForKey("value");
			for (int count = values.Count, i = 0; i < count; i++)
			{
				users.Add(new SharePointUser(CPJSONObject.CreateFromJSONObject(values[i])));
			}
			return users;
		}
		public override void Error(CloudError message)
		{
			base.Error(message);
		}
	}
}
