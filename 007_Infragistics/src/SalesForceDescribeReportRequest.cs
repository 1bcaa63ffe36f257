/*
 * Builds the describe request for one analytics report. The report id goes into the action path,
 * and all other request settings come from SalesForceRequestBase.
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
	public  class SalesForceDescribeReportRequest : SalesForceRequestBase
	{
		public SalesForceDescribeReportRequest(string key, TokenState token, string baseUrl, string reportId, RequestSuccessBlock success, RequestErrorBlock error) : base(key, token, success, error)
		{
			this._baseURL = baseUrl;
			this._reportId = reportId;
		}
		public override string ResolveAction()
		{
			// For reportId "R1" the action is "/analytics/reports/R1/describe", placed below the
			// versioned base URL.
			return "/analytics/reports/" + this._reportId + "/describe";
		}
		private string _reportId;
	}
}
