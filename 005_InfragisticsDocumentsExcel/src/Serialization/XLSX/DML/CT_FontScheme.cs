/*
 * Represents a named font scheme made of a major and a minor CT_FontCollection plus an extension
 * list. The name attribute goes through the static Read and Write, which pass it as a parameter
 * rather than through the Name property. The two collections and the extension list arrive as
 * children through SetProperty. Write opens the "a"-prefixed element and leaves it open, so the
 * caller writes the font children and closes it.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using System;
    using Infragistics.Documents.OfficeOpenXml;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    internal class CT_FontScheme
        : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        /// <summary>
        /// Major and minor fonts share the CT_FontCollection type; only the id passed to
        /// SetProperty decides which slot a collection lands in.
        /// </summary>
        private CT_FontCollection majorFontField;
        private CT_FontCollection minorFontField;
        private CT_OfficeArtExtensionList extLstField;
        private string nameField;
        public CT_FontScheme()
        {
        }
        public CT_FontCollection MajorFont { get { return majorFontField; } set { majorFontField = value; } }
        public CT_FontCollection MinorFont { get { return minorFontField; } set { minorFontField = value; } }
        public CT_OfficeArtExtensionList ExtLst { get { return extLstField; } set { extLstField = value; } }
        public string Name { get { return nameField; } set { nameField = value; } }
        /// <summary>
        /// Returns null when there is no name attribute. With repeats the last one wins, and other
        /// attributes are skipped.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out String name)
        {
            name = null;
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attName;
                QualifiedNameInfo attQualName = attribute.AttributeName;
                attName = attQualName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attName)
                {
                    case ATTR_name:
                        name = attribute.Value;
                    break;
                                        
                }
            }
            
        }

        /// <summary>
        /// The name is written only when it is not null, so a scheme without a name gives a bare
        /// start element. An empty string still writes the attribute.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, String elementName, String name)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            string attValue = null;
            string attName = null;
            if (name != null)
            {   attName = ATTR_name;
                attValue = name; 
                partManager.XmlWriteManager.WriteAttribute(attName, attValue);
            }
        }
        /// <summary>
        /// A second MajorFont or MinorFont replaces the first. Unknown ids are ignored, and a value
        /// of the wrong type is stored as null.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.MajorFont:
                    this.MajorFont = value as CT_FontCollection;
                break;
                
                case ElementPropertyIds.MinorFont:
                    this.MinorFont = value as CT_FontCollection;
                break;
                                    
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                break;
                
            }
        }

        /// <summary>
        /// Returns the class name, "CT_FontScheme", not the scheme's name attribute.
        /// </summary>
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

        internal const String ATTR_name = "name";

        #endregion// Attributes

        #endregion //Constants

    }
}
