/*
 * Builds a SOAP Retrieve call for Marketing Cloud as a hand-written XML envelope. The access token
 * from the token's JSON goes into a fueloauth header, and an optional account id becomes a
 * ClientIDs block. The body then holds one of two things: a ContinueRequest id that fetches the
 * next part of an earlier retrieve, or a new query made of the object type, the property names and
 * optional filter XML. The SOAPAction header is set to Retrieve on top of whatever headers the
 * base class supplies.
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
	public  class SalesForceMarketingCloudRetrieveRequest : SalesForceMarketingCloudSoapRequestBase
	{
		public SalesForceMarketingCloudRetrieveRequest(string accountId, string continueRequestId, string objectType, CPList objectProperties, string xmlFilters, GenericOAuthProvider oauthProvider, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base("SalesForceMarketingCloudRetrieveRequest", oauthProvider, token, success, error)
		{
			this._accountId = accountId;
			this._continueRequestId = continueRequestId;
			this._objectType = objectType;
			this._objectProperties = objectProperties;
			this._xmlFilters = xmlFilters;
		}
		public  override string ResolveAction()
		{
			return null;
		}
		public  override SessionHTTPMethod ResolveHTTPMethod()
		{
			return SessionHTTPMethod.POST;
		}
		public  override CPDictionary ResolveAdditionalHeaderFields()
		{
			CPDictionary headers = base.ResolveAdditionalHeaderFields();
			// The base class may return null, so a new dictionary is created before the SOAPAction
			// entry is added.
			if (NullHelpers.IsNull(headers))
			{
				headers = new CPDictionary();
			}
			headers["SOAPAction"] = "Retrieve";
			return headers;
		}
		public  override string ResolvePostContent()
		{
			SalesForceMarketingCloudXmlBuilder builder = new SalesForceMarketingCloudXmlBuilder();
			builder.OpenNode("soapenv:Envelope", "xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"").OpenNode("soapenv:Header").OpenNode("fueloauth", "xmlns=\"http://exacttarget.com\"").AddContent(((CPJSONObject)base.TokenState.Token).ResolveStringForKey("access_token")).CloseNode("fueloauth").CloseNode("soapenv:Header").OpenNode("soapenv:Body").OpenNode("RetrieveRequestMsg", "xmlns=\"http://exacttarget.com/wsdl/partnerAPI\"");
			if (!NullHelpers.IsNull(this._accountId))
			{
				builder.OpenNode("ClientIDs").OpenNode("ID").AddContent(this._accountId).CloseNode("ID").CloseNode("ClientIDs");
			}
			builder.OpenNode("RetrieveRequest");
			// A continue id takes priority. When it is set, the object type, properties and
			// filters are not written at all.
			if (!NullHelpers.IsNull(this._continueRequestId))
			{
				builder.OpenNode("ContinueRequest").AddContent(this._continueRequestId).CloseNode("ContinueRequest");
			}
			else
			{
				SalesForceMarketingCloudXmlBuilder propertiesBuilder = new SalesForceMarketingCloudXmlBuilder();
				// Properties are collected in a separate builder so they can be placed after
				// ObjectType. _objectProperties must not be null on this path. For
				// ["Name","Email"] this gives
				// <Properties>Name</Properties><Properties>Email</Properties>.
				for (int i = 0; i < this._objectProperties.Count; i++)
				{
					propertiesBuilder.OpenNode("Properties").AddContent((string)this._objectProperties[i]).CloseNode("Properties");
				}
				builder.OpenNode("ObjectType").AddContent(this._objectType).CloseNode("ObjectType").AddContent(propertiesBuilder.GetString());
				if (!NullHelpers.IsNull(this._xmlFilters))
				{
					// The filter text is inserted as it stands, so it must already be well-formed
					// XML for the Retrieve request.
					builder.AddContent(this._xmlFilters);
				}
			}
			// Nodes are closed in the reverse order of opening, because the builder keeps no
			// record of which nodes are open.
			builder.CloseNode("RetrieveRequest").CloseNode("RetrieveRequestMsg").CloseNode("soapenv:Body").CloseNode("soapenv:Envelope");
			return builder.GetString();
		}
		private string _accountId;
		private string _continueRequestId;
		private string _objectType;
		private CPList _objectProperties;
		private string _xmlFilters;
	}

}
