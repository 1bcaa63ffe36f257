/*
 * Holds the items of a list-valued style entry modifier attribute. ParseInternal splits the
 * attribute text with XmlNamespaceDefinitionBase.ParseList and parses each piece through
 * ST_StyleEntryModifier, keeping input order. ToXLSXInternal joins the items' text back together
 * with single spaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
    internal class ST_StyleEntryModifierList
    {
        #region Properties
        /// <summary>
        /// Null when parsing produced no list. ToXLSXInternal then returns null, which sets it
        /// apart from an empty list, which gives an empty string.
        /// </summary>
        public List<ST_StyleEntryModifier> List
        {
            get;
            set;
        }
        #endregion

        #region Methods
        internal static ST_StyleEntryModifierList Parse(string attributeValue)
        {
            return ParseInternal(attributeValue); 
        }

        internal string ToXLSX()
        {
            return ToXLSXInternal();
        }

        internal static ST_StyleEntryModifierList ParseInternal(string attributeValue)
        {
            ST_StyleEntryModifierList retVal = new ST_StyleEntryModifierList();
            // The identity selector keeps each piece as plain text; each piece is converted to a
            // modifier below.
            List<string> values = XmlNamespaceDefinitionBase.ParseList(attributeValue, (a) => a);
            if (null != values)
            {
                retVal.List = new List<ST_StyleEntryModifier>(values.Count);
                foreach (string str in values)
                {
                    ST_StyleEntryModifier mod = ST_StyleEntryModifier.Parse(str);
                    if (null != mod)
                    {
                        retVal.List.Add(mod);
                    }
                }
            }

            return retVal;
        }

        internal string ToXLSXInternal()
        {
            if (List == null)
            {
                return null;
            }

            StringBuilder sb = new StringBuilder();
            // i holds the last index, so a separator follows every item except the last. Two items
            // A and B give "A B", and a single item gives just its own text.
            for (int i = List.Count - 1, j = 0; j <= i; j++)
            {
                ST_StyleEntryModifier mod = List[j];
                sb.Append(mod.ToXLSX());
                if (j < i)
                {
                    sb.Append(" ");
                }
            }

            return sb.ToString();
        }
        #endregion
    }
}
