/*
 * Models report parameters and the conversions that read them from XML replies. SSRSNameValue
 * pairs a label with a value. SSRSReportParameter holds one parameter's settings and starts with
 * NONE enum values and empty lists. Its static helpers map type and state text to enums, and
 * collect element text or label/value pairs from a NativeXmlElementProxy. The request parsers call
 * these helpers while filling each parameter from a reply.
 */
using System;

namespace Infragistics
{
    /**************************************************************/
    public class SSRSNameValue
    {
        /**************************************************************/
        public string Name { get; set; }

        /**************************************************************/
        public string Value { get; set; }

        /**************************************************************/
        public SSRSNameValue(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    /**************************************************************/
    public class SSRSReportParameter
    {
        /**************************************************************/
        public string Name { get; set; }

        /**************************************************************/
        public SSRSParameterTypeEnum ParameterType { get; set; }

        /**************************************************************/
        public bool IsNullable { get; set; }

        /**************************************************************/
        public bool AllowBlank { get; set; }

        /**************************************************************/
        public bool MultiValue { get; set; }

        /**************************************************************/
        public bool QueryParameter { get; set; }

        /**************************************************************/
        public string Prompt { get; set; }

        /**************************************************************/
        public bool PromptUser { get; set; }

        /**************************************************************/
        public CPList Dependencies { get; set; }

        /**************************************************************/
        public bool ValidValuesQueryBased { get; set; }

        /**************************************************************/
        public CPList ValidValues { get; set; }

        /**************************************************************/
        public bool DefaultValuesQueryBased { get; set; }

        /**************************************************************/
        public CPList DefaultValues { get; set; }

        /**************************************************************/
        public SSRSParameterStateEnum ParameterState { get; set; }

        /**************************************************************/
        public string ErrorMessage { get; set; }

        /**************************************************************/
        public SSRSReportParameter()
        {
            // These defaults describe a parameter that hasn't been read yet: both enums are NONE
            // and the three lists are empty rather than null.
            ParameterType = SSRSParameterTypeEnum.NONE;
            Dependencies = new CPList();
            ValidValues = new CPList();
            DefaultValues = new CPList();
            ParameterState = SSRSParameterStateEnum.NONE;
        }

        /**************************************************************/
        public static SSRSParameterTypeEnum ParameterTypeFromString(string str)
        {
            // Comparisons are exact and case-sensitive, and a null str throws at this first call.
            // Text such as "boolean" or "Decimal" falls through to NONE.
            if (str.Equals("Boolean"))
            {
                return SSRSParameterTypeEnum.BOOLEAN;
            }
            else if (str.Equals("DateTime"))
            {
                return SSRSParameterTypeEnum.DATETIME;
            }
            else if (str.Equals("Integer"))
            {
                return SSRSParameterTypeEnum.INTEGER;
            }
            else if (str.Equals("Float"))
            {
                return SSRSParameterTypeEnum.FLOAT;
            }
            else if (str.Equals("String"))
            {
                return SSRSParameterTypeEnum.STRING;
            }
            else
            {
                return SSRSParameterTypeEnum.NONE;
            }
        }

        /**************************************************************/
        public static CPList ValidValuesFromElement(NativeXmlElementProxy element)
        {
            // A new list is built on every call. It is empty when element has no ValidValue
            // children.
            CPList validValuesList = new CPList();
            // Each element named ValidValue found under element becomes one SSRSNameValue, in the
            // order the search returns them.
            CPList validValueElements = element.FindElementsByName("ValidValue");
            for (int i = 0, count = validValueElements.Count; i < count; i++)
            {
                NativeXmlElementProxy validValueElement = (NativeXmlElementProxy)validValueElements[i];
                // Label is read through [0], so every ValidValue must contain a Label element.
                string label =
                ((NativeXmlElementProxy)validValueElement.FindElementsByName("Label")[0]).GetElementText();
                CPList valueElements = validValueElement.FindElementsByName("Value");
                // A null or empty Value search still adds the entry, with a null value, so the
                // label isn't lost. For example, Label "All" with no Value becomes the pair
                // ("All", null).
                if (valueElements == null || valueElements.Count == 0)
                {
                    validValuesList.Add(new SSRSNameValue(label, null));
                }
                else
                {
                    // Only the first Value element is used when there are several.
                    string value = ((NativeXmlElementProxy)valueElements[0]).GetElementText();
                    validValuesList.Add(new SSRSNameValue(label, value));
                }
            }

            return validValuesList;
        }

        /**************************************************************/
        public static CPList ValuesForChildrenNamed(string elementName, NativeXmlElementProxy element)
        {
            // Collects the text of every element with the given name under element, as strings in
            // search order. It returns an empty list when none match.
            CPList value = new CPList();
            CPList searchedElements = element.FindElementsByName(elementName);
            for (int i = 0; i < searchedElements.Count; i++)
            {
                NativeXmlElementProxy substringElement = (NativeXmlElementProxy)searchedElements[i];
                // Elements whose text is null are skipped, so the result can be shorter than the
                // number of matches. Text that isn't null is added even if it is empty.
                if (substringElement.GetElementText() != null)
                {
                    value.Add(substringElement.GetElementText());
                }
            }

            return value;
        }

        /**************************************************************/
        public static SSRSParameterStateEnum ParameterStateFromString(string str)
        {
            // Same exact-match rule as ParameterTypeFromString. A null str throws, and unmatched
            // text, including a different casing, yields NONE.
            if (str.Equals("HasValidValue"))
            {
                return SSRSParameterStateEnum.HASVALIDVALUE;
            }
            else if (str.Equals("MissingValidValue"))
            {
                return SSRSParameterStateEnum.MISSINGVALIDVALUE;
            }
            else if (str.Equals("HasOutstandingDependencies"))
            {
                return SSRSParameterStateEnum.HASOUTSTANDINGDEPENDENCIES;
            }
            else if (str.Equals("DynamicValuesUnavailable"))
            {
                return SSRSParameterStateEnum.DYNAMICVALUESUNAVAILABLE;
            }
            else
            {
                return SSRSParameterStateEnum.NONE;
            }
        }
    }
}
