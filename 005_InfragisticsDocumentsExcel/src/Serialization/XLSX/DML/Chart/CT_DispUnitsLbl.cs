using System.Diagnostics.CodeAnalysis;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart 
{ 
    using System.Xml.Serialization;
using System;
using System.Xml.Schema;
using System.Diagnostics;
using System.ComponentModel;


	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.openxmlformats.org/drawingml/2006/chart")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.openxmlformats.org/drawingml/2006/chart", IsNullable=false)]
    internal partial  class CT_DispUnitsLbl : ISupportSetProperty
    {
        private CT_Layout layoutField;

        private CT_Tx txField;

        private CT_ShapeProperties_DML spPrField;

        private CT_TextBody_DML txPrField;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("layout", Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://schemas.openxmlformats.org/drawingml/2006/chart")]
        public CT_Layout Layout
        {
            get
            {
                return this.layoutField;
            }
            set
            {
                this.layoutField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tx", Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://schemas.openxmlformats.org/drawingml/2006/chart")]
        public CT_Tx Tx
        {
            get
            {
                return this.txField;
            }
            set
            {
                this.txField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("spPr", Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://schemas.openxmlformats.org/drawingml/2006/main")]
        public CT_ShapeProperties_DML SpPr
        {
            get
            {
                return this.spPrField;
            }
            set
            {
                this.spPrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("txPr", Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://schemas.openxmlformats.org/drawingml/2006/main")]
        public CT_TextBody_DML TxPr
        {
            get
            {
                return this.txPrField;
            }
            set
            {
                this.txPrField = value;
            }
        }
        /// <summary>
        /// Sets a property with a given ID to a value.
        /// </summary>
        /// <param name="propId">The property identifier.</param>
        /// <param name="value">The value.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Layout:
                    this.Layout = value as CT_Layout;
                    break;

                case ElementPropertyIds.Tx:
                    this.Tx = value as CT_Tx;
                    break;

                case ElementPropertyIds.ShapeProperties:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;

                case ElementPropertyIds.TextBody:
                    this.TxPr = value as CT_TextBody_DML;
                    break;
            }
        }
        public override string ToString()
        {
            Type type = this.GetType();
            return type == null ? base.ToString() : type.Name;
        }
    }
}
