using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart 
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.openxmlformats.org/drawingml/2006/chart")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.openxmlformats.org/drawingml/2006/chart", IsNullable=false, ElementName="valAx")]
    internal partial  class CT_ValAx: ISupportSetProperty, IAxis
    {
        /// <remarks/>
        private object itemField;
        private CT_CrossBetween crossBetweenField;
        
        private CT_AxisUnit majorUnitField;
        
        private CT_AxisUnit minorUnitField;
        
        private CT_DispUnits dispUnitsField;
        
        private List<CT_Extension> extLstField;

        private EG_AxShared _group;

        /// <remarks/>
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
        [System.Xml.Serialization.XmlElementAttribute("crossBetween", Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://schemas.openxmlformats.org/drawingml/2006/chart")]
        public CT_CrossBetween CrossBetween
        {
            get
            {
                return this.crossBetweenField;
            }
            set
            {
                this.crossBetweenField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("majorUnit", Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://schemas.openxmlformats.org/drawingml/2006/chart")]
        public CT_AxisUnit MajorUnit
        {
            get
            {
                return this.majorUnitField;
            }
            set
            {
                this.majorUnitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("minorUnit", Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://schemas.openxmlformats.org/drawingml/2006/chart")]
        public CT_AxisUnit MinorUnit
        {
            get
            {
                return this.minorUnitField;
            }
            set
            {
                this.minorUnitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dispUnits", Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://schemas.openxmlformats.org/drawingml/2006/chart")]
        public CT_DispUnits DispUnits
        {
            get
            {
                return this.dispUnitsField;
            }
            set
            {
                this.dispUnitsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("extLst", Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://schemas.openxmlformats.org/drawingml/2006/chart")]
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

        /// <remarks/>
        public EG_AxShared Group
        {
            get
            {
                if(_group == null)
                {
                    _group = new EG_AxShared();
                }

                return _group;
            }
        }
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.CrossBetween:
                    this.CrossBetween = value as CT_CrossBetween;
                    break;

                case ElementPropertyIds.MajorUnit:
                    this.MajorUnit = value as CT_AxisUnit;
                    break;

                case ElementPropertyIds.MinorUnit:
                    this.MinorUnit = value as CT_AxisUnit;
                    break;

                case ElementPropertyIds.DispUnits:
                    this.DispUnits = value as CT_DispUnits;
                    break;

                case ElementPropertyIds.ExtLst:
                    this.ExtLst = (List<CT_Extension>)(value as CT_ExtensionList);
                    break;
                default:
                    if (Group.HasProperty(propId))
                    {
                        Group.SetProperty(propId, value);
                    }
                    break;
            }
        }
        public override string ToString()
        {
            Type type = GetType();
            return (type == null) ? base.ToString() : type.Name;
        }
        #region IAxis interface implementation
        AxisType IAxis.AxisType
        {
            get
            {
                return AxisType.Value;
            }
        }

        uint IAxis.Id
        {
            get { return Group.AxId.Val; }
        }

        uint IAxis.CrossAxId
        {
            get { return (uint)Group.CrossAx; }
        }

        EG_AxShared IAxis.SharedProps
        {
            get { return this.Group; }
        }
        bool IAxis.AxisCrossesBetween
        {
            get 
            {
                if (this.CrossBetween == null)
                    return false;

                return (this.CrossBetween.Val == ST_CrossBetween.between);
            }
        }
        Tuple<ST_TimeUnit?, bool> IAxis.BaseUnit
        {
            get { return null; }
        }
        CT_DispUnits IAxis.DispUnits
        {
            get { return this.DispUnits; }
        }
        ST_LblAlgn ? IAxis.TickLabelAlignment
        {
            get { return null; }
        }
        bool? IAxis.TickLabelMultiLevel
        {
            get { return null; }
        }
        int? IAxis.TickLabelSkip
        {
            get { return null; }
        }
        int? IAxis.TickMarkSkipValue
        {
            get { return null; }
        }
        int? IAxis.TickLabelOffset
        {
            get { return null; }
        }
        CategoryType? IAxis.CategoryType
        {
            get { return null; }
        }
            
        void IAxis.Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
        {
            string elementName = "http://purl.oclc.org/ooxml/drawingml/chart/valAx";

            writer.WriteStartElement(elementName, null);

            // ct_axShared group
            if (this.Group != null)
            {
                this.Group.Save(partManager, saveManager, writer, null);
            }

            if (this.CrossBetween != null)
            {
                DMLChartExtensions.Save(this.CrossBetween, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/crossBetween");
            }

            if (this.MajorUnit != null)
            {
                DMLChartExtensions.Save(this.MajorUnit, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/majorUnit");
            }

            if (this.MinorUnit != null)
            {
                DMLChartExtensions.Save(this.MinorUnit, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/minorUnit");
            }

            if (this.DispUnits != null)
            {
                DMLChartExtensions.Save(this.DispUnits, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dispUnits");
            }

            // the extension list is not written
            
            writer.WriteEndElement(); // valAx
        }
        bool IAxis.TryGetMajorMinorUnit(out double? major, out double? minor)
        {
            minor = null;
            major = null;

            if (this.MajorUnit != null)
            {
                major = this.MajorUnit.Val;
            }

            if (this.MinorUnit != null)
            {
                minor = this.MinorUnit.Val;
            }

            // since it's a val axis, always use these values
            return true;
        }
        bool IAxis.TryGetMajorMinorTimeUnit(out ST_TimeUnit ? major, out ST_TimeUnit ? minor)
        {
            major = minor = null;

            return false;
        }
        #endregion //IAxis interface implementation
    }
}
