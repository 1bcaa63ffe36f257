/*
 * Models an audio-file element that points at its media through a relationship id and may carry an
 * extension list. Read takes the link attribute from the current element, Write opens an
 * "a"-prefixed element and writes the link back, and SetProperty receives the parsed extension
 * list from the reader. Write leaves its element open for the caller to finish and close.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using System;
    using Infragistics.Documents.OfficeOpenXml;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    internal class CT_AudioFile
        : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        private CT_OfficeArtExtensionList extLstField;
        private string linkField;
        public CT_AudioFile()
        {
        }
        public CT_OfficeArtExtensionList ExtLst { get { return extLstField; } set { extLstField = value; } }
        public string Link { get { return linkField; } set { linkField = value; } }
        /// <summary>
        /// Returns null when the element has no matching link attribute. If it appears more than
        /// once, the last value wins.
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
                    // The attribute is matched in its qualified form: the relationships namespace
                    // URI, a colon, then "link". A bare "link" attribute without that namespace
                    // does not match and leaves link null.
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
            // A null link writes no attribute, so the start element is written bare. An empty
            // string is still written.
            if (link != null)
            {   
                // The name is built in the same namespace-colon-local form that Read's case
                // matches.
                attName = NS_relationships + ":" + ATTR_link;
                attValue = link; 
                partManager.XmlWriteManager.WriteAttribute(attName, attValue);
            }
        }
        /// <summary>
        /// Only the extension list arrives here. Other ids are ignored, and a value of the wrong
        /// type is stored as null.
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
