using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;




using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.openxmlformats.org/drawingml/2006/chart")]
    internal class CT_BubbleSer : ISupportSetProperty, ISeries
{
        
        private CT_Boolean invertIfNegativeField;
        
        private System.Collections.Generic.List<CT_DPt> dPtField;
        
        private CT_DLbls dLblsField;
        
        private System.Collections.Generic.List<CT_Trendline> trendlineField;
        
        private System.Collections.Generic.List<CT_ErrBars> errBarsField;
        
        private CT_AxDataSource xValField;
        
        private CT_NumDataSource yValField;
        
        private CT_NumDataSource bubbleSizeField;
        
        private CT_Boolean bubble3DField;
        
        private System.Collections.Generic.List<CT_Extension> extLstField;

        
        public CT_BubbleSer() {
        }
        
        public CT_Boolean InvertIfNegative {
            get {
                return this.invertIfNegativeField;
            }
            set {
                this.invertIfNegativeField = value;
            }
        }
        
        public System.Collections.Generic.List<CT_DPt> DPt {
            get {
                return this.dPtField;
            }
            set {
                this.dPtField = value;
            }
        }
        
        public CT_DLbls DLbls {
            get {
                return this.dLblsField;
            }
            set {
                this.dLblsField = value;
            }
        }
        
        public System.Collections.Generic.List<CT_Trendline> Trendline {
            get {
                return this.trendlineField;
            }
            set {
                this.trendlineField = value;
            }
        }
        
        public System.Collections.Generic.List<CT_ErrBars> ErrBars {
            get {
                return this.errBarsField;
            }
            set {
                this.errBarsField = value;
            }
        }
        
        public CT_AxDataSource XVal {
            get {
                return this.xValField;
            }
            set {
                this.xValField = value;
            }
        }
        
        public CT_NumDataSource YVal {
            get {
                return this.yValField;
            }
            set {
                this.yValField = value;
            }
        }
        
        public CT_NumDataSource BubbleSize {
            get {
                return this.bubbleSizeField;
            }
            set {
                this.bubbleSizeField = value;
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
        
        public System.Collections.Generic.List<CT_Extension> ExtLst {
            get {
                return this.extLstField;
            }
            set {
                this.extLstField = value;
            }
        }

        private EG_SerShared _group;
        public EG_SerShared Group {
            get {
                if (_group == null)
                {
                    _group = new EG_SerShared();
                }
                return this._group;
            }
        }

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.InvertIfNegative: InvertIfNegative = value as CT_Boolean; break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.DPt: // CT_DPt
                { if (DPt == null ) DPt = new List<CT_DPt>(); DPt.Add(value as CT_DPt); } break; // CT_DPt
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.DLbls: // CT_DLbls
                { DLbls = value as CT_DLbls; } break; // CT_DLbls
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Trendline: // CT_Trendline
                { if (Trendline == null ) Trendline = new List<CT_Trendline>(); Trendline.Add(value as CT_Trendline); } break; // CT_Trendline
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ErrBars1: // CT_ErrBars
                { if (ErrBars == null ) ErrBars = new List<CT_ErrBars>(); ErrBars.Add(value as CT_ErrBars); } break; // CT_ErrBars
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.XVal: // CT_AxDataSource
                { XVal = value as CT_AxDataSource; } break; // CT_AxDataSource
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.YVal: // CT_NumDataSource
                { YVal = value as CT_NumDataSource; } break; // CT_NumDataSource
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.BubbleSize: // CT_NumDataSource
                { BubbleSize = value as CT_NumDataSource; } break; // CT_NumDataSource
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Bubble3D: Bubble3D = value as CT_Boolean; break; 
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ExtLst: // CT_ExtensionList
                { ExtLst = value as CT_ExtensionList; } break; // CT_ExtensionList
                default: if (Group.HasProperty(propId)) Group.SetProperty(propId, value); break;
            }
        }

        
        public override string ToString()
        {
            System.Type thisType = this.GetType();

            return (thisType != null) ? thisType.Name : base.ToString();
        }

        #region ISeries Members

        internal IChart ParentChart { get ; set ; }
        IChart ISeries.Chart { get { return this.ParentChart; } }
        Infragistics.Documents.Excel.Charts.SeriesType ISeries.SeriesType { get {
            return Infragistics.Documents.Excel.Charts.SeriesType.Bubble; } }

        EG_SerShared ISeries.SharedProps { get { return this.Group; } }

        Infragistics.Documents.Excel.Charts.SeriesValues ISeries.GetBubbleSizes(Infragistics.Documents.Excel.Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            CT_NumDataSource numDS = this.BubbleSize;
            CT_NumRef numRef = numDS != null ? numDS.NumRef : null;

            return DMLChartUtils.ParseNumRef(numRef, sheet, loadManager, false) as Infragistics.Documents.Excel.Charts.SeriesValues;
        }
          

        CT_ErrBars ISeries.CT_ErrBars{ get { return this.ErrBars != null && this.ErrBars.Count > 0 ? this.ErrBars[0] : null; } }
                
         

        bool ISeries.InvertIfNegativeValue{ get { return this.InvertIfNegative != null && this.InvertIfNegative.ValResolved; } }
                    
            
        CT_NumDataSource ISeries.CT_NumDataSource { get { return this.YVal; } }
         
        CT_AxDataSource ISeries.CT_AxDataSource{ get { return this.XVal; } }
        CT_Marker_Chart ISeries.CT_Marker{ get { return null; } }         
        CT_PictureOptions ISeries.CT_PictureOptions { get { return null; } }
        CT_UnsignedInt ISeries.GetExplosion() { return null; }
        CT_Boolean ISeries.GetSmooth() { return null; }

        int ISeries.Index { get { return (int)this.Group.Idx.Val; } }
        
        List<CT_Trendline> ISeries.GetTrendlines()
        {
            return this.Trendline;
        }

        CT_DLbls ISeries.GetDLbls(out CT_Extension_DataLabelsRange dataLabelsRangeExtension)
        {
            dataLabelsRangeExtension = CT_Extension_DataLabelsRange.GetDataLabelsRangeExtension((CT_ExtensionList)this.ExtLst);
            return this.DLbls;
        }

        List<CT_DPt> ISeries.GetDataPoints()
        {
            return this.DPt;
        }

        bool ISeries.IsExplicitlyNoFill {
            get { return DMLChartUtils.IsExplicitlyNoFill(Group); }
        }

        bool ISeries.IsBubble3D { get { return this.Bubble3D != null && this.Bubble3D.ValResolved; } }

        Infragistics.Documents.Excel.Charts.ChartType ISeries.GetSeriesChartType(Infragistics.Documents.Excel.Charts.ChartType parentChartType, Infragistics.Documents.Excel.Charts.SeriesType seriesType)
        {
            if (Infragistics.Documents.Excel.Charts.ChartType.Combo == parentChartType)
                return this.ParentChart.GetChartType(null, this);
            else if (WorksheetChart.HasSpecialSeriesType(parentChartType))
                return WorksheetChart.ToChartType(seriesType);
            else
                return parentChartType;
        }

        #endregion
    }
}
