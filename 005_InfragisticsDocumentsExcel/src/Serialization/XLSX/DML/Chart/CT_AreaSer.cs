namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    using Infragistics.Documents.Excel.Serialization;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using System.Collections.Generic;

    /// <summary>
    /// Represents the XML element 'dr:CT_AreaSer'.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// The Infragistics implementation of this type may require you to set additional properties on this object to guarantee a valid serialization.
    /// </para>
    /// </remarks>
    internal class CT_AreaSer :
        ISupportSetProperty
        , ISeries
    {
        #region Fields
        private CT_PictureOptions pictureOptionsField;
        private List<CT_DPt> dPtField;
        private CT_DLbls dLblsField;
        private List<CT_Trendline> trendlineField;
        private List<CT_ErrBars> errBarsField;
        private CT_AxDataSource catField;
        private CT_NumDataSource valField;
        private List<CT_Extension> extLstField;
        /// <summary>
        /// Properties shared by every series kind live in this group, which is created on first
        /// use.
        /// </summary>
        private EG_SerShared _group;
        #endregion // Fields

        #region Properties
        /// <remarks>
        /// <para class="body">
        /// This member specifies a 'Min0' occurrence of the 'CT_PictureOptions' element.
        /// The specified element is defined by the <see cref="CT_PictureOptions"/> type.
        /// </para>
        /// </remarks>
        public CT_PictureOptions PictureOptions
        {
            get { return this.pictureOptionsField; }
            set { this.pictureOptionsField = value; }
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
        /// This member specifies a '0 to be determined' occurrence of the 'CT_ErrBars' element.
        /// The specified element is defined by the <see cref="CT_ErrBars"/> type.
        /// </para>
        /// </remarks>
        public List<CT_ErrBars> ErrBars
        {
            get { return this.errBarsField; }
            set { this.errBarsField = value; }
        }
        
        /// <remarks>
        /// <para class="body">
        /// This member specifies a 'Min0' occurrence of the 'CT_AxDataSource' element.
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
                // Creating the group on first read keeps Group non-null, which the default branch
                // of SetProperty depends on.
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
            // Single-occurrence children overwrite the previous value. The dPt, trendline and
            // errBars children are appended in document order.
            switch (propId)
            {
				case ElementPropertyIds.CT_PictureOptions:
					this.PictureOptions = value as CT_PictureOptions;
					break;

				case ElementPropertyIds.CT_AreaSer_dPt:
					this.DPt.Add(value as CT_DPt);
					break;

				case ElementPropertyIds.CT_AreaSer_dLbls:
					this.DLbls = value as CT_DLbls;
					break;

				case ElementPropertyIds.CT_AreaSer_trendline:
					this.Trendline.Add(value as CT_Trendline);
					break;

				// An area series may carry more than one errBars element, so each one is appended.
				case ElementPropertyIds.CT_AreaSer_errBars:
					this.ErrBars.Add(value as CT_ErrBars);
					break;

				case ElementPropertyIds.CT_AreaSer_cat:
					this.Cat = value as CT_AxDataSource;
					break;

				case ElementPropertyIds.CT_AreaSer_val:
					this.Val = value as CT_NumDataSource;
					break;

				case ElementPropertyIds.CT_ExtensionList:
					this.ExtLst = value as CT_ExtensionList;
					break;

                // Ids not handled here go to the shared series group, and unclaimed ids are
                // dropped.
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
        /// This is set by the owning chart and used when the parent chart type is Combo.
        /// </summary>
        internal IChart ParentChart { get; set; }

        IChart ISeries.Chart => this.ParentChart;

        Infragistics.Documents.Excel.Charts.SeriesType ISeries.SeriesType => Infragistics.Documents.Excel.Charts.SeriesType.Area;

        EG_SerShared ISeries.SharedProps => this.Group;

        Infragistics.Documents.Excel.Charts.SeriesValues ISeries.GetBubbleSizes(
            Sheet sheet,
            WorkbookLoadManagerExcel2007 loadManager)
        {
            return null;
        }

        /// <summary>
        /// Only the first error bar element is exposed through ISeries. An empty or missing list
        /// gives null.
        /// </summary>
        CT_ErrBars ISeries.CT_ErrBars
        {
            get
            {
                return this.ErrBars == null || this.ErrBars.Count <= 0
                    ? null
                    : this.ErrBars[0];
            }
        }

        bool ISeries.InvertIfNegativeValue => false;

        CT_NumDataSource ISeries.CT_NumDataSource => this.Val;

        CT_AxDataSource ISeries.CT_AxDataSource => this.Cat;

        /// <summary>
        /// Area series have no markers or smoothing, so both always return null, while picture
        /// options pass through.
        /// </summary>
        CT_Marker_Chart ISeries.CT_Marker => null;

        CT_PictureOptions ISeries.CT_PictureOptions => this.PictureOptions;

        CT_UnsignedInt ISeries.GetExplosion() => null;

        CT_Boolean ISeries.GetSmooth() => null;

        /// <summary>
        /// The series index is taken from the shared idx element and narrowed to int.
        /// </summary>
        int ISeries.  Index => (int)this.Group.Idx.Val;

        List<CT_Trendline> ISeries.GetTrendlines() => this.Trendline;

        /// <summary>
        /// The data labels range extension is looked up in this series' extension list before the
        /// labels are returned.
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
        /// Combo is tested first, so the parent chart works out the type for this series. Parent
        /// types with special series types then map from seriesType, and any other parent type is
        /// returned as it is. For example, a Combo parent whose ParentChart is a 3D area chart with
        /// stacked grouping yields Area3DStacked.
        /// </summary>
        Infragistics.Documents.Excel.Charts.ChartType ISeries.GetSeriesChartType(
            Infragistics.Documents.Excel.Charts.ChartType parentChartType,
            Infragistics.Documents.Excel.Charts.SeriesType seriesType)
        {
            if (parentChartType == Infragistics.Documents.Excel.Charts.ChartType.Combo)
                return this.ParentChart.GetChartType(null, this);
            if (WorksheetChart.HasSpecialSeriesType(parentChartType))
                return WorksheetChart.ToChartType(seriesType);
            return parentChartType;
        }
        #endregion // Series Specific
    }
}
