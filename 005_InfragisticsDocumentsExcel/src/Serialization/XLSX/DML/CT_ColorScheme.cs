/*
 * Holds a named theme colour scheme: four base colours (Dk1, Lt1, Dk2, Lt2), six accents, a
 * hyperlink colour, a followed-hyperlink colour and an extension list. The name is an attribute
 * handled by the static Read and Write. The colours and the extension list are child elements that
 * the reader delivers one by one through SetProperty. Write only opens the "a"-prefixed element
 * and writes the name; the caller then writes the colour children and closes the element.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using System;
    using Infragistics.Documents.OfficeOpenXml;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    internal class CT_ColorScheme
        : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        /// <summary>
        /// Each colour slot stays null until SetProperty receives its child, so a scheme that lacks
        /// a colour element keeps null in that slot.
        /// </summary>
        private CT_Color_DML dk1Field;
        private CT_Color_DML lt1Field;
        private CT_Color_DML dk2Field;
        private CT_Color_DML lt2Field;
        private CT_Color_DML accent1Field;
        private CT_Color_DML accent2Field;
        private CT_Color_DML accent3Field;
        private CT_Color_DML accent4Field;
        private CT_Color_DML accent5Field;
        private CT_Color_DML accent6Field;
        private CT_Color_DML hlinkField;
        private CT_Color_DML folHlinkField;
        private CT_OfficeArtExtensionList extLstField;
        /// <summary>
        /// Read hands the name back through its out parameter and Write takes it as an argument;
        /// neither static method reads or sets this field.
        /// </summary>
        private string nameField;
        public CT_ColorScheme()
        {
        }
        public CT_Color_DML Dk1 { get { return dk1Field; } set { dk1Field = value; } }
        public CT_Color_DML Lt1 { get { return lt1Field; } set { lt1Field = value; } }
        public CT_Color_DML Dk2 { get { return dk2Field; } set { dk2Field = value; } }
        public CT_Color_DML Lt2 { get { return lt2Field; } set { lt2Field = value; } }
        public CT_Color_DML Accent1 { get { return accent1Field; } set { accent1Field = value; } }
        public CT_Color_DML Accent2 { get { return accent2Field; } set { accent2Field = value; } }
        public CT_Color_DML Accent3 { get { return accent3Field; } set { accent3Field = value; } }
        public CT_Color_DML Accent4 { get { return accent4Field; } set { accent4Field = value; } }
        public CT_Color_DML Accent5 { get { return accent5Field; } set { accent5Field = value; } }
        public CT_Color_DML Accent6 { get { return accent6Field; } set { accent6Field = value; } }
        public CT_Color_DML Hlink { get { return hlinkField; } set { hlinkField = value; } }
        public CT_Color_DML FolHlink { get { return folHlinkField; } set { folHlinkField = value; } }
        public CT_OfficeArtExtensionList ExtLst { get { return extLstField; } set { extLstField = value; } }
        public string Name { get { return nameField; } set { nameField = value; } }
        /// <summary>
        /// The name starts as null, so an element without a name attribute reports null. If the
        /// attribute repeats, the last value is kept. All other attributes are skipped.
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
        /// A null name writes no attribute, while an empty string writes name="". In both cases the
        /// start element stays open for the colour children and the end element.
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
        /// Maps each of the thirteen child ids to its own slot. The as cast turns a value of the
        /// wrong type into null instead of throwing, and a second value for the same id replaces
        /// the first. Ids outside this list change nothing.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                // Each case sets only its own field, so the order of the cases and the order in
                // which children arrive have no effect on the result.
                case ElementPropertyIds.Dk1:
                    this.Dk1 = value as CT_Color_DML;
                break;
                
                case ElementPropertyIds.Lt1:
                    this.Lt1 = value as CT_Color_DML;
                break;
                                    
                case ElementPropertyIds.Dk2:
                    this.Dk2 = value as CT_Color_DML;
                break;
                
                case ElementPropertyIds.Lt2:
                    this.Lt2 = value as CT_Color_DML;
                break;
                                    
                // All six accents, like the base and hyperlink colours, take the same CT_Color_DML
                // type. Only the id decides which slot a colour lands in.
                case ElementPropertyIds.Accent1:
                    this.Accent1 = value as CT_Color_DML;
                break;
                
                case ElementPropertyIds.Accent2:
                    this.Accent2 = value as CT_Color_DML;
                break;
                
                case ElementPropertyIds.Accent3:
                    this.Accent3 = value as CT_Color_DML;
                break;
                
                case ElementPropertyIds.Accent4:
                    this.Accent4 = value as CT_Color_DML;
                break;
                
                case ElementPropertyIds.Accent5:
                    this.Accent5 = value as CT_Color_DML;
                break;
                
                case ElementPropertyIds.Accent6:
                    this.Accent6 = value as CT_Color_DML;
                break;
                
                // The hyperlink and followed-hyperlink colours are kept in separate slots, each
                // set by its own id.
                case ElementPropertyIds.Hlink:
                    this.Hlink = value as CT_Color_DML;
                break;
                                    
                case ElementPropertyIds.FolHlink:
                    this.FolHlink = value as CT_Color_DML;
                break;
                                    
                // The extension list is the one child here that is not a colour.
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                break;
                
            }
        }

        /// <summary>
        /// Returns the class name, "CT_ColorScheme", not the scheme's name attribute.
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
