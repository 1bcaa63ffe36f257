/*
 * Models a video file element linked to its media by a relationship id, with an optional extension
 * list. Read gets the link from the current element's attributes, Write opens an "a"-prefixed
 * element and writes the link, and SetProperty accepts the extension list the reader parses. The
 * element Write opens is left for the caller to close.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using System;
    using Infragistics.Documents.OfficeOpenXml;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    internal class CT_VideoFile
        : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        private CT_OfficeArtExtensionList extLstField;
        private string linkField;
        public CT_VideoFile()
        {
        }
        public CT_OfficeArtExtensionList ExtLst { get { return extLstField; } set { extLstField = value; } }
        public string Link { get { return linkField; } set { linkField = value; } }
        /// <summary>
        /// Link remains null unless a matching attribute is present. If it repeats, the last value
        /// is kept.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out String link)
        {
            link = null;
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attName;
                QualifiedNameInfo attQualName = attribute.AttributeName;
                attName = attQualName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attName)
                {
                    // Only the qualified form, the relationships namespace URI joined by a colon
                    // to "link", matches here. A bare "link" does not.
                    case NS_relationships + ":" + ATTR_link:
                        link = attribute.Value;
                    break;
                                        
                }
            }
            
        }

        internal static void Write(XmlPartManagerBase partManager, String elementName, String link)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            string attValue = null;
            string attName = null;
            // A null link means no attribute, so the start element is written bare. An empty
            // string is still written.
            if (link != null)
            {   
                // Uses the same namespace-colon-local form as the case in Read.
                attName = NS_relationships + ":" + ATTR_link;
                attValue = link; 
                partManager.XmlWriteManager.WriteAttribute(attName, attValue);
            }
        }
        /// <summary>
        /// Stores only the extension list. Other ids are ignored, and a value of the wrong type
        /// becomes null.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                break;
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

        #region Constants

        #region Attributes

        internal const String NS_relationships = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        internal const String ATTR_link = "link";

        #endregion// Attributes

        #endregion //Constants

    }
}
