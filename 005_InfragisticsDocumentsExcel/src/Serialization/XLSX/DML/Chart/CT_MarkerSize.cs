using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.openxmlformats.org/drawingml/2006/chart")]
    internal class CT_MarkerSize
    {
        internal const byte DefaultVal = 5;
        
        private byte valField;

        public CT_MarkerSize() {
        }

        public byte Val {
            get {
                    return this.valField;
            }
            set {
                    this.valField = value;
            }
        }
        internal static void Read(XmlPartManagerBase partManager, out byte val)
        {
            val = DefaultVal;
            foreach (AttributeValue attVal in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string name = attVal.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                if (name == "val")
                {
                    val = byte.Parse(attVal.Value, CultureInfo.InvariantCulture);
                }
            }
        }
        internal static void Write(XmlPartManagerBase partManager, string elementName, byte val)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            string attrName = null, attrValue = null;
            attrName = "val";
            attrValue = val.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
        }

        public override string ToString()
        {
            System.Type thisType = this.GetType();

            return (thisType != null) ? thisType.Name : base.ToString();
        }
    }
}
