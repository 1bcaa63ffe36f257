namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    using Infragistics.Documents.Excel.Charts;
    using Infragistics.Documents.Excel.Serialization;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents the XML element 'dr:CT_AreaChart'.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// The Infragistics implementation of this type may require you to set additional properties on this object to guarantee a valid serialization.
    /// </para>
    /// <para class="body">
    /// Specify at least the 'Ser' property of the inner 'group' object.
    /// </para>
    /// </remarks>
    internal class CT_AreaChart :
        ISupportSetProperty
        , IChart
    {
        #region Fields
        private List<CT_UnsignedInt> axIdField;
        private List<CT_Extension> extLstField;
        private EG_AreaChartShared _group;
        #endregion // Fields
        
        #region Properties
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
        /// Returns the <see cref="EG_AreaChartShared"/> object from which this object inherits.
        /// </summary>
        public EG_AreaChartShared Group
        {
            get
            {
                if (null == this._group)
                    this._group = new EG_AreaChartShared();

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
            // Each axis id element appends one entry in document order. Ids that are not handled
            // go to the shared area chart group, and unclaimed ids are dropped.
            switch (propId)
            {
				case ElementPropertyIds.CT_UnsignedInt:
					if (this.AxId == null)
						this.AxId = new List<CT_UnsignedInt>();
					this.AxId.Add(value as CT_UnsignedInt);
					break;

				case ElementPropertyIds.CT_ExtensionList:
					this.ExtLst = value as CT_ExtensionList;
					break;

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
        /// No grouping element, standard grouping and any other value all give Area. Only stacked
        /// and percentStacked change the result.
        /// </summary>
        ChartType IChart.GetChartType(CT_ChartSpace chartSpace, ISeries ser)
        {
            CT_Grouping grouping = this.Group?.Grouping;
            if (grouping == null)
                return ChartType.Area;
            switch (grouping.Val)
            {
                case ST_Grouping.percentStacked:
                    return ChartType.AreaStacked100;
                case ST_Grouping.stacked:
                    return ChartType.AreaStacked;
                default:
                    return ChartType.Area;
            }
        }

        SeriesType IChart.SeriesType => SeriesType.Area;

        ST_Shape? IChart.ST_Shape => null;

        /// <summary>
        /// The series are read from the shared group. Only CT_AreaSer items are expected in it.
        /// </summary>
        List<ISeries> IChart.GetSeries()
        {
            return DMLChartUtils.ToISeriesList<CT_AreaSer>(this.Group.Ser);
        }

        /// <summary>
        /// A 2D area chart has neither a gap depth nor a gap width.
        /// </summary>
        void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
        {
            depth = null;
            width = null;
        }

        int? IChart.GetHoleSize() => null;

        int? IChart.GetFirstSliceAngle() => null;

        CT_ChartLines IChart.GetSerLines() => null;

        int? IChart.GetOverlap() => null;

        bool? IChart.GetVaryColors() => this.Group.VaryColors == null ? (bool?)null : (bool)this.Group.VaryColors;

        List<CT_UnsignedInt> IChart.AxisIds => this.AxId;
        #endregion // Chart Specific
    }
}
