using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    #region CT_DPt

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.openxmlformats.org/drawingml/2006/chart")]
    internal class CT_DPt : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        
        private CT_UnsignedInt idxField;
        
        private CT_Boolean invertIfNegativeField;
        
        private CT_Marker_Chart markerField;
        
        private CT_Boolean bubble3DField;
        
        private CT_UnsignedInt explosionField;
        
        private CT_ShapeProperties_DML spPrField;
        
        private CT_PictureOptions pictureOptionsField;
        
        private System.Collections.Generic.List<CT_Extension> extLstField;

        
        public CT_DPt() {
        }
        
        public CT_UnsignedInt Idx {
            get {
                    return this.idxField;
            }
            set {
                    this.idxField = value;
            }
        }
        
        public CT_Boolean InvertIfNegative {
            get {
                    return this.invertIfNegativeField;
            }
            set {
                    this.invertIfNegativeField = value;
            }
        }
        
        public CT_Marker_Chart Marker {
            get {
                    return this.markerField;
            }
            set {
                    this.markerField = value;
            }
        }
        
        public CT_Boolean Bubble3D {
            get {
                    return this.bubble3DField;
            }
            set {
                    this.bubble3DField = value;
            }
        }
        
        public CT_UnsignedInt Explosion {
            get {
                    return this.explosionField;
            }
            set {
                    this.explosionField = value;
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
        
        public CT_PictureOptions PictureOptions {
            get {
                    return this.pictureOptionsField;
            }
            set {
                    this.pictureOptionsField = value;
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
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Idx: Idx = value as CT_UnsignedInt; break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.InvertIfNegative: InvertIfNegative = value as CT_Boolean; break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Marker: // CT_Marker_Chart
                { Marker = value as CT_Marker_Chart; } break; // CT_Marker_Chart
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Bubble3D: Bubble3D = value as CT_Boolean; break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Explosion: Explosion = value as CT_UnsignedInt; break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SpPr: // CT_ShapeProperties
                { SpPr = value as CT_ShapeProperties_DML; } break; // CT_ShapeProperties
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.PictureOptions: // CT_PictureOptions
                { PictureOptions = value as CT_PictureOptions; } break; // CT_PictureOptions
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ExtLst: // CT_ExtensionList
                { ExtLst = value as CT_ExtensionList; } break; // CT_ExtensionList
            }
        }

        
        public override string ToString()
        {
            System.Type thisType = this.GetType();

            return (thisType != null) ? thisType.Name : base.ToString();
        }
    }

    #endregion // CT_DPt
}
