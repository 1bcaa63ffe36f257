namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    using Infragistics.Documents.Excel.Charts;
    using Infragistics.Documents.Excel.Serialization;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents the XML element 'dr:CT_Line3DChart'.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// The Infragistics implementation of this type may require you to set additional properties on this object to guarantee a valid serialization.
    /// </para>
    /// <para class="body">
    /// Specify at least the 'Ser' property of the inner 'group' object.
    /// </para>
    /// </remarks>
    internal class CT_Line3DChart :
        ISupportSetProperty
        , IChart
        , IChart3D
    {
        #region Fields
        private CT_GapAmount gapDepthField;
        private List<CT_UnsignedInt> axIdField;
        private List<CT_Extension> extLstField;
        /// <summary>
        /// Series, grouping and vary-colors come from the shared line chart group, which is created
        /// on first use.
        /// </summary>
        private EG_LineChartShared _group;
        #endregion // Fields
        
        #region Properties
        /// <remarks>
        /// <para class="body">
        /// This member specifies a 'Min0' occurrence of the 'CT_GapAmount' element.
        /// The specified element is defined by the <see cref="CT_GapAmount"/> type.
        /// </para>
        /// </remarks>
        public CT_GapAmount GapDepth
        {
            get { return this.gapDepthField; }
            set { this.gapDepthField = value; }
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
            // AxId is filled by appending one entry for each axis id element read, so its order
            // follows the document.
            switch (propId)
            {
				case ElementPropertyIds.CT_Line3DChart_gapDepth:
					this.GapDepth = value as CT_GapAmount;
					break;

				case ElementPropertyIds.CT_UnsignedInt:
					this.AxId.Add(value as CT_UnsignedInt);
					break;

				case ElementPropertyIds.CT_ExtensionList:
					this.ExtLst = value as CT_ExtensionList;
					break;

                // Ids this element does not handle directly go to the shared line chart group, and
                // unclaimed ids are dropped.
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
        /// The result is always Line3D, whatever the chart space, the series or the grouping.
        /// </summary>
        ChartType IChart.GetChartType(CT_ChartSpace chartSpace, ISeries ser)
        {
            return ChartType.Line3D;
        }

        SeriesType IChart.SeriesType => SeriesType.Line;

        ST_Shape? IChart.ST_Shape => null;

        List<ISeries> IChart.GetSeries()
        {
            // The series are read from the shared group. Only CT_LineSer items are expected in it.
            return DMLChartUtils.ToISeriesList<CT_LineSer>(this.Group.Ser);
        }

        /// <summary>
        /// A 3D line chart has a gap depth but no gap width, so width is always null.
        /// </summary>
        void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
        {
            depth = this.GapDepth;
            width = null;
        }

        int? IChart.GetHoleSize() => null;

        int? IChart.GetFirstSliceAngle() => null;

        CT_ChartLines IChart.GetSerLines() => null;

        int? IChart.GetOverlap() => null;

        /// <summary>
        /// A missing vary-colors element becomes null instead of false, so callers can tell absent
        /// from off.
        /// </summary>
        bool? IChart.GetVaryColors() => this.Group.VaryColors == null ? (bool?)null : (bool)this.Group.VaryColors;

        List<CT_UnsignedInt> IChart.AxisIds => this.AxId;
        #endregion // Chart Specific
    }
}
