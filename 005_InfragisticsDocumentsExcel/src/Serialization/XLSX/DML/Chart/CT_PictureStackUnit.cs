using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    #region CT_PictureStackUnit

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.openxmlformats.org/drawingml/2006/chart")]
    internal class CT_PictureStackUnit
    {
        
        private double valField;

        public double Val {
            get {
                    return this.valField;
            }
            set {
                    this.valField = value;
            }
        }
        internal static void Read(XmlPartManagerBase partManager, out double val)
        {
            val = 0;
            foreach (AttributeValue attVal in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string name = attVal.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                if (name == "val")
                {
                    val = double.Parse(attVal.Value, CultureInfo.InvariantCulture);
                }
            }
        }
        internal static void Write(XmlPartManagerBase partManager, string elementName, double val)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            string attrName = null, attrValue = null;
            attrName = "val";
            attrValue = val.ToString("R", CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
        }
        
        public override string ToString()
        {
            System.Type thisType = this.GetType();

            return (thisType != null) ? thisType.Name : base.ToString();
        }
    }

    #endregion // CT_PictureStackUnit
}
