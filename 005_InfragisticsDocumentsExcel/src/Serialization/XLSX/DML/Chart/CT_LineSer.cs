namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    using Infragistics.Documents.Excel.Serialization;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using System.Collections.Generic;

    /// <summary>
    /// Represents the XML element 'dr:CT_LineSer'.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// The Infragistics implementation of this type may require you to set additional properties on this object to guarantee a valid serialization.
    /// </para>
    /// </remarks>
    internal class CT_LineSer :
        ISupportSetProperty
        , ISeries
    {
        #region Fields
        private CT_Marker_Chart markerField;
        private List<CT_DPt> dPtField;
        private CT_DLbls dLblsField;
        private List<CT_Trendline> trendlineField;
        private CT_ErrBars errBarsField;
        private CT_AxDataSource catField;
        private CT_NumDataSource valField;
        private CT_Boolean smoothField;
        private List<CT_Extension> extLstField;
        /// <summary>
        /// Properties shared by every series kind are kept in this group object, which the Group
        /// property creates on first use.
        /// </summary>
        private EG_SerShared _group;
        #endregion // Fields
        
        #region Properties
        /// <remarks>
        /// <para class="body">
        /// This member specifies a 'Min' occurrence of the 'CT_Marker_Chart' element.
        /// The specified element is defined by the <see cref="CT_Marker_Chart"/> type.
        /// </para>
        /// </remarks>
        public CT_Marker_Chart Marker
        {
            get { return this.markerField; }
            set { this.markerField = value; }
        }
        
        /// <remarks>
        /// <para class="body">
        /// This member specifies a '0 to be determined' occurrence of the 'CT_DPt' element.
        /// The specified element is defined by the <see cref="CT_DPt"/> type.
        /// </para>
        /// </remarks>
        public List<CT_DPt> DPt
        {
            get { return this.dPtField; }
            set { this.dPtField = value; }
        }
        
        /// <remarks>
        /// <para class="body">
        /// This member specifies a 'Min0' occurrence of the 'CT_DLbls' element.
        /// The specified element is defined by the <see cref="CT_DLbls"/> type.
        /// </para>
        /// </remarks>
        public CT_DLbls DLbls
        {
            get { return this.dLblsField; }
            set { this.dLblsField = value; }
        }
        
        /// <remarks>
        /// <para class="body">
        /// This member specifies a '0 to be determined' occurrence of the 'CT_Trendline' element.
        /// The specified element is defined by the <see cref="CT_Trendline"/> type.
        /// </para>
        /// </remarks>
        public List<CT_Trendline> Trendline
        {
            get { return this.trendlineField; }
            set { this.trendlineField = value; }
        }
        
        /// <remarks>
        /// <para class="body">
        /// This member specifies a 'Min0' occurrence of the 'CT_ErrBars' element.
        /// The specified element is defined by the <see cref="CT_ErrBars"/> type.
        /// </para>
        /// </remarks>
        public CT_ErrBars ErrBars
        {
            get { return this.errBarsField; }
            set { this.errBarsField = value; }
        }
        
        /// <remarks>
        /// <para class="body">
        /// This member specifies a 'Min' occurrence of the 'CT_AxDataSource' element.
        /// The specified element is defined by the <see cref="CT_AxDataSource"/> type.
        /// </para>
        /// </remarks>
        public CT_AxDataSource Cat
        {
            get { return this.catField; }
            set { this.catField = value; }
        }
        
        /// <remarks>
        /// <para class="body">
        /// This member specifies a 'Min' occurrence of the 'CT_NumDataSource' element.
        /// The specified element is defined by the <see cref="CT_NumDataSource"/> type.
        /// </para>
        /// </remarks>
        public CT_NumDataSource Val
        {
            get { return this.valField; }
            set { this.valField = value; }
        }
        
        /// <remarks>
        /// <para class="body">
        /// This member specifies a 'Min0' occurrence of the 'CT_Boolean' element.
        /// The specified element is defined by the <see cref="CT_Boolean"/> type.
        /// </para>
        /// </remarks>
        public CT_Boolean Smooth
        {
            get { return this.smoothField; }
            set { this.smoothField = value; }
        }
        
        /// <remarks>
        /// <para class="body">
        /// This member specifies a 'Min0' occurrence of the 'CT_ExtensionList' element.
        /// The specified element is defined by the <see cref="CT_ExtensionList"/> type.
        /// </para>
        /// </remarks>
        public List<CT_Extension> ExtLst
        {
            get { return this.extLstField; }
            set { this.extLstField = value; }
        }

        /// <summary>
        /// Returns the <see cref="EG_SerShared"/> object from which this object inherits.
        /// </summary>
        public EG_SerShared Group
        {
            get
            {
                // Creating the group on first read means Group never returns null, so SetProperty
                // can hand unknown ids to it without a check.
                if (null == this._group)
                    this._group = new EG_SerShared();

                return this._group;
            }
        }

        #endregion // Properties

        #region ISupportSetProperty Specialized Methods
        #region SetProperty
        /// <summary>
        /// Sets the specified property value.
        /// </summary>
        /// <param name="propId">One of the <see cref="ElementPropertyIds"/> values specifying the property to be set.</param>
        /// <param name="value">Value for the property.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Each child element read for this series arrives here once. Single-occurrence
            // children overwrite the previous value, while list children are appended in the order
            // they are read.
            switch (propId)
            {
				case ElementPropertyIds.CT_Marker:
					this.Marker = value as CT_Marker_Chart;
					break;

				// Each dPt element adds one entry, so data point overrides keep their document
				// order.
				case ElementPropertyIds.CT_LineSer_dPt:
					this.DPt.Add(value as CT_DPt);
					break;

				case ElementPropertyIds.CT_LineSer_dLbls:
					this.DLbls = value as CT_DLbls;
					break;

				// Repeated trendline elements each add one entry in document order.
				case ElementPropertyIds.CT_LineSer_trendline:
					this.Trendline.Add(value as CT_Trendline);
					break;

				case ElementPropertyIds.CT_LineSer_errBars:
					this.ErrBars = value as CT_ErrBars;
					break;

				case ElementPropertyIds.CT_LineSer_cat:
					this.Cat = value as CT_AxDataSource;
					break;

				case ElementPropertyIds.CT_LineSer_val:
					this.Val = value as CT_NumDataSource;
					break;

				case ElementPropertyIds.CT_LineSer_smooth:
					this.Smooth = value as CT_Boolean;
					break;

				case ElementPropertyIds.CT_ExtensionList:
					this.ExtLst = value as CT_ExtensionList;
					break;

                // Ids this element does not handle directly are offered to the shared series
                // group. Ids the group does not claim are dropped without an error.
                default:
                    if (this.Group.HasProperty(propId))
                    {
                        this.Group.SetProperty(propId, value);
                        return;
                    }
                    break;
            }
        }
        #endregion // SetProperty
        #endregion // ISupportSetProperty Specialized Methods

        #region ToString
        /// <summary>
        /// Returns the string representation of the element.
        /// </summary>
        /// <returns>String representation of the element.</returns>
        public override string ToString()
        {
            System.Type type = this.GetType();
            return (null != type)
                ? type.Name
                : base.ToString();
        }
        #endregion // ToString

        #region Series Specific
        /// <summary>
        /// This is set by the owning chart. GetSeriesChartType calls back into it when the parent
        /// chart type is Combo.
        /// </summary>
        internal IChart ParentChart { get; set; }

        IChart ISeries.Chart => this.ParentChart;

        Infragistics.Documents.Excel.Charts.SeriesType ISeries.SeriesType => Infragistics.Documents.Excel.Charts.SeriesType.Line;

        EG_SerShared ISeries.SharedProps => this.Group;

        /// <summary>
        /// Line series carry no bubble size data, so the result is always null.
        /// </summary>
        Infragistics.Documents.Excel.Charts.SeriesValues ISeries.GetBubbleSizes(
            Sheet sheet,
            WorkbookLoadManagerExcel2007 loadManager)
        {
            return null;
        }

        CT_ErrBars ISeries.CT_ErrBars
        {
            get
            {
                return this.ErrBars == null ? null : this.ErrBars;
            }
        }

        /// <summary>
        /// A line series never inverts its fill for negative values.
        /// </summary>
        bool ISeries.InvertIfNegativeValue => false;

        CT_NumDataSource ISeries.CT_NumDataSource => this.Val;

        CT_AxDataSource ISeries.CT_AxDataSource => this.Cat;

        CT_Marker_Chart ISeries.CT_Marker => this.Marker;

        /// <summary>
        /// Picture options and explosion do not apply to line series, so both always return null.
        /// </summary>
        CT_PictureOptions ISeries.CT_PictureOptions => null;

        CT_UnsignedInt ISeries.GetExplosion() => null;

        CT_Boolean ISeries.GetSmooth() => this.Smooth;

        /// <summary>
        /// The series index is taken from the shared idx element and narrowed to int.
        /// </summary>
        int ISeries.  Index => (int)this.Group.Idx.Val;

        List<CT_Trendline> ISeries.GetTrendlines() => this.Trendline;

        /// <summary>
        /// The data labels range extension is looked up in this series' extension list, and the out
        /// value is set before the labels are returned.
        /// </summary>
        CT_DLbls ISeries.GetDLbls(out CT_Extension_DataLabelsRange dataLabelsRangeExtension)
        {
            dataLabelsRangeExtension = CT_Extension_DataLabelsRange.GetDataLabelsRangeExtension((CT_ExtensionList)this.ExtLst);
            return this.DLbls;
        }

        List<CT_DPt> ISeries.GetDataPoints()
        {
            return this.DPt;
        }

        bool ISeries.IsExplicitlyNoFill => DMLChartUtils.IsExplicitlyNoFill(this.Group);

        bool ISeries.IsBubble3D => false;

        /// <summary>
        /// The order of the checks matters. Combo is tested first so each series asks its own
        /// parent chart for a type, using this series' marker settings. Stock charts then keep the
        /// parent type for every series. Parent types with special series types map from
        /// seriesType. Any other parent type is returned unchanged. For example, a Combo parent
        /// whose ParentChart is a line chart with no grouping, where this series has no marker
        /// symbol, yields LineMarkers.
        /// </summary>
        Infragistics.Documents.Excel.Charts.ChartType ISeries.GetSeriesChartType(
            Infragistics.Documents.Excel.Charts.ChartType parentChartType,
            Infragistics.Documents.Excel.Charts.SeriesType seriesType)
        {
            if (parentChartType == Infragistics.Documents.Excel.Charts.ChartType.Combo)
                return this.ParentChart.GetChartType(null, this);
            // Stock is checked before HasSpecialSeriesType so that a line series inside a stock
            // chart keeps the stock chart type.
            if (WorksheetChart.IsStockChart(parentChartType))
                return parentChartType;
            if (WorksheetChart.HasSpecialSeriesType(parentChartType))
                return WorksheetChart.ToChartType(seriesType);
            return parentChartType;
        }
        #endregion // Series Specific
    }
}
