/*
 * Represents a named custom colour whose actual colour value lives in an EG_ColorChoice_DML group.
 * The name is an attribute handled by the static Read and Write. Child colour elements reach the
 * group through SetProperty, which forwards only the ids the group says it accepts.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using System;
    using Infragistics.Documents.OfficeOpenXml;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    internal class CT_CustomColor
        : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        private string nameField;
        /// <summary>
        /// Created by the Group getter the first time it is read, and null until then.
        /// </summary>
        private EG_ColorChoice_DML _group;
        public CT_CustomColor()
        {
        }
        public string Name { get { return nameField; } set { nameField = value; } }
        /// <summary>
        /// Has no setter. The first read creates an empty group and every later read returns that
        /// same instance, so changes made through it persist.
        /// </summary>
        public EG_ColorChoice_DML Group
        {
            get
            {
                if (this._group == null)
                {
                    this._group = new EG_ColorChoice_DML();
                }
                
                return _group; 
            }
        }
        
        /// <summary>
        /// Returns null when the name attribute is absent, and the last value if it repeats. Other
        /// attributes are ignored.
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
        /// The name defaults to null. In that case no attribute is written and the element is
        /// opened bare, and the caller still writes the colour child and closes the element.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, String elementName, String name = null)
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
        /// Delegates entirely to the group, and an id that the group's HasProperty rejects is
        /// dropped silently. Reading Group here creates the group even when the id is then
        /// rejected.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            if(this.Group.HasProperty(propId))
            {
                this.Group.SetProperty(propId, value);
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

        internal const String ATTR_name = "name";

        #endregion// Attributes

        #endregion //Constants

    }
}
