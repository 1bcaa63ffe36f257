using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    #region CT_PictureFormat

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.openxmlformats.org/drawingml/2006/chart")]
    internal class CT_PictureFormat
    {
        
        private ST_PictureFormat valField;

        public ST_PictureFormat Val {
            get {
                    return this.valField;
            }
            set {
                    this.valField = value;
            }
        }
        internal static void Read(XmlPartManagerBase partManager, out ST_PictureFormat val)
        {
            val = ST_PictureFormat.stretch;
            foreach (AttributeValue attVal in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string name = attVal.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                if (name == "val")
                {
                    val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PictureFormat>(attVal.Value, ST_PictureFormat.stretch);
                }
            }
        }
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_PictureFormat val)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            string attrName = null, attrValue = null;
            attrName = "val";
            attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(val);
            partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
        }
        
        public override string ToString()
        {
            System.Type thisType = this.GetType();

            return (thisType != null) ? thisType.Name : base.ToString();
        }
    }

    #endregion // CT_PictureFormat
}
