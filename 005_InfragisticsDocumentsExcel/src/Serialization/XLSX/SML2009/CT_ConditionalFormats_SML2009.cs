/*
 * Carries a list of conditional formats and their count attribute. Read takes the optional count
 * from the current element's attributes, and Write opens an element with it. Neither method reads
 * or writes the list itself.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
    using System;
    using System.Collections.Generic;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Common = Infragistics.Documents.Excel.Serialization.Common;
    using SML = Infragistics.Documents.Excel.Serialization.XLSX.SML;
    using SML2009 = Infragistics.Documents.Excel.Serialization.XLSX.SML2009;

    internal class CT_ConditionalFormats_SML2009
    {
        private List<SML.CT_ConditionalFormat> conditionalFormatField;
        /// <summary>
        /// This is stored apart from the list, and nothing in this class ties it to
        /// ConditionalFormat's length, so the caller has to keep the two in step.
        /// </summary>
        private Nullable<uint> countField;
        public CT_ConditionalFormats_SML2009()
        {
        }
        public List<SML.CT_ConditionalFormat> ConditionalFormat
        {
            get
            {
                return this.conditionalFormatField;
            }
            set
            {
                this.conditionalFormatField = value;
            }
        }
        public Nullable<uint> Count
        {
            get
            {
                return this.countField;
            }
            set
            {
                this.countField = value;
            }
        }    
#region Read/Write methods
        /// <summary>
        /// Leaves count null when the attribute is missing and ignores every other attribute. A
        /// value of "2" gives 2, while a negative or non-numeric value makes uint.Parse throw.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out Nullable<uint> count)
        {
            count = default(Nullable<uint>);
            foreach (var item in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var attributeName = item.AttributeName;
                switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "count":
                        count = uint.Parse(item.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
        /// <summary>
        /// count defaults to null, so a call without it writes a bare start tag with no attributes.
        /// The element is left open for the caller to fill and close.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, Nullable<uint> count = default(Nullable<uint>))
        {
            partManager.XmlWriteManager.WriteStartElement(elementName);
            string attrValue = null;
            string attrName = null;
            if (count.HasValue)
            {
                attrName = "count";
                attrValue = count.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
        }
#endregion
    }
}
