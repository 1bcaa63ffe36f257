/*
 * Fetches the signed-in user's profile from the userinfo endpoint on the login host and turns the
 * JSON reply into a SalesForceAccountUserInfo. It replaces the instance-based URL of
 * SalesForceRequestBase with a fixed login address and sends a POST with no content type. Errors
 * go straight to the base class, which handles the session refresh.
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
	public  class SalesForceGetAccountInfo : SalesForceRequestBase
	{
		public SalesForceGetAccountInfo(TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base("SalesForce_GetAccountInfo", token, success, error)
		{
		}
		public override string ResolveAction()
		{
			return "/userinfo";
		}
		public override string ResolveBaseURL()
		{
			return "https://login.salesforce.com/services/oauth2";
		}
		public override SessionHTTPMethod ResolveHTTPMethod()
		{
			return SessionHTTPMethod.POST;
		}
		public override SessionContentType ResolveContentType()
		{
			return SessionContentType.None;
		}
		public override object ProcessJSONResponse(CPJSONObject response)
		{
			return new SalesForceAccountUserInfo(response);
		}
		public override void Error(CloudError message)
		{
			base.Error(message);
		}
	}
}
