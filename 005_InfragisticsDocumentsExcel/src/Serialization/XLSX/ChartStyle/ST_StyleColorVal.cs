/*
 * Holds a style color value in one of three forms, tried in this order: an unsigned number, a
 * known enum member, or the raw text. ParseInternal sets only the first form that fits.
 * ToXLSXInternal writes out the first non-null form in the same order, so the form chosen on
 * reading is the form used on writing.
 */
using System;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
    internal class ST_StyleColorVal
    {
        #region Properties
        public uint? Value1
        {
            get;
            set;
        }

        public ST_StyleColorEnum? Value2
        {
            get;
            set;
        }

        public string Value3
        {
            get;
            set;
        }
        #endregion

        #region Methods
        internal static ST_StyleColorVal Parse(string attributeValue)
        {
            return ParseInternal(attributeValue);
        }

        internal string ToXLSX()
        {
            return ToXLSXInternal();
        }

        internal static ST_StyleColorVal ParseInternal(string attributeValue)
        {
            ST_StyleColorVal retVal = new ST_StyleColorVal();
            uint intVal;
            // The number check runs first, so numeric text is stored as a number, for example "12"
            // gives Value1 = 12. A null format provider means the current culture's number format
            // is used. Text above the uint range, such as "4294967296", does not count as a number
            // here.
            if (UInt32.TryParse(attributeValue, NumberStyles.Integer, null, out intVal))
            {
                retVal.Value1 = intVal;
            }
            else
            {
                ST_StyleColorEnum value2;
                // Matching ignores case, so text that differs from a member name only in case
                // becomes that member.
                if (Enum.TryParse(attributeValue, true, out value2))
                {
                    retVal.Value2 = value2;
                }
                else
                {
                    retVal.Value3 = attributeValue;
                }
            }

            return retVal;
        }

        internal string ToXLSXInternal()
        {
            if (Value1 == null)
            {
                if (Value2 == null)
                {
                    return Value3;
                }
                else
                {
                    return Value2.Value.ToString();
                }
            }
            else
            {
                // Invariant culture writes the number as plain digits; for example, 12 is written
                // as 12.
                return Value1.Value.ToString(CultureInfo.InvariantCulture);
            }
        }
        #endregion
    }
}
