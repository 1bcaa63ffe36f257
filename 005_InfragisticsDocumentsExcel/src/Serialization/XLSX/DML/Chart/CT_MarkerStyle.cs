using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    #region CT_MarkerStyle

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.openxmlformats.org/drawingml/2006/chart")]
    internal class CT_MarkerStyle
    {
        
        private ST_MarkerStyle valField;

        public ST_MarkerStyle Val {
            get {
                    return this.valField;
            }
            set {
                    this.valField = value;
            }
        }
        internal static void Read(XmlPartManagerBase partManager, out ST_MarkerStyle val)
        {
            val = ST_MarkerStyle.none;
            foreach (AttributeValue attVal in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string name = attVal.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                if (name == "val")
                {
                    val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_MarkerStyle>(attVal.Value, ST_MarkerStyle.none);
                }
            }
        }
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_MarkerStyle val)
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

    #endregion // CT_MarkerStyle
}
