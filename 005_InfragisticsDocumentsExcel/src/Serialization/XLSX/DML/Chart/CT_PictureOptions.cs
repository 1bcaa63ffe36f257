using System;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    #region CT_PictureOptions

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.openxmlformats.org/drawingml/2006/chart")]
    internal class CT_PictureOptions : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        
        private CT_Boolean applyToFrontField;
        
        private CT_Boolean applyToSidesField;
        
        private CT_Boolean applyToEndField;
        
        private CT_PictureFormat pictureFormatField;
        
        private CT_PictureStackUnit pictureStackUnitField;
        
        public CT_PictureOptions() {
        }
        
        public CT_Boolean ApplyToFront {
            get {
                    return this.applyToFrontField;
            }
            set {
                    this.applyToFrontField = value;
            }
        }
        
        public CT_Boolean ApplyToSides {
            get {
                    return this.applyToSidesField;
            }
            set {
                    this.applyToSidesField = value;
            }
        }
        
        public CT_Boolean ApplyToEnd {
            get {
                    return this.applyToEndField;
            }
            set {
                    this.applyToEndField = value;
            }
        }
        
        public CT_PictureFormat PictureFormat {
            get {
                    return this.pictureFormatField;
            }
            set {
                    this.pictureFormatField = value;
            }
        }
        
        public CT_PictureStackUnit PictureStackUnit {
            get {
                    return this.pictureStackUnitField;
            }
            set {
                    this.pictureStackUnitField = value;
            }
        }

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ApplyToFront: ApplyToFront = value as CT_Boolean; break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ApplyToSides: ApplyToSides = value as CT_Boolean; break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ApplyToEnd: ApplyToEnd = value as CT_Boolean; break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.PictureFormat: // CT_PictureFormat
                { PictureFormat = value as CT_PictureFormat; } break; // CT_PictureFormat
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.PictureStackUnit: // CT_PictureStackUnit
                { PictureStackUnit = value as CT_PictureStackUnit; } break; // CT_PictureStackUnit
            }
        }

        
        public override string ToString()
        {
            System.Type thisType = this.GetType();

            return (thisType != null) ? thisType.Name : base.ToString();
        }
    }

    #endregion // CT_PictureOptions
}
