using System;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    #region CT_DLblPos

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.openxmlformats.org/drawingml/2006/chart")]
    internal class CT_DLblPos
    {
        
        private ST_DLblPos valField;

        public ST_DLblPos Val {
            get {
                    return this.valField;
            }
            set {
                    this.valField = value;
            }
        }
        internal static void Read(XmlPartManagerBase partManager, out ST_DLblPos val)
        {
            val = ST_DLblPos.bestFit;
            foreach (AttributeValue attVal in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string name = attVal.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                if (name == "val")
                {
                    val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DLblPos>(attVal.Value, ST_DLblPos.bestFit);
                }
            }
        }
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_DLblPos val)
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

    #endregion // CT_DLblPos
}
