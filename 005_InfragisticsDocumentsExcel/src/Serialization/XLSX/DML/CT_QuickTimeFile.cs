/*
 * Models a QuickTime file element that points at its media through a relationship id and may hold
 * an extension list. Read pulls the link from the current element's attributes, Write opens an
 * "a"-prefixed element carrying it, and SetProperty takes the parsed extension list from the
 * reader. Write does not close the element, so the caller writes any children and the end element.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using System;
    using Infragistics.Documents.OfficeOpenXml;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    internal class CT_QuickTimeFile
        : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        private CT_OfficeArtExtensionList extLstField;
        private string linkField;
        public CT_QuickTimeFile()
        {
        }
        public CT_OfficeArtExtensionList ExtLst { get { return extLstField; } set { extLstField = value; } }
        public string Link { get { return linkField; } set { linkField = value; } }
        /// <summary>
        /// Leaves link null when no matching attribute is found. If the attribute repeats, the last
        /// value wins.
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
                    // Matches only the qualified name made of the relationships namespace URI, a
                    // colon and "link". An unqualified "link" attribute is skipped.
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
            // With a null link no attribute is written and the start element stays bare. An empty
            // string is still written.
            if (link != null)
            {   
                // Built in the same namespace-colon-local form that Read matches against.
                attName = NS_relationships + ":" + ATTR_link;
                attValue = link; 
                partManager.XmlWriteManager.WriteAttribute(attName, attValue);
            }
        }
        /// <summary>
        /// Handles only the extension list. Any other id is ignored, and a value of the wrong type
        /// is stored as null.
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
