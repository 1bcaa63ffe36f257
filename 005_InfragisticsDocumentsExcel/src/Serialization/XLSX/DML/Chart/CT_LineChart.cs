namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    using Infragistics.Documents.Excel.Charts;
    using Infragistics.Documents.Excel.Serialization;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents the XML element 'dr:CT_LineChart'.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// The Infragistics implementation of this type may require you to set additional properties on this object to guarantee a valid serialization.
    /// </para>
    /// <para class="body">
    /// Specify at least the 'Grouping' property of the inner 'group' object.
    /// Specify at least the two 'AxId' properties of the outer element.
    /// </para>
    /// </remarks>
    internal class CT_LineChart :
        ISupportSetProperty
        , IChart
    {
        #region Fields
        private CT_ChartLines hiLowLinesField;
        private CT_UpDownBars upDownBarsField;
        private CT_Marker_Chart markerField;
        private CT_Boolean smoothField;
        private List<CT_UnsignedInt> axIdField;
        private List<CT_Extension> extLstField;
        private EG_LineChartShared _group;
        #endregion // Fields
        
        #region Properties
        /// <remarks>
        /// <para class="body">
        /// This member specifies a 'Min0' occurrence of the 'CT_ChartLines' element.
        /// The specified element is defined by the <see cref="CT_ChartLines"/> type.
        /// </para>
        /// </remarks>
        public CT_ChartLines HiLowLines
        {
            get { return this.hiLowLinesField; }
            set { this.hiLowLinesField = value; }
        }
        
        /// <remarks>
        /// <para class="body">
        /// This member specifies a 'Min0' occurrence of the 'CT_UpDownBars' element.
        /// The specified element is defined by the <see cref="CT_UpDownBars"/> type.
        /// </para>
        /// </remarks>
        public CT_UpDownBars UpDownBars
        {
            get { return this.upDownBarsField; }
            set { this.upDownBarsField = value; }
        }
        
        /// <remarks>
        /// <para class="body">
        /// This member specifies a 'Min0' occurrence of the 'CT_Marker_Chart' element.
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
        /// This member specifies a '2' occurrence of the 'CT_UnsignedInt' element.
        /// The specified element is defined by the <see cref="CT_UnsignedInt"/> type.
        /// </para>
        /// </remarks>
        public List<CT_UnsignedInt> AxId
        {
            get { return this.axIdField; }
            set { this.axIdField = value; }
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
        /// Returns the <see cref="EG_LineChartShared"/> object from which this object inherits.
        /// </summary>
        public EG_LineChartShared Group
        {
            get
            {
                if (null == this._group)
                    this._group = new EG_LineChartShared();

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
            switch (propId)
            {
				case ElementPropertyIds.CT_LineChart_hiLowLines:
					this.HiLowLines = value as CT_ChartLines;
					break;

				case ElementPropertyIds.CT_LineChart_upDownBars:
					this.UpDownBars = value as CT_UpDownBars;
					break;

				case ElementPropertyIds.CT_Marker:
					this.Marker = value as CT_Marker_Chart;
					break;

				case ElementPropertyIds.CT_LineChart_smooth:
					this.Smooth = value as CT_Boolean;
					break;

				// Each axis id element appends one entry in document order. The two ids expected
				// here are the ones returned by AxisIds.
				case ElementPropertyIds.CT_UnsignedInt:
					this.AxId.Add(value as CT_UnsignedInt);
					break;

				case ElementPropertyIds.CT_ExtensionList:
					this.ExtLst = value as CT_ExtensionList;
					break;

                // Ids not handled here go to the shared line chart group, and unclaimed ids are
                // dropped.
                default:
                    if (this.Group.HasProperty(propId))
                    {
                        this.Group.SetProperty(propId , value);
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

        #region Chart Specific
        /// <summary>
        /// Works out the line chart type from grouping and markers. When a series is given, that
        /// series' marker symbol decides whether markers are shown.
        /// </summary>
        ChartType IChart.GetChartType(CT_ChartSpace chartSpace, ISeries ser)
        {
            CT_Grouping grouping = this.Group?.Grouping;

            CT_Marker_Chart marker = this.Marker;
            CT_MarkerStyle symbol = marker?.Symbol;
            // A missing marker or symbol counts as none.
            ST_MarkerStyle symbolVal = symbol?.Val ?? ST_MarkerStyle.none;
            // An explicit MarkerAsBoolean wins. Otherwise, markers show only when a chart marker
            // exists with a symbol other than none.
            bool markersShown = this.MarkerAsBoolean
                ?? (marker != null && symbolVal != ST_MarkerStyle.none);
            // Together these two checks make the series decide: markers are shown unless the
            // series has a symbol of none. For example, a chart with MarkerAsBoolean false and a
            // series with no marker element still yields LineMarkers.
            if (ser != null)
            {
                CT_Marker_Chart seriesMarker = ser.CT_Marker;
                CT_MarkerStyle seriesSymbol = seriesMarker?.Symbol;
                bool seriesHidesMarkers = seriesSymbol != null && seriesSymbol.Val == ST_MarkerStyle.none;
                bool seriesShowsMarkers = seriesSymbol == null || seriesSymbol.Val != ST_MarkerStyle.none;
                if (seriesHidesMarkers)
                    markersShown = false;
                if (!markersShown && seriesShowsMarkers)
                    markersShown = true;
            }

            // A chart without a grouping element is treated as standard grouping.
            if (grouping == null)
            {
                return markersShown
                    ? ChartType.LineMarkers
                    : ChartType.Line;
            }
            switch (grouping.Val)
            {
                case ST_Grouping.percentStacked:
                    return markersShown
                        ? ChartType.LineMarkersStacked100
                        : ChartType.LineStacked100;
                case ST_Grouping.stacked:
                    return markersShown
                        ? ChartType.LineMarkersStacked
                        : ChartType.LineStacked;
                // Standard and any other grouping value give the unstacked line types.
                default:
                    return markersShown
                        ? ChartType.LineMarkers
                        : ChartType.Line;
            }
        }

        SeriesType IChart.SeriesType => SeriesType.Line;

        ST_Shape? IChart.ST_Shape => null;

        List<ISeries> IChart.GetSeries()
        {
            return DMLChartUtils.ToISeriesList<CT_LineSer>(this.Group.Ser);
        }

        int? IChart.GetHoleSize() => null;

        int? IChart.GetFirstSliceAngle() => null;

        CT_ChartLines IChart.GetSerLines() => null;

        int? IChart.GetOverlap() => null;

        /// <summary>
        /// Either this property or the symbol of the <see cref="CT_Marker_Chart"/>
        /// is used to determine if a marker should be shown along the line.
        /// </summary>
        public bool? MarkerAsBoolean { get; set; }

        bool? IChart.GetVaryColors() => this.Group.VaryColors == null ? (bool?)null : (bool)this.Group.VaryColors;

        /// <summary>
        /// A 2D line chart has neither gap depth nor gap width.
        /// </summary>
        void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
        {
            depth = null;
            width = null;
        }

        List<CT_UnsignedInt> IChart.AxisIds => this.AxId;
        #endregion // Chart Specific
    }
}
