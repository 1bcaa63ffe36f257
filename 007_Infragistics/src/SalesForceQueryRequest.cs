/*
 * Builds a SOQL query request, or follows the next-page link from an earlier query. The reply JSON
 * is returned unchanged.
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
	public  class SalesForceQueryRequest : SalesForceRequestBase
	{
		public SalesForceQueryRequest(string key, TokenState token, string baseUrl, string selectFields, string entity, string whereStatement, string groupByStatement, string nextRecordsUrl, RequestSuccessBlock success, RequestErrorBlock error) : base(key, token, success, error)
		{
			this._baseURL = baseUrl;
			this._entity = entity;
			this._fields = selectFields;
			this._nextRecordsUrl = nextRecordsUrl;
			this._whereStatement = whereStatement;
			this._groupByStatement = groupByStatement;
		}
		public override string ResolveAction()
		{
			// A next-records URL from an earlier reply already contains the API version path,
			// which ResolveBaseURL adds again, so that part is removed here. For
			// "/services/data/v48.0/query/01g-2000" the action becomes "/query/01g-2000".
			if (!NullHelpers.IsNull(this._nextRecordsUrl) && this._nextRecordsUrl.Length != 0)
			{
				return this._nextRecordsUrl.Replace(this.ResolveAPIVersionPath(), "");
			}
			// A null where statement adds nothing. Fields "Id,Name" and entity "Account" with no
			// clauses give "SELECT Id,Name FROM Account " with a trailing space.
			string query = "SELECT " + this._fields + " FROM " + this._entity + " " + this._whereStatement;
			if (!NullHelpers.IsNull(this._groupByStatement))
			{
				query = query + " " + this._groupByStatement;
			}
			string encodedQuery = NativeStringUtility.EncodeURIQueryParam(query);
			// Any '+' left after encoding is sent as %2B.
			encodedQuery = encodedQuery.Replace("+", "%2B");
			return "/query/?q=" + encodedQuery;
		}
		public override object ProcessJSONResponse(CPJSONObject response)
		{
			return response;
		}
		protected string _entity;
		protected string _fields;
		protected string _nextRecordsUrl;
		protected string _whereStatement;
		protected string _groupByStatement;
	}
}
