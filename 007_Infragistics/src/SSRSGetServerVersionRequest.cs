/*
 * Asks an SSRS report server for its version by sending a ListChildren SOAP call on the root
 * folder, non-recursive, and reading the ReportServerVersionNumber element from the reply. The
 * is2005 flag picks the 2005 or 2010 endpoint, SOAP namespace and folder element name together.
 * URL and credentials come from SSRSNTLMAuthenticationBase.
 */
namespace Infragistics
{
	public class SSRSGetServerVersionRequest : SSRSNTLMAuthenticationBase
	{

		//
		// INSTANCE VARIABLES
		//

		private bool _is2005;
		/// <summary>
		/// Chosen once in the constructor and used both in the SOAPAction header and as the
		/// ListChildren element namespace, so the two always match.
		/// </summary>
		private string _namespace;

		//
		// INITIALIZATION
		//


		public SSRSGetServerVersionRequest(
			string key,
			string baseUrl,
			string username,
			string password,
			string domain,
			bool is2005,
			RequestSuccessBlock handler,
			RequestErrorBlock error)
			: base(key,
			baseUrl,
			username,
			password,
			domain,
			handler,
			error)
		{
			_is2005 = is2005;
			if (_is2005)
			{
				_namespace = "http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices";
			} 
			else 
			{
				_namespace = "http://schemas.microsoft.com/sqlserver/reporting/2010/03/01/ReportServer";
			}
		}

		//
		// URLS
		//

		public override string ResolveAction()
		{
			if (! _is2005)
			{
				return "ReportService2010.asmx";
			}

			return "ReportService2005.asmx";
		}

		public override string ResolveBaseURL()
		{
			return _url;
		}

		public override SessionHTTPMethod ResolveHTTPMethod()
		{
			return SessionHTTPMethod.POST;
		}

		public override CPDictionary ResolveAdditionalHeaderFields()
		{
			CPDictionary initialFields = base.ResolveAdditionalHeaderFields();
			if (null == initialFields) 
			{
				initialFields = new CPDictionary();
			}

			// Overwrites any SOAPAction from the base headers; other base headers are kept.
			initialFields["SOAPAction"] = _namespace + "/ListChildren";

			return initialFields;
		}
		
		public override string ResolvePostContent()
		{
			string path = "/";
			string recursive = "false";
			string postString = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
			postString += "<soap:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">";
			postString += "<soap:Body>";
			postString += "<ListChildren xmlns=\"" + _namespace + "\">";

			// The 2005 service names the folder element Item, the 2010 service ItemPath.
			if (_is2005)
			{
				postString += "<Item>" + path + "</Item><Recursive>" + recursive + "</Recursive>";
			}
			else
			{
				postString += "<ItemPath>" + path + "</ItemPath><Recursive>" + recursive + "</Recursive>";
			}

			postString += "</ListChildren>";
			postString += "</soap:Body>";
			postString += "</soap:Envelope>";
			
			return postString;
		}

		public override SessionContentType ResolveContentType()
		{
			return SessionContentType.XML;
		}

		public override SessionResponseType ResolveResponseType()
		{
			return SessionResponseType.XML;
		}

		//
		// RESPONSE PROCESSING
		//

		public override object ProcessXMLResponse(NativeXmlProxy response)
		{
			// Only the first match is used; a reply without the element yields an empty string
			// rather than an error.
			CPList xmlNodes = response.FindElementsByName("ReportServerVersionNumber");
			if (xmlNodes.Count > 0)
			{
				NativeXmlElementProxy toChange = (NativeXmlElementProxy)xmlNodes[0];
				return toChange.GetElementText();
			}

			return "";
		}

		//
		// ERROR STUFF
		//

		public override void Error(CloudError error)
		{
			base.Error(error);

		}
	}
}
