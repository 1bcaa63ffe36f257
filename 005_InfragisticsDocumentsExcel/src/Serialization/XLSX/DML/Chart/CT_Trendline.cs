using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    #region CT_Trendline

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.openxmlformats.org/drawingml/2006/chart")]
    internal class CT_Trendline : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        
        private string nameField;
        
        private CT_ShapeProperties_DML spPrField;
        
        private CT_TrendlineType trendlineTypeField;
        
        private CT_Order orderField;
        
        private CT_Period periodField;
        
        private CT_Double forwardField;
        
        private CT_Double backwardField;
        
        private CT_Double interceptField;
        
        private CT_Boolean dispRSqrField;
        
        private CT_Boolean dispEqField;
        
        private CT_TrendlineLbl trendlineLblField;
        
        private System.Collections.Generic.List<CT_Extension> extLstField;

        
        public CT_Trendline() {
        }
        
        public string Name {
            get {
                    return this.nameField;
            }
            set {
                    this.nameField = value;
            }
        }
        
        public CT_ShapeProperties_DML SpPr {
            get {
                    return this.spPrField;
            }
            set {
                    this.spPrField = value;
            }
        }
        
        public CT_TrendlineType TrendlineType {
            get {
                    return this.trendlineTypeField;
            }
            set {
                    this.trendlineTypeField = value;
            }
        }
        
        public CT_Order Order {
            get {
                    return this.orderField;
            }
            set {
                    this.orderField = value;
            }
        }
        
        public CT_Period Period {
            get {
                    return this.periodField;
            }
            set {
                    this.periodField = value;
            }
        }
        
        public CT_Double Forward {
            get {
                    return this.forwardField;
            }
            set {
                    this.forwardField = value;
            }
        }
        
        public CT_Double Backward {
            get {
                    return this.backwardField;
            }
            set {
                    this.backwardField = value;
            }
        }
        
        public CT_Double Intercept {
            get {
                    return this.interceptField;
            }
            set {
                    this.interceptField = value;
            }
        }
        
        public CT_Boolean DispRSqr {
            get {
                    return this.dispRSqrField;
            }
            set {
                    this.dispRSqrField = value;
            }
        }
        
        public CT_Boolean DispEq {
            get {
                    return this.dispEqField;
            }
            set {
                    this.dispEqField = value;
            }
        }
        
        public CT_TrendlineLbl TrendlineLbl {
            get {
                    return this.trendlineLblField;
            }
            set {
                    this.trendlineLblField = value;
            }
        }
        
        public System.Collections.Generic.List<CT_Extension> ExtLst {
            get {
                    return this.extLstField;
            }
            set {
                    this.extLstField = value;
            }
        }

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Name: Name = value as string; break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SpPr:
                {
                    SpPr = value as CT_ShapeProperties_DML;
                }
                break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.TrendlineType:
                {
                    TrendlineType = value as CT_TrendlineType;
                }
                break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Order:
                {
                    Order = value as CT_Order;
                }
                break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Period:
                {
                    Period = value as CT_Period;
                }
                break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Forward:
                {
                    Forward = value as CT_Double;
                }
                break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Backward:
                {
                    Backward = value as CT_Double;
                }
                break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Intercept:
                {
                    Intercept = value as CT_Double;
                }
                break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.DispRSqr:
                {
                    DispRSqr = value as CT_Boolean;
                }
                break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.DispEq:
                {
                    DispEq = value as CT_Boolean;
                }
                break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.TrendlineLbl:
                {
                    TrendlineLbl = value as CT_TrendlineLbl;
                }
                break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ExtLst:
                {
                    ExtLst = value as CT_ExtensionList;
                }
                break;
            }
        }

        
        public override string ToString()
        {
            System.Type thisType = this.GetType();

            return (thisType != null) ? thisType.Name : base.ToString();
        }
    }

    #endregion // CT_Trendline
}
