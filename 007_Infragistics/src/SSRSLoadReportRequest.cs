/*
 * Builds the LoadReport SOAP call of the report execution service and parses its reply. The
 * Resolve overrides give the request's parts: the action path, the stored base URL, POST, XML in
 * both directions, a SOAPAction header and an envelope naming ReportUrl. ProcessXMLResponse reads
 * the execution id and turns every child of executionInfo/Parameters into an SSRSReportParameter,
 * using the static helpers of SSRSReportParameter. It returns them in an SSRSLoadReportResponse in
 * reply order.
 */
using System;

namespace Infragistics
{
    /**************************************************************/
    public class SSRSLoadReportRequest : SSRSNTLMAuthenticationBase
    {
        private bool _is2005;

        /**************************************************************/
        public string ReportUrl { get; set; }

        /**************************************************************/
        public SSRSLoadReportRequest(string key, string baseUrl, string username, string password, string domain,
        bool is2005, RequestSuccessBlock handler, RequestErrorBlock error)
            : base(key, baseUrl, username, password, domain, handler, error)
        {
            _is2005 = is2005;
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
            // Headers supplied by the base class are kept. A null result is replaced by an empty
            // dictionary, so the SOAPAction entry can always be written.
            CPDictionary dictionary = base.ResolveAdditionalHeaderFields();
            if (dictionary == null)
            {
                dictionary = new CPDictionary();
            }

            // The SOAPAction value names the LoadReport operation in the same namespace as the
            // body element, as SOAP 1.1 expects. Changing one without the other makes the two
            // disagree.
            dictionary["SOAPAction"] =
            "http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices/LoadReport";
            return dictionary;
        }

        /**************************************************************/
        public override string ResolvePostContent()
        {
            // SecurityElement.Escape turns XML special characters in ReportUrl into entities, so a
            // path such as "/Sales&Costs" is sent as "/Sales&amp;Costs" and can't break the
            // envelope. A null ReportUrl escapes to null, which concatenates as empty text and
            // gives an empty Report element.
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                              + "<soap:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">"
                              + "<soap:Body>"
                              + "<LoadReport xmlns=\"http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices\">"
                              + "<Report>"
                              + System.Security.SecurityElement.Escape(ReportUrl)
                              + "</Report></LoadReport>"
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
        public override object ProcessXMLResponse(NativeXmlProxy response)
        {
            // The first ExecutionID element anywhere in the reply supplies the id. Indexing [0]
            // assumes the reply has at least one.
            SSRSLoadReportResponse loadReportResponse = new SSRSLoadReportResponse(
            ((NativeXmlElementProxy)response.FindElementsByName("ExecutionID")[0]).GetElementText());

            // Parameters is looked up only inside the first executionInfo element. Both lookups
            // index [0], so both elements must be present.
            NativeXmlElementProxy parametersElement =
            (NativeXmlElementProxy)
                ((NativeXmlElementProxy)response.FindElementsByName("executionInfo")[0]).FindElementsByName(
                    "Parameters")[0];

            // Every child node of Parameters is treated as one parameter element and cast to
            // NativeXmlElementProxy. The count is read once before the loop.
            int parametersCount = parametersElement.GetChildNodes().Count;
            CPList parameters = parametersElement.GetChildNodes();
            for (int i = 0; i < parametersCount; i++)
            {
                NativeXmlElementProxy parameterElement = (NativeXmlElementProxy)parameters[i];

                SSRSReportParameter parameter = new SSRSReportParameter();
                // Name, Type, Nullable, AllowBlank, MultiValue, QueryParameter, Prompt,
                // PromptUser, ValidValuesQueryBased, DefaultValuesQueryBased and State are each
                // read through [0], so every parameter element must contain all of them.
                parameter.Name = ((NativeXmlElementProxy)parameterElement.FindElementsByName("Name")[0])
                .GetElementText();
                parameter.ParameterType =
                SSRSReportParameter.ParameterTypeFromString(((NativeXmlElementProxy)parameterElement.FindElementsByName(
                         "Type")[0])
                    .GetElementText());
                // A flag is true only for the exact text "true"; "True", "1" or any other text
                // reads as false. The same rule holds for every flag below.
                parameter.IsNullable = ((NativeXmlElementProxy)parameterElement.FindElementsByName("Nullable")[0])
                .GetElementText().Equals("true")
                    ? true
                    : false;
                parameter.AllowBlank = ((NativeXmlElementProxy)parameterElement.FindElementsByName("AllowBlank")[0])
                .GetElementText().Equals("true")
                    ? true
                    : false;
                parameter.MultiValue = ((NativeXmlElementProxy)parameterElement.FindElementsByName("MultiValue")[0])
                .GetElementText().Equals("true")
                    ? true
                    : false;
                parameter.QueryParameter =
                ((NativeXmlElementProxy)parameterElement.FindElementsByName("QueryParameter")[0])
                .GetElementText().Equals("true")
                    ? true
                    : false;
                parameter.Prompt = ((NativeXmlElementProxy)parameterElement.FindElementsByName("Prompt")[0])
                .GetElementText();
                parameter.PromptUser = ((NativeXmlElementProxy)parameterElement.FindElementsByName("PromptUser")[0])
                .GetElementText().Equals("true") ? true : false;
                // With no Dependencies element, the empty search result itself becomes the list.
                // Otherwise the non-null text of each Dependency inside the first Dependencies
                // element is collected.
                CPList dependencies = parameterElement.FindElementsByName("Dependencies");

                if (dependencies.Count == 0)
                {
                    parameter.Dependencies = dependencies;
                }
                else
                {
                    parameter.Dependencies = SSRSReportParameter.ValuesForChildrenNamed("Dependency",
                    (NativeXmlElementProxy)dependencies[0]);
                }

                parameter.ValidValuesQueryBased =
                    ((NativeXmlElementProxy)parameterElement.FindElementsByName("ValidValuesQueryBased")[0])
                        .GetElementText().Equals("true")
                        ? true
                        : false;

                // A missing ValidValues element leaves an empty list. A present one becomes
                // label/value pairs built from its first match, which the else branch looks up
                // again.
                CPList validValues = parameterElement.FindElementsByName("ValidValues");

                if (validValues.Count == 0)
                {
                    parameter.ValidValues = validValues;
                }
                else
                {
                    parameter.ValidValues =
                    SSRSReportParameter.ValidValuesFromElement(
                        (NativeXmlElementProxy)parameterElement.FindElementsByName("ValidValues")[0]);
                }

                parameter.DefaultValuesQueryBased =
                ((NativeXmlElementProxy)parameterElement.FindElementsByName("DefaultValuesQueryBased")[0])
                .GetElementText().Equals("true")
                    ? true
                    : false;

                // DefaultValues is handled like Dependencies, collecting the non-null text of each
                // Value child of the first DefaultValues element.
                CPList defaultValues = parameterElement.FindElementsByName("DefaultValues");
                if (defaultValues.Count == 0)
                {
                    parameter.DefaultValues = defaultValues;
                }
                else
                {
                    parameter.DefaultValues = SSRSReportParameter.ValuesForChildrenNamed("Value",
                    (NativeXmlElementProxy)parameterElement.FindElementsByName("DefaultValues")[0]);
                }

                // State text that isn't one of the known names, including a different casing, maps
                // to NONE.
                parameter.ParameterState =
                SSRSReportParameter.ParameterStateFromString(
                    ((NativeXmlElementProxy)parameterElement.FindElementsByName("State")[0]).GetElementText());
                // ErrorMessage is optional. Without it the field is null, not an empty string.
                if (parameterElement.FindElementsByName("ErrorMessage").Count == 0)
                {
                    parameter.ErrorMessage = null;
                }
                else
                {
                    parameter.ErrorMessage =
                    ((NativeXmlElementProxy)parameterElement.FindElementsByName("ErrorMessage")[0]).GetElementText();
                }

                // Parameters are added in the order their elements appear under Parameters.
                loadReportResponse.ReportParameters.Add(parameter);
            }

            return loadReportResponse;
        }

        /**************************************************************/
        public override void Error(CloudError error)
        {
            // Errors are passed straight to the base class with no handling specific to this
            // request.
            base.Error(error);
        }
    }
}
