/*
 * Holds the cs prefix shared by the chart style writers and a helper that opens a style color
 * element carrying its val attribute.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.Excel.Serialization.XLSX.DML;
    using Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle;
    using Infragistics.Documents.OfficeOpenXml.Core;

    internal static class ChartStyleUtils
    {
         /// <summary>
         /// Prefix handed to WriteStartElement for chart style elements, as in the variation Save.
         /// </summary>
         public const string NamespacePrefix = "cs";
        
        /// <summary>
        /// Leaves the element open after writing val, so the caller must write any children and
        /// then call WriteEndElement. The attribute text comes from val.ToXLSX().
        /// </summary>
        public static void Write_CT_StyleColor(XmlPartManagerBase partManager, string elementName, ST_StyleColorVal val)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);
            string attrName = null;
            string attrValue = null;
            attrName = "val";
            attrValue = val.ToXLSX();
            partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
        }
    }
}
