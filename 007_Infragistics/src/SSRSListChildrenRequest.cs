/*
 * Lists the catalog items under one SSRS folder through a ListChildren SOAP call and turns the
 * reply into SSRSCatalogItem objects. Callers set Path and Recursive before the body is built. The
 * is2005 flag chooses the 2005 or 2010 endpoint, namespace, folder element and type element name.
 * ProcessXMLResponse returns a CPList with one item per CatalogItem element, in document order.
 */
using System; 

namespace Infragistics
{
	public class SSRSListChildrenRequest : SSRSNTLMAuthenticationBase
	{

		//
		// PROPERTIES
		//

		public string Path
		{
			get;
			set;
		}

		public bool Recursive
		{
			get;
			set;
		}

		//
		// INSTANCE VARIABLES
		//

		private bool _is2005;
		/// <summary>
		/// Chosen once in the constructor and shared by the SOAPAction header and the ListChildren
		/// element.
		/// </summary>
		private string _namespace;

		//
		// INITIALIZATION
		//


		public SSRSListChildrenRequest(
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

			// Replaces any SOAPAction from the base headers.
			initialFields["SOAPAction"] = _namespace + "/ListChildren";

			return initialFields;
		}
		
		public override string ResolvePostContent()
		{
			string postString = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
			postString += "<soap:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">";
			postString += "<soap:Body>";
			postString += "<ListChildren xmlns=\"" + _namespace + "\">";

			// Recursive is sent as lowercase true or false, the form xsd:boolean accepts.
			string r = Recursive ? "true" : "false";
			// Escapes &, <, >, quote and apostrophe, so a path like /Sales & Ops is sent as /Sales
			// &amp; Ops and the body stays well-formed.
			string escapedPath = System.Security.SecurityElement.Escape(Path);
			if (_is2005)
			{
				postString += "<Item>" + escapedPath + "</Item><Recursive>" + r + "</Recursive>";
			}
			else
			{
				postString += "<ItemPath>" + escapedPath + "</ItemPath><Recursive>" + r + "</Recursive>";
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
			CPList toReturn = new CPList();
			// An empty folder yields an empty list.
			CPList catalogItems = response.FindElementsByName("CatalogItem");
			for (int i = 0; i < catalogItems.Count; i++)
			{
				SSRSCatalogItem newItem = new SSRSCatalogItem();

				// The type element is Type in 2005 and TypeName in 2010; its text is parsed by
				// SSRSCatalogItem.ParseItemType.
				string typeString = _is2005 ? "Type" : "TypeName";
				NativeXmlElementProxy child = (NativeXmlElementProxy)catalogItems[i];

				// ID, Name, Path, the type, CreationDate, ModifiedDate, CreatedBy and ModifiedBy
				// are read from the first match without a count check. VirtualPath, Size,
				// Description and Hidden are read only when present.
				newItem.ItemId = ((NativeXmlElementProxy)child.FindElementsByName("ID")[0]).GetElementText();
				newItem.Name = ((NativeXmlElementProxy)child.FindElementsByName("Name")[0]).GetElementText();
				newItem.Path = ((NativeXmlElementProxy)child.FindElementsByName("Path")[0]).GetElementText();
				if (child.FindElementsByName("VirtualPath").Count > 0)
				{
					newItem.VirtualPath = ((NativeXmlElementProxy)child.FindElementsByName("VirtualPath")[0]).GetElementText();
				}
				newItem.ItemType = SSRSCatalogItem.ParseItemType(((NativeXmlElementProxy)child.FindElementsByName(typeString)[0]).GetElementText());
				if (child.FindElementsByName("Size").Count > 0)
				{
					// The Size text goes through a double and is then truncated to int, so '2048'
					// gives 2048 and '10.7' gives 10.
					newItem.Size = (int) NativeStringUtility.ConvertToDouble(((NativeXmlElementProxy)child.FindElementsByName("Size")[0]).GetElementText());
				}

				if (child.FindElementsByName("Description").Count > 0)
				{
					newItem.Description = ((NativeXmlElementProxy)child.FindElementsByName("Description")[0]).GetElementText();
				}

				if (child.FindElementsByName("Hidden").Count > 0)
				{
					string hiddenValue = ((NativeXmlElementProxy)child.FindElementsByName("Hidden")[0]).GetElementText();
					// Only the exact lowercase text 'true' sets Hidden; 'True' or a missing
					// element leaves it false.
					newItem.Hidden = hiddenValue.Equals("true") ? true : false;
				}
				else
				{
					newItem.Hidden = false;
				}

				string dateString = ((NativeXmlElementProxy)child.FindElementsByName("CreationDate")[0]).GetElementText();
				// One pattern serves both timestamps: a date and a time separated by a literal T,
				// then fractional seconds.
				string pattern = "yyyy-MM-dd'T'HH:mm:ss.FFF";

				newItem.CreationDate = NativeDateUtility.ParseString(dateString, pattern);
				string modifiedDateString = ((NativeXmlElementProxy)child.FindElementsByName("ModifiedDate")[0]).GetElementText();
				newItem.ModifiedDate = NativeDateUtility.ParseString(modifiedDateString, pattern);

				newItem.CreatedBy = ((NativeXmlElementProxy)child.FindElementsByName("CreatedBy")[0]).GetElementText();
				newItem.ModifiedBy = ((NativeXmlElementProxy)child.FindElementsByName("ModifiedBy")[0]).GetElementText();

				toReturn.Add(newItem);
			}

			return toReturn;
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
