/*
 * Holds one style reference modifier, either as an enum member matched without regard to case or
 * as the raw text when no member matches. ToXLSXInternal returns the member's name when one is set
 * and the stored text otherwise. ST_StyleReferenceModifierList uses these methods for each item it
 * holds.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
    internal class ST_StyleReferenceModifier
    {
        #region Properties
        public ST_StyleReferenceModifierEnum? Value1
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
        internal static ST_StyleReferenceModifier Parse(string attributeValue)
        {
            return ParseInternal(attributeValue);
        }

        internal string ToXLSX()
        {
            return ToXLSXInternal();
        }

        internal static ST_StyleReferenceModifier ParseInternal(string attributeValue)
        {
            ST_StyleReferenceModifier retVal = new ST_StyleReferenceModifier();
            ST_StyleReferenceModifierEnum value;
            // Matching ignores case, but output uses the member's declared spelling, so the text
            // written back can differ in case from the text that was read.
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
            if (Value1 != null)
            {
                return Value1.Value.ToString();
            }
            else
            {
                // If neither form is set, this returns null.
                return Value2;
            }
        }
        #endregion
    }
}
