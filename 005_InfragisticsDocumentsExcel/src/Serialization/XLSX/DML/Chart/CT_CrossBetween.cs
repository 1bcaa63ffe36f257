using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://purl.oclc.org/ooxml/drawingml/chart")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://purl.oclc.org/ooxml/drawingml/chart", IsNullable = false)]
    internal partial class CT_CrossBetween
    {
        /// <remarks/>
        private ST_CrossBetween valField;

        /// <remarks/>
        public ST_CrossBetween Val
        {
            get
            {
                return this.valField;
            }
            set
            {
                this.valField = value;
            }
        }
        internal static void Read(XmlPartManagerBase partManager,
            out ST_CrossBetween val)
        {
            val = ST_CrossBetween.between;

            foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attrName = attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attrName)
                {
                    case "val":
                        val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_CrossBetween>(attrValue.Value, ST_CrossBetween.between);
                        break;
                }
            }
        }
        internal static void Write(XmlPartManagerBase partManager,
            string elementName            , ST_CrossBetween val)
        {
            string attrName = null, attrValue = null;

            partManager.XmlWriteManager.WriteStartElement(elementName, "c");

            attrName = "val" ;
            attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_CrossBetween>(val);
            partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
        }
        public override string ToString()
        {
            Type type = GetType();
            return (type == null) ? base.ToString() : type.Name;
        }
    }
}
