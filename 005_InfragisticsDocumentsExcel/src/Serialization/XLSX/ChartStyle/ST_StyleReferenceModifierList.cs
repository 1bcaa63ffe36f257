/*
 * Holds the items of a list-valued style reference modifier attribute. ParseInternal splits the
 * text through XmlNamespaceDefinitionBase.ParseList and parses each piece with
 * ST_StyleReferenceModifier, keeping input order. ToXLSXInternal turns each item back into text
 * and appends the results in list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
    internal class ST_StyleReferenceModifierList
    {
        #region Properties
        /// <summary>
        /// Stays null when ParseList returns null, and ToXLSXInternal then returns null instead of
        /// a string.
        /// </summary>
        public List<ST_StyleReferenceModifier> List
        {
            get;
            set;
        }
        #endregion

        #region Methods
        internal static ST_StyleReferenceModifierList Parse(string attributeValue)
        {
            return ParseInternal(attributeValue);
        }

        internal string ToXLSX()
        {
            return ToXLSXInternal();
        }

        internal static ST_StyleReferenceModifierList ParseInternal(string attributeValue)
        {
            ST_StyleReferenceModifierList retVal = new ST_StyleReferenceModifierList();
            // Splitting is left to the shared ParseList helper; the identity selector returns each
            // piece unchanged.
            List<string> values = XmlNamespaceDefinitionBase.ParseList(attributeValue, (a) => a);
            if (null != values)
            {
                // The capacity is set to the number of pieces, since each piece produces one item.
                retVal.List = new List<ST_StyleReferenceModifier>(values.Count);
                foreach (string str in values)
                {
                    ST_StyleReferenceModifier mod = ST_StyleReferenceModifier.Parse(str);
                    if (null != mod)
                    {
                        if (retVal.List == null)
                        {
                            retVal.List = new List<ST_StyleReferenceModifier>();
                        }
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
            // i holds the last index, and j walks from 0 up to it. An empty list gives an empty
            // string, not null.
            for (int i = List.Count - 1, j = 0; j <= i; j++)
            {
                ST_StyleReferenceModifier mod = List[j];
                sb.Append(mod.ToXLSX());
                sb.Append(" ");
            }

            return sb.ToString();
        }
        #endregion
    }
}
