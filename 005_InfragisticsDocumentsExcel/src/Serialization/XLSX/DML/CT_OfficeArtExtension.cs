/*
 * Represents one extension element, identified by a uri attribute, with its content kept as a raw
 * XmlElement. Read takes the uri from the current element, and Write opens an "a"-prefixed element
 * carrying it. Save pairs Write with the end element, so the extension is emitted as one complete
 * element.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using System;
    using Infragistics.Documents.OfficeOpenXml;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    internal class CT_OfficeArtExtension
    {
        /// <summary>
        /// Save writes only the start element with the uri and then the end element; this content
        /// is not among what Save emits.
        /// </summary>
        private System.Xml.XmlElement anyField;
        private string uriField;
        public System.Xml.XmlElement Any { get { return anyField; } set { anyField = value; } }
        public string Uri { get { return uriField; } set { uriField = value; } }
        /// <summary>
        /// Returns null when there is no uri attribute; a repeated uri keeps the last value.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out String uri)
        {
            uri = null;
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attName;
                QualifiedNameInfo attQualName = attribute.AttributeName;
                attName = attQualName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attName)
                {
                    case ATTR_uri:
                        uri = attribute.Value;
                    break;
                                        
                }
            }
            
        }

        /// <summary>
        /// A null uri writes no attribute. The element stays open until the caller, or Save, writes
        /// its end.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, String elementName, String uri)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            string attValue = null;
            string attName = null;
            if (uri != null)
            {   attName = ATTR_uri;
                attValue = uri; 
                partManager.XmlWriteManager.WriteAttribute(attName, attValue);
            }
        }
        public override string ToString()
        {
            System.Type type = this.GetType();
            if (type == null)
            {
                return base.ToString();
            }
            else
            {
                return type.Name;
            }
        }
        /// <summary>
        /// The start element goes through partManager.XmlWriteManager and the end element through
        /// writer, so the two must be the same manager for the element to close properly.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, String elementName)
        {
            CT_OfficeArtExtension.Write(partManager, elementName, this.Uri);
            writer.WriteEndElement();
        }
        #region Constants

        #region Attributes

        internal const String ATTR_uri = "uri";

        #endregion// Attributes

        #endregion //Constants

    }
}
