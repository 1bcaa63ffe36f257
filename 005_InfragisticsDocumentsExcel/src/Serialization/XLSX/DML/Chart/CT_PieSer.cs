/*
 * Holds the parsed children of one pie chart series and exposes them through ISeries. SetProperty
 * receives each child by ElementPropertyIds. Ids it does not handle go to the lazily created
 * EG_SerShared group, which supplies the index and other shared series settings. Explosion, data
 * points, labels, categories and values come from this element. Error bars, picture options,
 * trendlines, markers and smoothing have no pie counterpart and return null, and
 * InvertIfNegativeValue is false. GetSeriesChartType relies on ParentChart, which the owner sets,
 * for series in a combo chart.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;

using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

/// <summary>
/// Represents the CT_PieSer element. 
/// </summary>
internal class CT_PieSer : ISupportSetProperty, ISeries
{
    #region Private Members
    private CT_UnsignedInt explosionField;

    /// <summary>
    /// SetProperty appends each data point through Add, so this list has to be assigned before the
    /// first DPt child arrives.
    /// </summary>
    private List<CT_DPt> dPtField;

    private CT_DLbls dLblsField;

    private CT_AxDataSource catField;

    private CT_NumDataSource valField;

    private List<CT_Extension> extLstField;

    /// <summary>
    /// Backing store for Group, filled on first access.
    /// </summary>
    private EG_SerShared _group;
    #endregion Private Members

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the CT_PieSer class.
    /// </summary>
    public CT_PieSer()
    {
    }
    #endregion Constructor

    #region Public Properties
    #region Explosion
    public CT_UnsignedInt Explosion
    {
        get
        {
            return this.explosionField;
        }
        set
        {
            this.explosionField = value;
        }
    }
    #endregion Explosion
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
        // Single children are replaced and data points accumulate in arrival order. A value of the
        // wrong type becomes null through `as`.
        switch (propId)
        {
            case ElementPropertyIds.Explosion:
                this.Explosion = value as CT_UnsignedInt;
                return;

            case ElementPropertyIds.DPt:
                this.DPt.Add(value as CT_DPt);
                return;

            case ElementPropertyIds.DLbls:
                this.DLbls = value as CT_DLbls;
                return;

            case ElementPropertyIds.Cat:
                this.Cat = value as CT_AxDataSource;
                return;

            case ElementPropertyIds.Val:
                this.Val = value as CT_NumDataSource;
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
            return SeriesType.Pie;
        }
    }

    EG_SerShared ISeries.SharedProps => this.Group;

    SeriesValues ISeries.GetBubbleSizes(Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
    {
        // not supported for this series type.
        return null;
    }

    /// <summary>
    /// A pie series has no error bars, markers or picture options and never inverts negative
    /// values, so these members return null or false.
    /// </summary>
    CT_ErrBars ISeries.CT_ErrBars => null;
    bool ISeries.InvertIfNegativeValue => false;
    CT_NumDataSource ISeries.CT_NumDataSource => this.Val;
    CT_AxDataSource ISeries.CT_AxDataSource => this.Cat;
    CT_Marker_Chart ISeries.CT_Marker => null;

    CT_PictureOptions ISeries.CT_PictureOptions => null;

    /// <summary>
    /// Returns the explosion element as read, or null when the series had none.
    /// </summary>
    CT_UnsignedInt ISeries.GetExplosion()
    {
        return this.Explosion;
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
        return null;
    }

    /// <summary>
    /// The data-labels range extension is looked up in ExtLst on each call and returned alongside
    /// the labels element.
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
    /// A combo parent is checked first, so a pie series in a combo chart takes whatever type its
    /// parent's GetChartType returns for it. Special parent types map from seriesType, and any
    /// other parent type is returned unchanged.
    /// </summary>
    ChartType ISeries.GetSeriesChartType(ChartType parentChartType, SeriesType seriesType)
    {
        if (parentChartType == ChartType.Combo)
        {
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
