/*
 * Holds the parsed children of one bar chart series and exposes them through ISeries. A reader
 * passes each child to SetProperty by ElementPropertyIds. Ids this class does not handle go to the
 * lazily created EG_SerShared group, which also supplies the series index. The owner sets
 * ParentChart, and GetSeriesChartType uses it to resolve the type of a series inside a combo
 * chart. Members that do not apply to bar series, such as bubble sizes, marker, explosion and
 * smoothing, return null, and IsBubble3D is false.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;

using System.Collections.Generic;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

/// <summary>
/// Represents the CT_BarSer element. 
/// </summary>
internal class CT_BarSer : ISupportSetProperty, ISeries
{
    #region Private Members
    private CT_Boolean invertIfNegativeField;

    private CT_PictureOptions pictureOptionsField;

    /// <summary>
    /// SetProperty fills this list and the trendline list through Add, so both have to be assigned
    /// before the first such child arrives.
    /// </summary>
    private List<CT_DPt> dPtField;

    private CT_DLbls dLblsField;

    private List<CT_Trendline> trendlineField;

    private CT_ErrBars errBarsField;

    private CT_AxDataSource catField;

    private CT_NumDataSource valField;

    private CT_Shape_Chart shapeField;

    private List<CT_Extension> extLstField;

    /// <summary>
    /// Backing store for Group, filled on first access.
    /// </summary>
    private EG_SerShared _group;
    #endregion Private Members

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the CT_BarSer class.
    /// </summary>
    public CT_BarSer()
    {
    }
    #endregion Constructor

    #region Public Properties
    #region InvertIfNegative
    public CT_Boolean InvertIfNegative
    {
        get
        {
            return this.invertIfNegativeField;
        }
        set
        {
            this.invertIfNegativeField = value;
        }
    }
    #endregion InvertIfNegative
    #region PictureOptions
    public CT_PictureOptions PictureOptions
    {
        get
        {
            return this.pictureOptionsField;
        }
        set
        {
            this.pictureOptionsField = value;
        }
    }
    #endregion PictureOptions
    #region DPt
    public List<CT_DPt> DPt
    {
        get
        {
            return this.dPtField;
        }
        set
        {
            this.dPtField = value;
        }
    }
    #endregion DPt
    #region DLbls
    public CT_DLbls DLbls
    {
        get
        {
            return this.dLblsField;
        }
        set
        {
            this.dLblsField = value;
        }
    }
    #endregion DLbls
    #region Trendline
    public List<CT_Trendline> Trendline
    {
        get
        {
            return this.trendlineField;
        }
        set
        {
            this.trendlineField = value;
        }
    }
    #endregion Trendline
    #region ErrBars
    public CT_ErrBars ErrBars
    {
        get
        {
            return this.errBarsField;
        }
        set
        {
            this.errBarsField = value;
        }
    }
    #endregion ErrBars
    #region Cat
    public CT_AxDataSource Cat
    {
        get
        {
            return this.catField;
        }
        set
        {
            this.catField = value;
        }
    }
    #endregion Cat
    #region Val
    public CT_NumDataSource Val
    {
        get
        {
            return this.valField;
        }
        set
        {
            this.valField = value;
        }
    }
    #endregion Val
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
    public EG_SerShared Group
    {
        get
        {
            // Lazy creation lets SetProperty forward ids, and Index read Idx, without a null check
            // on the group.
            if (this._group == null)
            {
                this._group = new EG_SerShared();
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
        // Single children are replaced, while DPt and Trendline entries accumulate in arrival
        // order. A value of the wrong type becomes null through `as`.
        switch (propId)
        {
            case ElementPropertyIds.InvertIfNegative:
                this.InvertIfNegative = value as CT_Boolean;
                return;

            case ElementPropertyIds.PictureOptions:
                this.PictureOptions = value as CT_PictureOptions;
                return;

            case ElementPropertyIds.DPt:
                this.DPt.Add(value as CT_DPt);
                return;

            case ElementPropertyIds.DLbls:
                this.DLbls = value as CT_DLbls;
                return;

            case ElementPropertyIds.Trendline:
                this.Trendline.Add(value as CT_Trendline);
                return;

            case ElementPropertyIds.ErrBars:
                this.ErrBars = value as CT_ErrBars;
                return;

            case ElementPropertyIds.Cat:
                this.Cat = value as CT_AxDataSource;
                return;

            case ElementPropertyIds.Val:
                this.Val = value as CT_NumDataSource;
                return;

            case ElementPropertyIds.Shape_Chart:
                this.Shape = value as CT_Shape_Chart;
                return;

            case ElementPropertyIds.ExtLst:
                // The extension list arrives as a CT_ExtensionList and is cast to the stored list
                // type.
                this.ExtLst = (List<CT_Extension>)(value as CT_ExtensionList);
                return;

            // Other ids go to the shared series group when it reports owning them; otherwise they
            // are ignored without error.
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
        System.Type type = this.GetType();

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

    #region ISeries implementation
    #region ParentChart
    /// <summary>
    /// Gets or sets the parent chart element.
    /// </summary>
    internal IChart ParentChart { get; set; }
    #endregion // ParentChart

    /// <summary>
    /// Null until the owner assigns ParentChart.
    /// </summary>
    IChart ISeries.Chart => this.ParentChart;

    /// <summary>
    /// Gets the type of series.
    /// </summary>
    SeriesType ISeries.SeriesType
    {
        get
        {
            return SeriesType.Bar;
        }
    }

    EG_SerShared ISeries.SharedProps => this.Group;

    /// <summary>
    /// Bar series carry no bubble sizes.
    /// </summary>
    SeriesValues ISeries.GetBubbleSizes(Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
    {
        return null;
    }

    CT_ErrBars ISeries.CT_ErrBars
    {
        get
        {
            if (this.ErrBars == null)
            {
                return null;
            }

            return this.ErrBars;
        }
    }
    /// <summary>
    /// A missing invertIfNegative element reads as false; otherwise the element's ValResolved
    /// decides.
    /// </summary>
    bool ISeries.InvertIfNegativeValue => this.InvertIfNegative != null && this.InvertIfNegative.ValResolved;
    CT_NumDataSource ISeries.CT_NumDataSource => this.Val;
    CT_AxDataSource ISeries.CT_AxDataSource => this.Cat;
    /// <summary>
    /// Bar series have no marker, so this and the explosion and smoothing members return null.
    /// </summary>
    CT_Marker_Chart ISeries.CT_Marker => null;

    CT_PictureOptions ISeries.CT_PictureOptions => this.PictureOptions;

    CT_UnsignedInt ISeries.GetExplosion()
    {
        return null;
    }

    CT_Boolean ISeries.GetSmooth()
    {
        return null;
    }

    /// <summary>
    /// Requires the group's Idx element to have been read, and casts its value to int.
    /// </summary>
    int ISeries.Index => (int)this.Group.Idx.Val;

    List<CT_Trendline> ISeries.GetTrendlines()
    {
        return this.Trendline;
    }

    /// <summary>
    /// The data-labels range extension is looked up in ExtLst on every call and returned alongside
    /// the plain labels element.
    /// </summary>
    CT_DLbls ISeries.GetDLbls(out CT_Extension_DataLabelsRange dataLabelsRangeExtension)
    {
        dataLabelsRangeExtension = CT_Extension_DataLabelsRange.GetDataLabelsRangeExtension(this.ExtLst);
        return this.DLbls;
    }

    List<CT_DPt> ISeries.GetDataPoints()
    {
        return this.DPt;
    }

    bool ISeries.IsExplicitlyNoFill => DMLChartUtils.IsExplicitlyNoFill(this.Group);

    bool ISeries.IsBubble3D => false;

    /// <summary>
    /// A combo parent is checked first, so each series takes its type from its own parent chart.
    /// Example: under a CT_Bar3DChart with clustered grouping, box shape and col direction, the
    /// result is Column3DClustered. Parent types that have a special series type are mapped from
    /// seriesType instead. Any other parent type is returned unchanged.
    /// </summary>
    ChartType ISeries.GetSeriesChartType(ChartType parentChartType, SeriesType seriesType)
    {
        if (parentChartType == ChartType.Combo)
        {
            // ParentChart must be assigned by this point, and the chart space argument is passed
            // as null.
            return this.ParentChart.GetChartType(null, this);
        }

        if (WorksheetChart.HasSpecialSeriesType(parentChartType))
        {
            return WorksheetChart.ToChartType(seriesType);
        }

        return parentChartType;
    }
    #endregion // ISeries implementation
}
