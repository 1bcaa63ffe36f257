/*
 * Runs one analytics report by sending a body supplied by the caller to the report's path. Unlike
 * the describe request, it switches the method to POST and returns the stored body unchanged from
 * ResolvePostContent. The base class declares that body as JSON.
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
	public  class SalesForceExecuteReportRequest : SalesForceRequestBase
	{
		public SalesForceExecuteReportRequest(string key, TokenState token, string baseUrl, string reportId, string postContent, RequestSuccessBlock success, RequestErrorBlock error) : base(key, token, success, error)
		{
			this._baseURL = baseUrl;
			this._reportId = reportId;
			this._postContent = postContent;
		}
		public override string ResolveAction()
		{
			return "/analytics/reports/" + this._reportId;
		}
		public override SessionHTTPMethod ResolveHTTPMethod()
		{
			return SessionHTTPMethod.POST;
		}
		public override string ResolvePostContent()
		{
			// The body is returned as given, with no check or encoding, so the caller must pass a
			// complete body.
			return this._postContent;
		}
		private string _reportId;
		private string _postContent;
	}
}
