/*
 * Holds a color style method value that is either a known enum member or, when the text is not
 * one, the raw text. Parse fills exactly one of the two. ToXLSX turns the object back into text
 * and prefers the enum member when it is set. Parsing never rejects input, so an unknown value
 * survives a read followed by a write.
 */
using System;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
    internal class ST_ColorStyleMethod
    {
        private ST_ColorStyleMethodEnum? _value1;
        private string _value2;

        #region Properties
        public ST_ColorStyleMethodEnum? Value1
        {
            get { return _value1; }
            set { _value1 = value; }
        }

        public string Value2
        {
            get { return _value2; }
            set { _value2 = value; }
        }
        #endregion

        #region Methods
        internal static ST_ColorStyleMethod Parse(string attributeValue)
        {
            return ParseInternal(attributeValue);
        }

        internal string ToXLSX()
        {
            return ToXLSXInternal();
        }

        internal static ST_ColorStyleMethod ParseInternal(string attributeValue)
        {
            ST_ColorStyleMethod retVal = new ST_ColorStyleMethod();
            ST_ColorStyleMethodEnum value;
            // Matching ignores case, so "Cycle" is stored as the member. A null input fails the
            // match and ends up stored as a null Value2.
            if (System.Enum.TryParse(attributeValue, true, out value))
            {
                retVal.Value1 = value;
            }
            else
            {
                retVal.Value2 = attributeValue;
            }

            return retVal;
        }

        internal string ToXLSXInternal()
        {
            // The enum's ToString gives the member's declared spelling, so an input of "CYCLE" is
            // written back as cycle.
            if (Value1 == null)
            {
                return Value2;
            }
            else
            {
                return Value1.Value.ToString();
            }
        }
        #endregion
    }
}
