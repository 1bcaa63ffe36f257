/*
 * Abstract base for SSRS SOAP requests. It declares a SOAP XML content type and an XML response,
 * and passes string and XML replies back unchanged so subclasses or the success handler can parse
 * them. Connection data and URL handling come from SSRSNTLMAuthenticationBase.
 */
namespace Infragistics
{
	public abstract class SSRSSoapRequestBase : SSRSNTLMAuthenticationBase
	{

		private bool _is2005;

		//
		// INITIALIZATION
		//

		public SSRSSoapRequestBase(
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
		}

		public SSRSSoapRequestBase(
			string key,
			string baseUrl,
			string username,
			string password,
			string domain,
			bool is2005,
			RequestSuccessBlock handler,
			RequestErrorBlock error,
			SessionRequestProgressUpdateBlock progress,
			SessionRequestFileDownloadedBlock downloaded)
			: base(key,
			baseUrl,
			username,
			password,
			domain,
			handler,
			error,
			progress,
			downloaded)
		{
			_is2005 = is2005;
		}

		public override string ResolveBaseURL()
		{
			return _url;
		}

		public override SessionContentType ResolveContentType()
		{
			return SessionContentType.SoapXML;
		}

		public override SessionResponseType ResolveResponseType()
		{
			return SessionResponseType.XML;
		}

		//
		// RESPONSE PROCESSING
		//

		public override object ProcessStringResponse(string response)
		{
			return response;
		}

		/// <summary>
		/// Returns the XML proxy itself without extracting anything; subclasses override this to
		/// parse it.
		/// </summary>
		public override object ProcessXMLResponse(NativeXmlProxy response)
		{
			return response;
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
