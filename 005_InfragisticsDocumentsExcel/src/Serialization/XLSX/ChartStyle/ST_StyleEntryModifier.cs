/*
 * Holds one style entry modifier, either as an enum member matched without regard to case or as
 * the raw text when no member matches. ToXLSXInternal returns the member's name when one is set
 * and the stored text otherwise. ST_StyleEntryModifierList uses these methods for each item of a
 * space-separated list.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
    internal class ST_StyleEntryModifier
    {
        #region Properties
        public ST_StyleEntryModifierEnum? Value1
        {
            get;
            set;
        }

        public string Value2
        {
            get;
            set;
        }
        #endregion

        #region Methods
        internal static ST_StyleEntryModifier Parse(string attributeValue)
        {
            return ParseInternal(attributeValue);
        }

        internal string ToXLSX()
        {
            return ToXLSXInternal();
        }

        internal static ST_StyleEntryModifier ParseInternal(string attributeValue)
        {
            ST_StyleEntryModifier retVal = new ST_StyleEntryModifier();
            ST_StyleEntryModifierEnum value;
            if (Enum.TryParse(attributeValue, true, out value))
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
            // If neither form is set, as with an object made by the default constructor, this
            // returns null.
            if (Value1 != null)
            {
                return Value1.Value.ToString();
            }
            else
            {
                return Value2;
            }
        }
        #endregion
    }
}
