/*
 * Builds the Render SOAP call for an execution that already has an id, and returns the Result
 * element of the reply. The Resolve overrides give a POST of XML to the execution service path
 * under the stored base URL, with a Render SOAPAction. The envelope carries ExecutionId in an
 * ExecutionHeader in the SOAP header and RenderFormat in the body. Both values are XML-escaped
 * before insertion.
 */
namespace Infragistics
{
	/**************************************************************/
	public class SSRSRenderRequest : SSRSNTLMAuthenticationBase
	{
		/**************************************************************/
		public string ExecutionId { get; set; }

		/**************************************************************/
		public string RenderFileName { get; set; }

		/**************************************************************/
		public string RenderFormat { get; set; }

		/**************************************************************/
		public SSRSRenderRequest( string key, string baseUrl, string username, string password, string domain,
			RequestSuccessBlock handler,
			RequestErrorBlock error )
			: base( key, baseUrl, username, password, domain, handler, error )
		{
		}

		/**************************************************************/
		public override string ResolveAction()
		{
			return "ReportExecution2005.asmx";
		}

		/**************************************************************/
		public override string ResolveBaseURL()
		{
			return _url;
		}

		/**************************************************************/
		public override SessionHTTPMethod ResolveHTTPMethod()
		{
			return SessionHTTPMethod.POST;
		}

		/**************************************************************/
		public override CPDictionary ResolveAdditionalHeaderFields()
		{
			// Headers from the base class are kept, and a null result is replaced by an empty
			// dictionary before the SOAPAction is added.
			CPDictionary dictionary = base.ResolveAdditionalHeaderFields();
			if ( dictionary == null )
			{
				dictionary = new CPDictionary();
			}

			// This action must match the Render element and namespace written in the body.
			dictionary["SOAPAction"] = "http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices/Render";
			return dictionary;
		}

		/**************************************************************/
		public override string ResolvePostContent()
		{
			// The ExecutionHeader ties this call to the execution named by ExecutionId. A null
			// ExecutionId or RenderFormat escapes to null and concatenates as empty text, which
			// gives an empty element.
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
			                   +
			                   "<soap:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">"
			                   +
			                   "<soap:Header xmlns=\"http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices\"><ExecutionHeader><ExecutionID>"
			                   + System.Security.SecurityElement.Escape( ExecutionId ) + "</ExecutionID></ExecutionHeader></soap:Header>"
			                   + "<soap:Body>"
			                   + "<Render xmlns=\"http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices\">"
			                   + "<Format>" + System.Security.SecurityElement.Escape( RenderFormat ) + "</Format></Render>"
			                   + "</soap:Body>"
			                   + "</soap:Envelope>";
		}

		/**************************************************************/
		public override SessionContentType ResolveContentType()
		{
			return SessionContentType.XML;
		}

		/**************************************************************/
		public override SessionResponseType ResolveResponseType()
		{
			return SessionResponseType.XML;
		}

		/**************************************************************/
		public override object ProcessXMLResponse( NativeXmlProxy response )
		{
			// The first Result element is returned as the element itself, not its text, and any
			// reading of its content is left to the caller. Indexing [0] assumes the reply
			// contains a Result element.
			return (NativeXmlElementProxy)response.FindElementsByName( "Result" )[0];
		}

		/**************************************************************/
		public override void Error( CloudError error )
		{
			// Errors go straight to the base class with no extra handling here.
			base.Error( error );
		}
	}
}
