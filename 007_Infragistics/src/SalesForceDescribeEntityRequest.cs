/*
 * Builds the request that describes one object type. The entity name goes into the action path,
 * and every other request setting comes from SalesForceRequestBase.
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
	public  class SalesForceDescribeEntityRequest : SalesForceRequestBase
	{
		public SalesForceDescribeEntityRequest(string key, TokenState token, string baseUrl, string entity, RequestSuccessBlock success, RequestErrorBlock error) : base(key, token, success, error)
		{
			// This runs after the base constructor, so the given baseUrl replaces the instance_url
			// read from the token.
			this._baseURL = baseUrl;
			this._entity = entity;
		}
		public override string ResolveAction()
		{
			return "/sobjects/" + this._entity + "/describe";
		}
		protected string _entity;
	}

}
