using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System.Xml;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    #region CT_Marker_Chart

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.openxmlformats.org/drawingml/2006/chart")]
    internal class CT_Marker_Chart : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        
        private CT_MarkerStyle symbolField;
        
        private CT_MarkerSize sizeField;
        
        private CT_ShapeProperties_DML spPrField;
        
        private System.Collections.Generic.List<CT_Extension> extLstField;

        
        public CT_Marker_Chart() {
        }

        public CT_MarkerStyle Symbol {
            get {
                    return this.symbolField;
            }
            set {
                    this.symbolField = value;
            }
        }
        
        public CT_MarkerSize Size {
            get {
                    return this.sizeField;
            }
            set {
                    this.sizeField = value;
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
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Symbol: // CT_MarkerStyle
                { Symbol = value as CT_MarkerStyle; } break; // CT_MarkerStyle
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Size: // CT_MarkerSize
                { Size = value as CT_MarkerSize; } break; // CT_MarkerSize
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SpPr: // CT_ShapeProperties
                { SpPr = value as CT_ShapeProperties_DML; } break; // CT_ShapeProperties
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ExtLst: // CT_ExtensionList
                { ExtLst = value as CT_ExtensionList; } break; // CT_ExtensionList
            }
        }

        
        public override string ToString()
        {
            System.Type thisType = this.GetType();

            return (thisType != null) ? thisType.Name : base.ToString();
        }
       
        public System.Nullable<bool> Val { get; set; }
        internal static bool ReadBoolean(XmlPartManagerBase partManager, out bool val)
        {
            System.Nullable<bool> hasValue = null;
            val = false;
            foreach (AttributeValue attVal in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string name = attVal.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                if (name == "val")
                {
                    try
                    {
                        hasValue = ST_OnOff.ParseBool(attVal.Value);
                    }
                    catch
                    {
                    }
                }
            }
            if (hasValue != null)
            {
                val = hasValue.Value;
                return true;
            }
            return false;
        }
        internal static void WriteBoolean(XmlPartManagerBase partManager, string elementName, bool value)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            string attrName = null, attrValue = null;
            attrName = "val";
            attrValue = ST_OnOff.ToString(value);
            partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
        }
    }

    #endregion // CT_Marker_Chart
}
