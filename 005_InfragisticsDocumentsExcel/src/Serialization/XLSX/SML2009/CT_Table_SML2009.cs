/*
 * Holds a table's altText and altTextSummary attributes and moves them between XML and strings.
 * Read copies them from the current element's attributes into out parameters. Write opens an
 * element under a name the caller gives and writes whichever of the two are not null.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Common = Infragistics.Documents.Excel.Serialization.Common;
    using SML = Infragistics.Documents.Excel.Serialization.XLSX.SML;
    using SML2009 = Infragistics.Documents.Excel.Serialization.XLSX.SML2009;

    internal class CT_Table_SML2009
    {
        private string altTextField;
        private string altTextSummaryField;
        public string AltText
        {
            get
            {
                return this.altTextField;
            }
            set
            {
                this.altTextField = value;
            }
        }
        public string AltTextSummary
        {
            get
            {
                return this.altTextSummaryField;
            }
            set
            {
                this.altTextSummaryField = value;
            }
        }     
#region Read/Write methods
        /// <summary>
        /// Both outputs are null when their attribute is absent. Other attributes are skipped, and
        /// a repeated one keeps its last value. Values are taken as given, with no trimming or
        /// conversion.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out string altText, out string altTextSummary)
        {
            altText = default(string);
            altTextSummary = default(string);
            foreach (var item in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var attributeName = item.AttributeName;
                switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "altText":
                        altText = item.Value;
                        break;
                    case "altTextSummary":
                        altTextSummary = item.Value;
                        break;
                }
            }
        }
        /// <summary>
        /// Both strings default to null, so a call with only an element name writes a bare start
        /// tag. An empty string is not null, so it is written as an empty attribute, for example
        /// altText="". The element is left open for the caller.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, string altText = default(string), string altTextSummary = default(string))
        {
            partManager.XmlWriteManager.WriteStartElement(elementName);
            string attrValue = null;
            string attrName = null;
            if (altText != null)
            {
                attrName = "altText";
                attrValue = altText;
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            if (altTextSummary != null)
            {
                attrName = "altTextSummary";
                attrValue = altTextSummary;
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
        }
#endregion
    }
}
