using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://purl.oclc.org/ooxml/drawingml/chart")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://purl.oclc.org/ooxml/drawingml/chart", IsNullable = false, ElementName = "catAx")]
    internal partial class CT_CatAx : ISupportSetProperty, IAxis
    {
        private object itemField;

        private CT_Boolean autoField;

        private CT_LblAlgn lblAlgnField;

        private CT_LblOffset lblOffsetField;

        private CT_Skip tickLblSkipField;

        private CT_Skip tickMarkSkipField;

        private CT_Boolean noMultiLvlLblField;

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
        [System.Xml.Serialization.XmlElementAttribute("auto", Form = XmlSchemaForm.Qualified, Namespace = "http://purl.oclc.org/ooxml/drawingml/chart")]
        public CT_Boolean Auto
        {
            get
            {
                return this.autoField;
            }
            set
            {
                this.autoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lblAlgn", Form = XmlSchemaForm.Qualified, Namespace = "http://purl.oclc.org/ooxml/drawingml/chart")]
        public CT_LblAlgn LblAlgn
        {
            get
            {
                return this.lblAlgnField;
            }
            set
            {
                this.lblAlgnField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lblOffset", Form = XmlSchemaForm.Qualified, Namespace = "http://purl.oclc.org/ooxml/drawingml/chart")]
        public CT_LblOffset LblOffset
        {
            get
            {
                return this.lblOffsetField;
            }
            set
            {
                this.lblOffsetField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tickLblSkip", Form = XmlSchemaForm.Qualified, Namespace = "http://purl.oclc.org/ooxml/drawingml/chart")]
        public CT_Skip TickLblSkip
        {
            get
            {
                return this.tickLblSkipField;
            }
            set
            {
                this.tickLblSkipField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tickMarkSkip", Form = XmlSchemaForm.Qualified, Namespace = "http://purl.oclc.org/ooxml/drawingml/chart")]
        public CT_Skip TickMarkSkip
        {
            get
            {
                return this.tickMarkSkipField;
            }
            set
            {
                this.tickMarkSkipField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("noMultiLvlLbl", Form = XmlSchemaForm.Qualified, Namespace = "http://purl.oclc.org/ooxml/drawingml/chart")]
        public CT_Boolean NoMultiLvlLbl
        {
            get
            {
                return this.noMultiLvlLblField;
            }
            set
            {
                this.noMultiLvlLblField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("extLst", Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://purl.oclc.org/ooxml/drawingml/chart")]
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

        /// <summary>
        /// Sets a property with a given ID to a value.
        /// </summary>
        /// <param name="propId">The property identifier.</param>
        /// <param name="value">The value.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Auto:
                    this.Auto = value as CT_Boolean;
                    break;

                case ElementPropertyIds.LblAlgn:
                    this.LblAlgn = value as CT_LblAlgn;
                    break;

                case ElementPropertyIds.LblOffset:
                    this.LblOffset = value as CT_LblOffset;
                    break;

                case ElementPropertyIds.TickLblSkip:
                    this.TickLblSkip = value as CT_Skip;
                    break;

                case ElementPropertyIds.TickMarkSkip:
                    this.TickMarkSkip = value as CT_Skip;
                    break;

                case ElementPropertyIds.NoMultiLvlLbl:
                    this.NoMultiLvlLbl = value as CT_Boolean;
                    break;

                case ElementPropertyIds.ExtLst:
                    this.ExtLst = (List<CT_Extension>)(value as CT_ExtensionList);
                    break;
                default:
                    if(Group.HasProperty(propId))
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
                return AxisType.Category;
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
            get { return false; }
        }
        Tuple<ST_TimeUnit?, bool> IAxis.BaseUnit
        {
            get
            {
                bool val = this.Auto != null ? this.Auto.ValResolved : true;

                return Tuple.Create<ST_TimeUnit?, bool>(null, val);
            }
        }
        CT_DispUnits IAxis.DispUnits
        {
            get { return null; }
        }
        ST_LblAlgn? IAxis.TickLabelAlignment
        {
            get
            {
                if (this.LblAlgn == null)
                    return null;

                return this.LblAlgn.Val;
            }
        }
        bool? IAxis.TickLabelMultiLevel
        {
            get
            {
                if (this.NoMultiLvlLbl == null)
                    return null;

                bool val = this.NoMultiLvlLbl.ValResolved;

                // invert since noMultiLvlLbl property has opposite
                // meaning and the callers in the higher calls expect
                // us to return that the labels ARE of multiple levels
                return !val;
            }
        }
        int? IAxis.TickLabelSkip
        {
            get
            {
                if (this.TickLblSkip == null)
                    return null;

                return (int)this.TickLblSkip.Val;
            }
        }
        int? IAxis.TickMarkSkipValue
        {
            get
            {
                if (this.TickMarkSkip == null)
                    return null;

                return (int)this.TickMarkSkip.Val;
            }
        }
        int? IAxis.TickLabelOffset
        {
            get
            {
                if (this.LblOffset == null)
                    return null;

                return (int)this.LblOffset.Val;
            }
        }
        CategoryType? IAxis.CategoryType
        {
            get
            {
                // if it's null or true in value return auto, otherwise it should be default
                return (this.Auto == null || this.Auto.ValResolved) ? CategoryType.Automatic : CategoryType.CategoryScale;
            }
        }

        void IAxis.Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
        {
            string elementName = "http://purl.oclc.org/ooxml/drawingml/chart/catAx";

            writer.WriteStartElement(elementName, null);

            // ct_axShared group
            if (this.Group != null)
            {
                this.Group.Save(partManager, saveManager, writer, null);
            }

            if (this.Auto != null)
            {
                this.Auto.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/auto", "c");
            }

            if (this.LblAlgn != null)
            {
                DMLChartExtensions.Save(this.LblAlgn, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/lblAlgn");
            }

            if (this.LblOffset != null)
            {
                DMLChartExtensions.Save(this.LblOffset, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/lblOffset");
            }

            if (this.TickLblSkip != null)
            {
                DMLChartExtensions.Save(this.TickLblSkip, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/tickLblSkip");
            }

            if (this.TickMarkSkip != null)
            {
                DMLChartExtensions.Save(this.TickMarkSkip, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/tickMarkSkip");
            }

            if (this.NoMultiLvlLbl != null)
            {
                this.NoMultiLvlLbl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/noMultiLvlLbl", "c");
            }

            // the extension list is not written

            writer.WriteEndElement(); // catAx
        }

        bool IAxis.TryGetMajorMinorUnit(out double? major, out double? minor)
        {
            major = minor = null;

            return false;
        }

        bool IAxis.TryGetMajorMinorTimeUnit(out ST_TimeUnit? major, out ST_TimeUnit? minor)
        {
            major = minor = null;

            return false;
        }

        #endregion // IAxis interface implementation
    }
}
