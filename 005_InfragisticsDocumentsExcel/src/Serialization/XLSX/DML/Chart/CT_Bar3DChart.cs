/*
 * Holds the parsed children of a 3-D bar chart element and exposes them through IChart and
 * IChart3D. A reader passes each child to SetProperty, keyed by ElementPropertyIds. Ids this class
 * does not handle go to the lazily created EG_BarChartShared group, which holds direction,
 * grouping, series and vary-colors. GetChartType combines grouping, shape and direction into one
 * ChartType. The other IChart members return the gaps, series and axis ids, or null for settings
 * this element does not carry.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;

using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

/// <summary>
/// Represents the CT_Bar3DChart element. 
/// </summary>
internal class CT_Bar3DChart : ISupportSetProperty, IChart, IChart3D
{
    #region Private Members
    /// <summary>
    /// Stays null when the file has no gap width element, and GetGap hands it out unchanged; the
    /// same holds for the gap depth below.
    /// </summary>
    private CT_GapAmount gapWidthField;

    private CT_GapAmount gapDepthField;

    private CT_Shape_Chart shapeField;

    /// <summary>
    /// SetProperty appends each axis id to this list in arrival order, so the list has to be
    /// assigned before the first AxId child arrives.
    /// </summary>
    private List<CT_UnsignedInt> axIdField;

    private List<CT_Extension> extLstField;

    /// <summary>
    /// Backing store for Group, filled on the first read of Group.
    /// </summary>
    private EG_BarChartShared _group;
    #endregion Private Members

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the CT_Bar3DChart class.
    /// </summary>
    public CT_Bar3DChart()
    {
    }
    #endregion Constructor

    #region Public Properties
    #region GapWidth
    public CT_GapAmount GapWidth
    {
        get
        {
            return this.gapWidthField;
        }
        set
        {
            this.gapWidthField = value;
        }
    }
    #endregion GapWidth
    #region GapDepth
    public CT_GapAmount GapDepth
    {
        get
        {
            return this.gapDepthField;
        }
        set
        {
            this.gapDepthField = value;
        }
    }
    #endregion GapDepth
    #region Shape
    public CT_Shape_Chart Shape
    {
        get
        {
            return this.shapeField;
        }
        set
        {
            this.shapeField = value;
        }
    }
    #endregion Shape
    #region AxId
    public List<CT_UnsignedInt> AxId
    {
        get
        {
            return this.axIdField;
        }
        set
        {
            this.axIdField = value;
        }
    }
    #endregion AxId
    #region ExtLst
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
    #endregion ExtLst
    #region Group
    public EG_BarChartShared Group
    {
        get
        {
            // Creating the group on first access lets SetProperty forward ids, and GetChartType
            // read direction and grouping, without a null check on the group itself.
            if (this._group == null)
            {
                this._group = new EG_BarChartShared();
            }

            return this._group;
        }
    }
    #endregion Group
    #endregion Public Properties

    #region Base Class Overrides
    #region SetProperty
    /// <summary>
    /// Set the value of the child element associated with this ElementPropertyId.
    /// </summary>
    /// <param name="propId">The identifier of the property.</param>
    /// <param name="value">The new value of the property.</param>
    public void SetProperty(ElementPropertyIds propId, object value)
    {
        // Each known id replaces its single child, except AxId, which accumulates. A value of the
        // wrong type becomes null through `as`, so that property is cleared instead of an
        // exception being thrown.
        switch (propId)
        {
            case ElementPropertyIds.GapWidth:
                this.GapWidth = value as CT_GapAmount;
                return;

            case ElementPropertyIds.GapDepth:
                this.GapDepth = value as CT_GapAmount;
                return;

            case ElementPropertyIds.Shape_Chart:
                this.Shape = value as CT_Shape_Chart;
                return;

            case ElementPropertyIds.AxId:
                this.AxId.Add(value as CT_UnsignedInt);
                return;

            case ElementPropertyIds.ExtLst:
                // The extension list arrives as a CT_ExtensionList and is cast to the plain list
                // type this class stores.
                this.ExtLst = (List<CT_Extension>)(value as CT_ExtensionList);
                return;

            // Ids this element does not own are offered to the shared bar group. An id the group
            // does not report through HasProperty is dropped without error.
            default:
                if (this.Group.HasProperty(propId) == true)
                {
                    this.Group.SetProperty(propId, value);
                    return;
                }

                return;
        }
    }
    #endregion SetProperty

    #region ToString
    /// <summary>
    /// Returns a <see cref="System.String"/> that represents the current <see cref="Object"/>.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String"/> that represents the current <see cref="Object"/>.
    /// </returns>
    public override string ToString()
    {
        Type type = this.GetType();

        if (type != null)
        {
            return type.Name;
        }
        else
        {
            return base.ToString();
        }
    }
    #endregion ToString
    #endregion Base Class Overrides

    #region IChart Members

    /// <summary>
    /// Derives the type from grouping, shape and direction. Example: percentStacked, cylinder and
    /// col give CylinderColStacked100. Clustered with no shape element and no direction gives
    /// Bar3DClustered.
    /// </summary>
    ChartType IChart.GetChartType(CT_ChartSpace chartSpace, ISeries ser)
    {
        // Group never returns null, so only a missing Grouping element reaches the fallback. That
        // fallback is standard, while CT_BarGrouping's attribute default is clustered.
        ST_BarGrouping grouping = this.Group?.Grouping?.Val ?? ST_BarGrouping.standard;
        // A missing shape element leaves this null. Each grouping branch then returns the same
        // type the box shape gives.
        ST_Shape? shape = this.Shape?.Val;
        ST_BarDir? barDir = this.Group.BarDir?.Val;
        // Only a col direction yields a column type. A missing direction element counts
        // as bar.
        bool isColumn = barDir.HasValue && barDir.Value == ST_BarDir.col;

        switch (grouping)
        {
            // In every grouping, cone and coneToMax map to one cone type, and pyramid and
            // pyramidToMax map to one pyramid type, so the ToMax variants are not told apart.
            case ST_BarGrouping.clustered:
                if (shape.HasValue)
                {
                    switch (shape.Value)
                    {
                        case ST_Shape.box:
                            return isColumn ? ChartType.Column3DClustered : ChartType.Bar3DClustered;
                        case ST_Shape.cone:
                        case ST_Shape.coneToMax:
                            return isColumn ? ChartType.ConeColClustered : ChartType.ConeBarClustered;
                        case ST_Shape.pyramid:
                        case ST_Shape.pyramidToMax:
                            return isColumn ? ChartType.PyramidColClustered : ChartType.PyramidBarClustered;
                        case ST_Shape.cylinder:
                            return isColumn ? ChartType.CylinderColClustered : ChartType.CylinderBarClustered;
                    }
                }
                return isColumn ? ChartType.Column3DClustered : ChartType.Bar3DClustered;

            case ST_BarGrouping.stacked:
                if (shape.HasValue)
                {
                    switch (shape.Value)
                    {
                        case ST_Shape.box:
                            return isColumn ? ChartType.Column3DStacked : ChartType.Bar3DStacked;
                        case ST_Shape.cone:
                        case ST_Shape.coneToMax:
                            return isColumn ? ChartType.ConeColStacked : ChartType.ConeBarStacked;
                        case ST_Shape.pyramid:
                        case ST_Shape.pyramidToMax:
                            return isColumn ? ChartType.PyramidColStacked : ChartType.PyramidBarStacked;
                        case ST_Shape.cylinder:
                            return isColumn ? ChartType.CylinderColStacked : ChartType.CylinderBarStacked;
                    }
                }
                return isColumn ? ChartType.Column3DStacked : ChartType.Bar3DStacked;

            case ST_BarGrouping.percentStacked:
                if (shape.HasValue)
                {
                    switch (shape.Value)
                    {
                        case ST_Shape.box:
                            return isColumn ? ChartType.Column3DStacked100 : ChartType.Bar3DStacked100;
                        case ST_Shape.cone:
                        case ST_Shape.coneToMax:
                            return isColumn ? ChartType.ConeColStacked100 : ChartType.ConeBarStacked100;
                        case ST_Shape.pyramid:
                        case ST_Shape.pyramidToMax:
                            return isColumn ? ChartType.PyramidColStacked100 : ChartType.PyramidBarStacked100;
                        case ST_Shape.cylinder:
                            return isColumn ? ChartType.CylinderColStacked100 : ChartType.CylinderBarStacked100;
                    }
                }
                return isColumn ? ChartType.Column3DStacked100 : ChartType.Bar3DStacked100;

            case ST_BarGrouping.standard:
                if (shape.HasValue)
                {
                    switch (shape.Value)
                    {
                        case ST_Shape.box:
                            return isColumn ? ChartType.Column3D : ChartType.Bar3DStacked;
                        case ST_Shape.cone:
                        case ST_Shape.coneToMax:
                            return isColumn ? ChartType.ConeCol : ChartType.Bar3DStacked;
                        case ST_Shape.pyramid:
                        case ST_Shape.pyramidToMax:
                            return isColumn ? ChartType.PyramidCol : ChartType.Bar3DStacked;
                        case ST_Shape.cylinder:
                            return isColumn ? ChartType.CylinderCol : ChartType.Bar3DStacked;
                    }
                }
                return isColumn ? ChartType.Column3D : ChartType.Bar3DStacked;
        }

        // Reached only for a grouping value outside the four cases handled above.
        return isColumn ? ChartType.Column3DStacked : ChartType.Bar3DStacked;
    }

    /// <summary>
    /// Every series in this chart reports itself as a bar series.
    /// </summary>
    SeriesType IChart.SeriesType
        => SeriesType.Bar;

    /// <summary>
    /// The value of the chart-level shape element, or null when none was read.
    /// </summary>
    ST_Shape? IChart.ST_Shape
        => this.Shape == null ? null : this.Shape.Val;

    /// <summary>
    /// The series come from the shared group's series collection, and DMLChartUtils converts them
    /// into the ISeries list.
    /// </summary>
    List<ISeries> IChart.GetSeries()
    {
        return DMLChartUtils.ToISeriesList(this.Group.Ser);
    }

    /// <summary>
    /// Either out value is null when the matching element was absent. CT_GapAmount's default of 150
    /// applies only when an element exists without a val attribute.
    /// </summary>
    void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
    {
        depth = this.GapDepth;
        width = this.GapWidth;
    }

    /// <summary>
    /// Hole size, first slice angle, series lines and overlap are not part of this element, so
    /// these four members return null.
    /// </summary>
    int? IChart.GetHoleSize()
    {
        return null;
    }

    int? IChart.GetFirstSliceAngle()
    {
        return null;
    }

    CT_ChartLines IChart.GetSerLines()
    {
        return null;
    }

    int? IChart.GetOverlap()
    {
        return null;
    }

    bool? IChart.GetVaryColors()
    {
        // Null means the group has no varyColors element; otherwise the element goes through an
        // explicit conversion to bool.
        return this.Group.VaryColors == null ? null : (bool)this.Group.VaryColors;
    }

    /// <summary>
    /// Returns the stored list instance itself, so callers see any later additions, and it is null
    /// if no list was assigned.
    /// </summary>
    List<CT_UnsignedInt> IChart.AxisIds => this.AxId;
    #endregion // IChart Members
}
