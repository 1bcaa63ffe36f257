using System;
using System.Collections.Generic;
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
    internal partial class CT_DispUnits : ISupportSetProperty
    {
        private object itemField;

        private CT_DispUnitsLbl dispUnitsLblField;

        private List<CT_Extension> extLstField;

        /// <remarks/>
        public CT_DispUnits()
        {
        }

        /// <remarks/>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1820:TestForEmptyStringsUsingStringLength", Justification = "Auto-generated code")]
        [System.Xml.Serialization.XmlElementAttribute("custUnit", typeof(CT_Double), Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://purl.oclc.org/ooxml/drawingml/chartshapes")]
        [System.Xml.Serialization.XmlElementAttribute("builtInUnit", typeof(CT_BuiltInUnit), Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://purl.oclc.org/ooxml/drawingml/chartshapes")]
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dispUnitsLbl", Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://purl.oclc.org/ooxml/drawingml/chartshapes")]
        public CT_DispUnitsLbl DispUnitsLbl
        {
            get
            {
                return this.dispUnitsLblField;
            }
            set
            {
                this.dispUnitsLblField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("extLst", Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://purl.oclc.org/ooxml/builtInUnitdrawingml/chart")]
        public List<CT_Extension> ExtLst
        {
            get
            {
                return this.extLstField;
            }
            set
            {
                this.extLstField = value;
            }
        }

        public override string ToString()
        {
            Type type = GetType();
            return (type == null) ? base.ToString() : type.Name;
        }

        /// <remarks/>
        public CT_Double CustUnit
        {
            get;
            set;
        }

        /// <remarks/>
        public CT_BuiltInUnit BuiltInUnit
        {
            get;
            set;
        }
        void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.CustomUnit:
                    this.CustUnit = value as CT_Double;
                    break;
                case ElementPropertyIds.BuiltInUnit:
                    this.BuiltInUnit = value as CT_BuiltInUnit;
                    break;
                case ElementPropertyIds.DispUnitsLbls:
                    this.DispUnitsLbl = value as CT_DispUnitsLbl;
                    break;
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = (List<CT_Extension>)(value as CT_ExtensionList);
                    break;
            }
        }
    }
}
