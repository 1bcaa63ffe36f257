using System;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    #region CT_SerTx

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.openxmlformats.org/drawingml/2006/chart")]
    internal class CT_SerTx : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        
        private object itemField;

        [System.Xml.Serialization.XmlElementAttribute("strLit", typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_StrData), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("strRef", typeof(CT_StrRef), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        public override string ToString()
        {
            System.Type thisType = this.GetType();

            return (thisType != null) ? thisType.Name : base.ToString();
        }

        #region ISupportSetProperty Members
        public CT_StrRef StrRef { get; set; }
        public string V { get; set; }
        void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.StrRef: StrRef = value as CT_StrRef; break;
                case ElementPropertyIds.V:V = value as string; break;
            }
        }

        #endregion
    }

    #endregion // CT_SerTx
}
