/*
 * Builds the SetExecutionParameters SOAP call that sends parameter values for an existing
 * execution, and parses the updated parameter list from the reply. ReportParameters maps each
 * parameter name either to one value or to a CPList of values. ResolvePostContent writes one
 * ParameterValue element per value, after an ExecutionHeader carrying ExecutionId.
 * ProcessXMLResponse reads the reply with the same steps as the LoadReport parser and returns an
 * SSRSSetExecutionParametersResponse.
 */
using System;

namespace Infragistics
{
	/**************************************************************/
	public class SSRSSetExecutionParametersRequest : SSRSNTLMAuthenticationBase
	{
		/**************************************************************/
		public CPDictionary ReportParameters { get; set; }

		/**************************************************************/
		public string ReportUrl { get; set; }

		/**************************************************************/
		public string ExecutionId { get; set; }

		/**************************************************************/
		public SSRSSetExecutionParametersRequest( string key, string baseUrl, string username, string password, string domain,
			RequestSuccessBlock handler, RequestErrorBlock error )
			: base( key, baseUrl, username, password, domain, handler, error )
		{
			// The dictionary starts empty, so a request sent without adding entries posts an empty
			// Parameters element.
			ReportParameters = new CPDictionary();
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
			// Headers from the base class are kept, and a null result becomes an empty dictionary
			// before the SOAPAction is added.
			CPDictionary dictionary = base.ResolveAdditionalHeaderFields();
			if ( dictionary == null )
			{
				dictionary = new CPDictionary();
			}

			// This action must match the SetExecutionParameters element and namespace written in
			// the body.
			dictionary["SOAPAction"] = "http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices/SetExecutionParameters";
			return dictionary;
		}

		/**************************************************************/
		public override string ResolvePostContent()
		{
			string postContent = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
			postContent +=
				"<soap:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">";
			// The execution id goes in the SOAP header and is escaped like every value. A null id
			// gives an empty ExecutionID element.
			postContent +=
				"<soap:Header xmlns=\"http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices\"><ExecutionHeader><ExecutionID>" +
				System.Security.SecurityElement.Escape( ExecutionId ) + "</ExecutionID></ExecutionHeader></soap:Header>";
			postContent += "<soap:Body>";

			postContent +=
				"<SetExecutionParameters xmlns=\"http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices\">";

			// With no entries, the request sends the self-closing form <Parameters />.
			if ( ReportParameters.Count == 0 )
			{
				postContent += "<Parameters />";
			}
			else
			{
				postContent += "<Parameters>";
				// Keys come from NativeDictionaryUtility.GetKeys, and entries are written in that
				// list's order. Each key is used as a parameter name.
				CPList keys = NativeDictionaryUtility.GetKeys( ReportParameters );
				for ( int i = 0; i < keys.Count; i++ )
				{
					// Each key opens one ParameterValue here. Every path below must close it, and
					// must open a further one for each extra value.
					postContent += "<ParameterValue>";
					string key = (string)keys[i];

					// A CPList value stands for a multi-valued parameter. Each item becomes its
					// own ParameterValue with the same Name.
					if ( ReportParameters[key] is CPList )
					{
						CPList parameterList = (CPList)ReportParameters[key];
						// An empty list closes the already opened element with only the Name.
						if ( parameterList.Count == 0 )
						{
							postContent += "<Name>" + System.Security.SecurityElement.Escape( key ) + "</Name>";
							postContent += "</ParameterValue>";
						}
						// The first item fills the element already opened, and later items open a
						// new one. For key "Region" with ["East", "West"], the output is
						// <ParameterValue><Name>Region</Name><Value>East</Value></ParameterValue><ParameterValue><Name>Region</Name><Value>West</Value></ParameterValue>.
						for ( int j = 0; j < parameterList.Count; j++ )
						{
							// Items are turned into strings with NativeStringUtility.ToString
							// before escaping, so non-string values in the list are accepted.
							string parameter = NativeStringUtility.ToString( parameterList[j] );
							if ( j > 0 )
							{
								postContent += "<ParameterValue>";
							}

							postContent += "<Name>" + System.Security.SecurityElement.Escape( key ) + "</Name>";
							postContent += "<Value>" + System.Security.SecurityElement.Escape( parameter ) + "</Value>";

							postContent += "</ParameterValue>";
						}
					}
					else
					{
						// Any value that isn't a CPList is sent as one ParameterValue holding its
						// string form, with both name and value escaped.
						string parameter = NativeStringUtility.ToString( ReportParameters[key] );
						postContent += "<Name>" + System.Security.SecurityElement.Escape( key ) + "</Name>";
						postContent += "<Value>" + System.Security.SecurityElement.Escape( parameter ) + "</Value>";

						postContent += "</ParameterValue>";
					}
				}

				// Closes the Parameters element opened before the loop. The empty case above needs
				// no closing tag.
				postContent += "</Parameters>";
			}

			postContent += "</SetExecutionParameters>";

			postContent += "</soap:Body>";
			postContent += "</soap:Envelope>";

			return postContent;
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
			// The reply is parsed with the same steps as the LoadReport request: the first
			// ExecutionID gives the id, and every child of the Parameters element inside the first
			// executionInfo becomes one parameter.
			SSRSSetExecutionParametersResponse setExecutionParametersResponse = new SSRSSetExecutionParametersResponse(
				( (NativeXmlElementProxy)response.FindElementsByName( "ExecutionID" )[0] ).GetElementText() );

			NativeXmlElementProxy parametersElement =
				(NativeXmlElementProxy)
					((NativeXmlElementProxy)response.FindElementsByName( "executionInfo" )[0]).FindElementsByName(
						"Parameters" )[0];

			// The child count is taken once. Each child is cast to NativeXmlElementProxy and
			// treated as one parameter element.
			int parametersCount = parametersElement.GetChildNodes().Count;
			CPList parameters = parametersElement.GetChildNodes();
			for ( int i = 0; i < parametersCount; i++ )
			{
				NativeXmlElementProxy parameterElement = (NativeXmlElementProxy)parameters[i];

				SSRSReportParameter parameter = new SSRSReportParameter();
				// Name, Type, the flag elements, Prompt and State are each read through [0], so
				// every parameter element must contain them.
				parameter.Name = ( (NativeXmlElementProxy)parameterElement.FindElementsByName( "Name" )[0] ).GetElementText();
				parameter.ParameterType =
					SSRSReportParameter.ParameterTypeFromString(
						( (NativeXmlElementProxy)parameterElement.FindElementsByName( "Type" )[0] ).GetElementText() );
				// Flags are true only for the exact text "true"; any other text, such as "True",
				// reads as false.
				parameter.IsNullable = ( (NativeXmlElementProxy)parameterElement.FindElementsByName( "Nullable" )[0] ).GetElementText()
					                       .Equals( "true" )
					? true
					: false;
				parameter.AllowBlank =
					( (NativeXmlElementProxy)parameterElement.FindElementsByName( "AllowBlank" )[0] ).GetElementText()
					                                                                                .Equals( "true" )
						? true
						: false;
				parameter.MultiValue =
					( (NativeXmlElementProxy)parameterElement.FindElementsByName( "MultiValue" )[0] ).GetElementText()
					                                                                                .Equals( "true" )
						? true
						: false;
				parameter.QueryParameter =
					( (NativeXmlElementProxy)parameterElement.FindElementsByName( "QueryParameter" )[0] ).GetElementText()
					                                                                                    .Equals( "true" )
						? true
						: false;
				parameter.Prompt = ( (NativeXmlElementProxy)parameterElement.FindElementsByName( "Prompt" )[0] ).GetElementText();
				parameter.PromptUser = ( (NativeXmlElementProxy)parameterElement.FindElementsByName( "PromptUser" )[0] )
				                       .GetElementText().Equals( "true" )
					? true
					: false;
				// A missing Dependencies, ValidValues or DefaultValues element leaves the empty
				// search result as the list. A present one is read from its first match through
				// the SSRSReportParameter helpers.
				CPList dependencies = parameterElement.FindElementsByName( "Dependencies" );

				if ( dependencies.Count == 0 )
				{
					parameter.Dependencies = dependencies;
				}
				else
				{
					parameter.Dependencies = SSRSReportParameter.ValuesForChildrenNamed( "Dependency",
						(NativeXmlElementProxy)dependencies[0] );
				}

				parameter.ValidValuesQueryBased =
					( (NativeXmlElementProxy)parameterElement.FindElementsByName( "ValidValuesQueryBased" )[0] )
						.GetElementText().Equals( "true" )
						? true
						: false;

				CPList validValues = parameterElement.FindElementsByName( "ValidValues" );

				if ( validValues.Count == 0 )
				{
					parameter.ValidValues = validValues;
				}
				else
				{
					parameter.ValidValues =
						SSRSReportParameter.ValidValuesFromElement(
							(NativeXmlElementProxy)parameterElement.FindElementsByName( "ValidValues" )[0] );
				}

				parameter.DefaultValuesQueryBased =
					( (NativeXmlElementProxy)parameterElement.FindElementsByName( "DefaultValuesQueryBased" )[0] )
					.GetElementText().Equals( "true" )
						? true
						: false;

				CPList defaultValues = parameterElement.FindElementsByName( "DefaultValues" );
				if ( defaultValues.Count == 0 )
				{
					parameter.DefaultValues = defaultValues;
				}
				else
				{
					parameter.DefaultValues = SSRSReportParameter.ValuesForChildrenNamed( "Value",
						(NativeXmlElementProxy)parameterElement.FindElementsByName( "DefaultValues" )[0] );
				}

				// State text that isn't recognized maps to NONE.
				parameter.ParameterState =
					SSRSReportParameter.ParameterStateFromString(
						( (NativeXmlElementProxy)parameterElement.FindElementsByName( "State" )[0] ).GetElementText() );
				// ErrorMessage is optional and stays null when the element is absent.
				if ( parameterElement.FindElementsByName( "ErrorMessage" ).Count == 0 )
				{
					parameter.ErrorMessage = null;
				}
				else
				{
					parameter.ErrorMessage =
						( (NativeXmlElementProxy)parameterElement.FindElementsByName( "ErrorMessage" )[0] ).GetElementText();
				}

				// Parameters keep the order in which they appear in the reply.
				setExecutionParametersResponse.ReportParameters.Add( parameter );
			}

			return setExecutionParametersResponse;
		}

		/**************************************************************/
		public override void Error( CloudError error )
		{
			// Errors go straight to the base class with no handling specific to this request.
			base.Error( error );
		}
	}
}
