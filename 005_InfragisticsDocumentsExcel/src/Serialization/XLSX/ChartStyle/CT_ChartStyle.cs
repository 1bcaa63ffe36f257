/*
 * Models a chart style part as one style entry per chart element, plus a marker layout and an
 * extension list, all held in independent fields with no checks between them. Loading fills the
 * object through SetProperty, which maps each ElementPropertyIds value to one property, while the
 * static Read and Write handle only the root element's id attribute. CreateDefault builds a fully
 * populated style from scratch, using the static helpers ToMods, FromSchemeColor and
 * To_CT_SolidColorFillProperties to assemble its DrawingML pieces. StyleEntries flattens the
 * thirty element entries into a fresh array. SetDataLabelTextFill is a later adjustment that needs
 * the DataLabel entry and its font reference to already exist.
 */
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
    /// <summary>
    /// Implements ISupportSetProperty so a generic element reader can assign loaded children by id
    /// without knowing this type. Apart from SetDataLabelTextFill, the class only stores references
    /// and does no copying or validation.
    /// </summary>
    internal class CT_ChartStyle : ISupportSetProperty
    {
        /// <summary>
        /// Kept nullable so a missing id attribute stays distinct from 0; Write emits the attribute
        /// only when a value is present.
        /// </summary>
        uint? _id;

        /// <summary>
        /// Each CT_StyleEntry field below holds the style for one chart element. A field stays null
        /// until CreateDefault, SetProperty or its property assigns it, and StyleEntries then
        /// reports null in that slot.
        /// </summary>
        CT_StyleEntry _axisTitle;

        CT_StyleEntry _categoryAxis;

        CT_StyleEntry _chartArea;

        CT_StyleEntry _dataLabel;

        CT_StyleEntry _dataLabelCallout;

        CT_StyleEntry _dataPoint;

        CT_StyleEntry _dataPoint3D;

        CT_StyleEntry _dataPointLine;

        CT_StyleEntry _dataPointMarker;

        /// <summary>
        /// Unlike its neighbours this is a marker layout, not a style entry, so StyleEntries leaves
        /// it out.
        /// </summary>
        CT_MarkerLayout _dataPointMarkerLayout;

        CT_StyleEntry _dataPointWireframe;

        CT_StyleEntry _dataTable;

        CT_StyleEntry _downBar;

        CT_StyleEntry _dropLine;

        CT_StyleEntry _errorBar;

        CT_StyleEntry _floor;

        CT_StyleEntry _gridlineMajor;

        CT_StyleEntry _gridlineMinor;

        CT_StyleEntry _hiLoLine;

        CT_StyleEntry _leaderLine;

        CT_StyleEntry _legend;

        CT_StyleEntry _plotArea;

        CT_StyleEntry _plotArea3D;

        CT_StyleEntry _seriesAxis;

        CT_StyleEntry _seriesLine;

        CT_StyleEntry _title;

        CT_StyleEntry _trendline;

        CT_StyleEntry _trendlineLabel;

        CT_StyleEntry _upBar;

        CT_StyleEntry _valueAxis;

        CT_StyleEntry _wall;

        /// <summary>
        /// Carries extension data only; CreateDefault never sets it, and StyleEntries does not
        /// include it.
        /// </summary>
        CT_OfficeArtExtensionList _extLst;

        /// <summary>
        /// Leaves every field null, including Id; use CreateDefault to get a populated instance.
        /// </summary>
        public CT_ChartStyle()
        {
        }

        /// <summary>
        /// SetProperty has no case for the id, so it can only be given a value by assigning this
        /// property directly.
        /// </summary>
        public uint? Id 
        {
            get { return this._id; }
            set { this._id = value; }
        }

        /// <summary>
        /// This and the element properties that follow are plain field wrappers; null is accepted
        /// and clears the entry.
        /// </summary>
        public CT_StyleEntry AxisTitle
        {
            get { return this._axisTitle; }
            set
            {
                this._axisTitle = value;
            }
        }

        public CT_StyleEntry CategoryAxis
        {
            get { return this._categoryAxis; }
            set
            {
                this._categoryAxis = value;
            }
        }

        public CT_StyleEntry ChartArea
        {
            get { return this._chartArea; }
            set
            {
                this._chartArea = value;
            }
        }

        public CT_StyleEntry DataLabel
        {
            get { return this._dataLabel; }
            set
            {
                this._dataLabel = value;
            }
        }

        public CT_StyleEntry DataLabelCallout
        {
            get { return this._dataLabelCallout; }
            set
            {
                this._dataLabelCallout = value;
            }
        }

        public CT_StyleEntry DataPoint
        {
            get { return this._dataPoint; }
            set
            {
                this._dataPoint = value;
            }
        }

        public CT_StyleEntry DataPoint3D
        {
            get { return this._dataPoint3D; }
            set
            {
                this._dataPoint3D = value;
            }
        }

        public CT_StyleEntry DataPointLine
        {
            get { return this._dataPointLine; }
            set
            {
                this._dataPointLine = value;
            }
        }

        public CT_StyleEntry DataPointMarker
        {
            get { return this._dataPointMarker; }
            set
            {
                this._dataPointMarker = value;
            }
        }

        /// <summary>
        /// Typed as CT_MarkerLayout, so SetProperty casts to that type for DataPointMarkerLayout,
        /// not to CT_StyleEntry.
        /// </summary>
        public CT_MarkerLayout DataPointMarkerLayout
        {
            get { return this._dataPointMarkerLayout; }
            set
            {
                this._dataPointMarkerLayout = value;
            }
        }

        public CT_StyleEntry DataPointWireframe
        {
            get { return this._dataPointWireframe; }
            set
            {
                this._dataPointWireframe = value;
            }
        }

        public CT_StyleEntry DataTable
        {
            get { return this._dataTable; }
            set
            {
                this._dataTable = value;
            }
        }

        public CT_StyleEntry DownBar
        {
            get { return this._downBar; }
            set
            {
                this._downBar = value;
            }
        }

        public CT_StyleEntry DropLine
        {
            get { return this._dropLine; }
            set
            {
                this._dropLine = value;
            }
        }

        public CT_StyleEntry ErrorBar
        {
            get { return this._errorBar; }
            set
            {
                this._errorBar = value;
            }
        }

        public CT_StyleEntry Floor
        {
            get { return this._floor; }
            set
            {
                this._floor = value;
            }
        }

        public CT_StyleEntry GridlineMajor
        {
            get { return this._gridlineMajor; }
            set
            {
                this._gridlineMajor = value;
            }
        }

        public CT_StyleEntry GridlineMinor
        {
            get { return this._gridlineMinor; }
            set
            {
                this._gridlineMinor = value;
            }
        }

        public CT_StyleEntry HiLoLine
        {
            get { return this._hiLoLine; }
            set
            {
                this._hiLoLine = value;
            }
        }

        public CT_StyleEntry LeaderLine
        {
            get { return this._leaderLine; }
            set
            {
                this._leaderLine = value;
            }
        }

        public CT_StyleEntry Legend
        {
            get { return this._legend; }
            set
            {
                this._legend = value;
            }
        }

        public CT_StyleEntry PlotArea
        {
            get { return this._plotArea; }
            set
            {
                this._plotArea = value;
            }
        }

        public CT_StyleEntry PlotArea3D
        {
            get { return this._plotArea3D; }
            set
            {
                this._plotArea3D = value;
            }
        }

        public CT_StyleEntry SeriesAxis
        {
            get { return this._seriesAxis; }
            set
            {
                this._seriesAxis = value;
            }
        }

        public CT_StyleEntry SeriesLine
        {
            get { return this._seriesLine; }
            set
            {
                this._seriesLine = value;
            }
        }

        public CT_StyleEntry Title
        {
            get { return this._title; }
            set
            {
                this._title = value;
            }
        }

        public CT_StyleEntry Trendline
        {
            get { return this._trendline; }
            set
            {
                this._trendline = value;
            }
        }

        public CT_StyleEntry TrendlineLabel
        {
            get { return this._trendlineLabel; }
            set
            {
                this._trendlineLabel = value;
            }
        }

        public CT_StyleEntry UpBar
        {
            get { return this._upBar; }
            set
            {
                this._upBar = value;
            }
        }

        public CT_StyleEntry ValueAxis
        {
            get { return this._valueAxis; }
            set
            {
                this._valueAxis = value;
            }
        }

        public CT_StyleEntry Wall
        {
            get { return this._wall; }
            set
            {
                this._wall = value;
            }
        }

        /// <summary>
        /// Set through SetProperty with ElementPropertyIds.ExtLst; any value that is not a
        /// CT_OfficeArtExtensionList becomes null there.
        /// </summary>
        public CT_OfficeArtExtensionList ExtLst
        {
            get { return this._extLst; }
            set { this._extLst = value; }
        }

        /// <summary>
        /// Scans the current element's attributes and returns the id through the out parameter
        /// without touching any instance. id stays null when the attribute is absent, and
        /// attributes with other names are ignored.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out uint? id)
        {
            id = null;
            // If the id attribute were to appear more than once, each occurrence overwrites id, so
            // the last one wins.
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string atName;
                QualifiedNameInfo createdQNI = attribute.AttributeName;
                // Resolves the attribute to its strict qualified name through the document manager
                // before the name is compared.
                atName = createdQNI.GetStrictQualifiedName(partManager.DocumentManager);
                // The value is parsed with the invariant culture, so a non-numeric, negative or
                // out-of-range value throws from uint.Parse instead of falling back to null.
                if (atName == "id")
                    id = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
            }

        }


        /// <summary>
        /// Opens the element with the "cs" prefix and optionally writes the id attribute. It writes
        /// no child entries and does not end the element.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, uint? id = null)
        {
            // The start element must come first, because the attribute written below attaches to
            // the element that is currently open.
            partManager.XmlWriteManager.WriteStartElement(elementName, "cs");
            // Write attributes of element ...
            string atName = null, atValue = null;
            // With id null, or with no argument given, the element is written bare; a value such
            // as 10 is written as "10" in the invariant culture.
            if (id.HasValue)
            { atName = "id"; atValue = id.Value.ToString(CultureInfo.InvariantCulture); partManager.XmlWriteManager.WriteAttribute(atName, atValue); }
        }

        #region ISupportSetProperty Members
        /// <summary>
        /// Sets the properties.
        /// </summary>
        /// <param name="propId">The propId.</param>
        /// <param name="value">The value.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Each case casts with "as", so a value of the wrong type assigns null instead of
            // throwing. A propId with no case falls through and is ignored without error.
            switch (propId)
            {
                // The cases below map one id to the property of the same name, then return at
                // once.
                case ElementPropertyIds.AxisTitle:
                    this.AxisTitle = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.CategoryAxis:
                    this.CategoryAxis = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.ChartArea:
                    this.ChartArea = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.DataLabel:
                    this.DataLabel = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.DataLabelCallout:
                    this.DataLabelCallout = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.DataPoint:
                    this.DataPoint = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.DataPoint3D:
                    this.DataPoint3D = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.DataPointLine:
                    this.DataPointLine = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.DataPointMarker:
                    this.DataPointMarker = value as CT_StyleEntry;
                    return;
                // The only case that casts to CT_MarkerLayout; passing a CT_StyleEntry here sets
                // DataPointMarkerLayout to null.
                case ElementPropertyIds.DataPointMarkerLayout:
                    this.DataPointMarkerLayout = value as CT_MarkerLayout;
                    return;
                case ElementPropertyIds.DataPointWireframe:
                    this.DataPointWireframe = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.DataTable:
                    this.DataTable = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.DownBar:
                    this.DownBar = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.DropLine:
                    this.DropLine = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.ErrorBar:
                    this.ErrorBar = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.Floor:
                    this.Floor = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.GridlineMajor:
                    this.GridlineMajor = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.GridlineMinor:
                    this.GridlineMinor = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.HiLoLine:
                    this.HiLoLine = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.LeaderLine:
                    this.LeaderLine = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.Legend:
                    this.Legend = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.PlotArea:
                    this.PlotArea = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.PlotArea3D:
                    this.PlotArea3D = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.SeriesAxis:
                    this.SeriesAxis = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.SeriesLine:
                    this.SeriesLine = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.Title:
                    this.Title = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.Trendline:
                    this.Trendline = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.TrendlineLabel:
                    this.TrendlineLabel = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.UpBar:
                    this.UpBar = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.ValueAxis:
                    this.ValueAxis = value as CT_StyleEntry;
                    return;
                case ElementPropertyIds.Wall:
                    this.Wall = value as CT_StyleEntry;
                    return;
                // Extension data arrives through the same path as the style entries, but it is
                // kept out of StyleEntries.
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                    return;
            }

        }

        #endregion
        #region ToString Method

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // When the GetType check passes, the result is the bare type name, so every instance
            // prints as "CT_ChartStyle" whatever its contents.
            Type currentType = this.GetType();
            if (currentType == null)
                return base.ToString();

            return currentType.Name;
        }
        #endregion
        /// <summary>
        /// Browsable(false) hides this computed view from property grids and designers, which also
        /// keeps it from appearing next to the individual entry properties.
        /// </summary>
        [Browsable(false)]
        public CT_StyleEntry[] StyleEntries 
        { 
            get
            {
                // Each call builds a new array of thirty slots in this fixed order. Unset entries
                // appear as null, so callers must check each element. Changing the array does not
                // change the style, but changing an entry object does, because the entries are
                // shared references.
                CT_StyleEntry[] entries = new CT_StyleEntry[]
                {
                    this.AxisTitle,
                    this.CategoryAxis,
                    this.ChartArea,
                    this.DataLabel,
                    this.DataLabelCallout,
                    this.DataPoint,
                    this.DataPoint3D,
                    this.DataPointLine,
                    this.DataPointMarker,
                    this.DataPointWireframe,
                    this.DataTable,
                    this.DownBar,
                    this.DropLine,
                    this.ErrorBar,
                    this.Floor,
                    this.GridlineMajor,
                    this.GridlineMinor,
                    this.HiLoLine,
                    this.LeaderLine,
                    this.Legend,
                    this.PlotArea,
                    this.PlotArea3D,
                    this.SeriesAxis,
                    this.SeriesLine,
                    this.Title,
                    this.Trendline,
                    this.TrendlineLabel,
                    this.UpBar,
                    this.ValueAxis,
                    this.Wall,
                };

                // DataPointMarkerLayout and ExtLst are not in the array, because neither one is a
                // CT_StyleEntry.
                return entries;
            }
        }

        /// <summary>
        /// Builds a complete style. Every entry gets line, fill and effect references with Idx 0
        /// plus a font reference to the minor font collection. Text-bearing entries also get DefRPr
        /// sizes, and line-bearing entries get shape properties. Within each entry the order
        /// matters: SpPr must exist before SpPr.Ln is set, and Ln must exist before its fill or
        /// join is reached, or a NullReferenceException follows.
        /// </summary>
        public static CT_ChartStyle CreateDefault()
        {
            // The object initializer sets Id to 10 and creates AxisTitle with its three
            // references, so the statements that follow can set AxisTitle's FontRef and DefRPr
            // without first testing it for null.
            CT_ChartStyle defaultStyle = new CT_ChartStyle
            {
                Id = 10,
                AxisTitle = new CT_StyleEntry
                {
                    LnRef = new CT_StyleReference() { Idx = 0 },
                    FillRef = new CT_StyleReference() { Idx = 0 },
                    EffectRef = new CT_StyleReference() { Idx = 0 },
                },
            };

            // Most text entries call this overload with 65 and 35 as the luminance values of the
            // tx1 scheme color. The non-text entries further down call the shorter overload, which
            // sets no luminance.
            defaultStyle.AxisTitle.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor, 
                ST_SchemeColorVal.tx1, 65d, 35d);

            // In DrawingML, Sz is in hundredths of a point, so 900 is 9 pt.
            defaultStyle.AxisTitle.DefRPr = new CT_TextCharacterProperties_DML()
            {
                Sz = 900
            };

            // CategoryAxis is the first entry with a visible line. Its SpPr and Ln are created in
            // this initializer so the fill and join steps below can reach Ln.
            defaultStyle.CategoryAxis = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference { Idx = 0 },
                FillRef = new CT_StyleReference { Idx = 0 },
                EffectRef = new CT_StyleReference { Idx = 0 },
            };

            defaultStyle.CategoryAxis.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor,
                ST_SchemeColorVal.tx1, 65d, 35d);

            // In DrawingML, line width is in EMUs at 12700 per point, so 9525 is 0.75 pt. The
            // gridlines and the series axis reuse the same width, cap, compound and alignment
            // values.
            defaultStyle.CategoryAxis.SpPr = new CT_ShapeProperties_DML()
            {
                Ln = new CT_LineProperties_DML()
                {
                    W = (ST_Coordinate32Unqualified)9525,
                    Cap = ST_LineCap.flat,
                    Cmpd = ST_CompoundLine.sng,
                    Algn = ST_PenAlignment.ctr,
                }
            };

            // The fill goes into the line's fill group, not the shape fill, and uses tx1 with
            // luminance values 15 and 85.
            defaultStyle.CategoryAxis.SpPr.Ln.Group_Fill.SolidFill = To_CT_SolidColorFillProperties(ST_SchemeColorVal.tx1, 15, 85);
            // A round join is set on the same line; Ln must already exist, or this step throws.
            defaultStyle.CategoryAxis.SpPr.Ln.Group_Join.Round = new CT_LineJoinRound();

            // Kern 1200 is in the same hundredths-of-a-point unit as Sz, so kerning applies from
            // 12 pt.
            defaultStyle.CategoryAxis.DefRPr = new CT_TextCharacterProperties_DML()
            {
                Sz = 900,
                Kern = 1200
            };

            defaultStyle.ChartArea = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };

            // ChartArea, PlotArea and PlotArea3D are the only entries given the two override
            // modifiers from ToMods.
            defaultStyle.ChartArea.Mods = ToMods();

            defaultStyle.ChartArea.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor,
                ST_SchemeColorVal.tx1, 65d, 35d);

            // FromSchemeColor returns new shape properties with only a solid bg1 shape fill, so
            // the line is added on the next line.
            defaultStyle.ChartArea.SpPr = FromSchemeColor(ST_SchemeColorVal.bg1);

            // Ln has to be created here, because FromSchemeColor does not set one, and the fill on
            // the following line would otherwise have no line to attach to.
            defaultStyle.ChartArea.SpPr.Ln = new CT_LineProperties_DML();
            defaultStyle.ChartArea.SpPr.Ln.Group_Fill.SolidFill = To_CT_SolidColorFillProperties(ST_SchemeColorVal.tx1, 15, 85);
            defaultStyle.ChartArea.SpPr.Ln.Group_Join.Round = new CT_LineJoinRound();

            // The chart area default text is 10 pt (1000), one point larger than the 9 pt used by
            // axes, labels and the legend.
            defaultStyle.ChartArea.DefRPr = new CT_TextCharacterProperties_DML()
            {
                Sz = 1000,
                Kern = 1200
            };

            defaultStyle.DataLabel = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };

            defaultStyle.DataLabel.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor,
                ST_SchemeColorVal.tx1, 65d, 35d);

            defaultStyle.DataLabel.DefRPr = new CT_TextCharacterProperties_DML()
            {
                Sz = 900
            };

            defaultStyle.DataLabelCallout = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };

            defaultStyle.DataLabelCallout.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor,
                ST_SchemeColorVal.tx1, 65d, 35d);

            // The callout box is filled with lt1, and the next lines give it an outline in dk1
            // with luminance values 25 and 75.
            defaultStyle.DataLabelCallout.SpPr = FromSchemeColor(ST_SchemeColorVal.lt1);

            defaultStyle.DataLabelCallout.SpPr.Ln = new CT_LineProperties_DML();
            defaultStyle.DataLabelCallout.SpPr.Ln.Group_Fill.SolidFill = To_CT_SolidColorFillProperties(ST_SchemeColorVal.dk1, 25, 75);

            defaultStyle.DataLabelCallout.DefRPr = new CT_TextCharacterProperties_DML()
            {
                Sz = 900
            };

            // Insets are EMUs, where 914400 equals one inch: 36576 is 0.04 inch left and right,
            // and 18288 is 0.02 inch top and bottom. Text is centred, and overflow is clipped in
            // both directions.
            defaultStyle.DataLabelCallout.BodyPr = new CT_TextBodyProperties_DML()
            {
                Rot = 0,
                SpcFirstLastPara = true,
                VertOverflow = ST_TextVertOverflowType.clip,
                HorzOverflow = ST_TextHorzOverflowType.clip,
                Vert = ST_TextVerticalType.horz,
                Wrap = ST_TextWrappingType.square,
                LIns = 36576,
                TIns = 18288,
                RIns = 36576,
                BIns = 18288,
                Anchor = ST_TextAnchoringType.ctr,
                AnchorCtr = true,
            };
            // Set after the initializer, because SpAutoFit lives in the BodyPr group that only
            // exists once BodyPr has been created.
            defaultStyle.DataLabelCallout.BodyPr.Group1.SpAutoFit = new CT_TextShapeAutofit();

            defaultStyle.DataPoint = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };
            // DataPoint, DataPoint3D and DataPointMarker mark their fill reference with the auto
            // style color, while DataPointLine, DataPointWireframe and Trendline mark their line
            // reference instead.
            defaultStyle.DataPoint.FillRef.StyleClr = new CT_StyleColor() { Val = new ST_StyleColorVal() { Value2 = ST_StyleColorEnum.auto} };
            defaultStyle.DataPoint.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor, ST_SchemeColorVal.tx1);
            // phClr is the DrawingML placeholder color, so the fill takes whatever color the
            // referenced style supplies, not a fixed theme color.
            defaultStyle.DataPoint.SpPr = FromSchemeColor(ST_SchemeColorVal.phClr);

            defaultStyle.DataPoint3D = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };
            defaultStyle.DataPoint3D.FillRef.StyleClr = new CT_StyleColor() { Val = new ST_StyleColorVal() { Value2 = ST_StyleColorEnum.auto } };
            defaultStyle.DataPoint3D.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor, ST_SchemeColorVal.tx1);
            defaultStyle.DataPoint3D.SpPr = FromSchemeColor(ST_SchemeColorVal.phClr);

            defaultStyle.DataPointLine = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };
            // For a line series the automatic color is carried on the line reference, because the
            // visible part is the stroke, not a fill.
            defaultStyle.DataPointLine.LnRef.StyleClr = new CT_StyleColor() { Val = new ST_StyleColorVal() { Value2 = ST_StyleColorEnum.auto } };
            defaultStyle.DataPointLine.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor, ST_SchemeColorVal.tx1);
            // 28575 EMU is 2.25 pt, three times the 0.75 pt axis and gridline width, with round
            // caps.
            defaultStyle.DataPointLine.SpPr = new CT_ShapeProperties_DML()
            {
                Ln = new CT_LineProperties_DML()
                {
                    W = (ST_Coordinate32Unqualified)28575,
                    Cap = ST_LineCap.rnd
                }
            };
            defaultStyle.DataPointLine.SpPr.Ln.Group_Fill.SolidFill = To_CT_SolidColorFillProperties(ST_SchemeColorVal.phClr);
            defaultStyle.DataPointLine.SpPr.Ln.Group_Join.Round = new CT_LineJoinRound();

            defaultStyle.DataPointMarker = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };
            // The marker body is filled from the automatic style color through phClr, and the
            // outline is filled with lt1.
            defaultStyle.DataPointMarker.FillRef.StyleClr = new CT_StyleColor() { Val = new ST_StyleColorVal() { Value2 = ST_StyleColorEnum.auto } };
            defaultStyle.DataPointMarker.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor, ST_SchemeColorVal.tx1);
            defaultStyle.DataPointMarker.SpPr = FromSchemeColor(ST_SchemeColorVal.phClr);
            // FromSchemeColor leaves Ln unset, so it is created here before the marker outline
            // fill is assigned.
            defaultStyle.DataPointMarker.SpPr.Ln = new CT_LineProperties_DML();
            defaultStyle.DataPointMarker.SpPr.Ln.Group_Fill.SolidFill = To_CT_SolidColorFillProperties(ST_SchemeColorVal.lt1);

            // The default marker is a circle of size 5; this is the only place CreateDefault sets
            // the layout.
            defaultStyle.DataPointMarkerLayout = new CT_MarkerLayout()
            {
                Symbol = ST_MarkerStyle.circle,
                Size = 5,
            };

            defaultStyle.DataPointWireframe = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };
            // Wireframe entries get a line only, with no shape fill, so SpPr is created empty and
            // a phClr stroke with a round join is added.
            defaultStyle.DataPointWireframe.LnRef.StyleClr = new CT_StyleColor() { Val = new ST_StyleColorVal() { Value2 = ST_StyleColorEnum.auto } };
            defaultStyle.DataPointWireframe.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor, ST_SchemeColorVal.tx1);
            defaultStyle.DataPointWireframe.SpPr = new CT_ShapeProperties_DML();
            defaultStyle.DataPointWireframe.SpPr.Ln= new CT_LineProperties_DML();
            defaultStyle.DataPointWireframe.SpPr.Ln.Group_Fill.SolidFill = To_CT_SolidColorFillProperties(ST_SchemeColorVal.phClr);
            defaultStyle.DataPointWireframe.SpPr.Ln.Group_Join.Round = new CT_LineJoinRound();

            defaultStyle.DataTable = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };
            defaultStyle.DataTable.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor,
                ST_SchemeColorVal.tx1, 65d, 35d);
            defaultStyle.DataTable.SpPr = new CT_ShapeProperties_DML();
            // The data table border uses the 0.75 pt width but sets no cap, compound, alignment or
            // join.
            defaultStyle.DataTable.SpPr.Ln = new CT_LineProperties_DML() { W = (ST_Coordinate32Unqualified)9525 };
            defaultStyle.DataTable.SpPr.Ln.Group_Fill.SolidFill = To_CT_SolidColorFillProperties(ST_SchemeColorVal.tx1, 15, 85);
            defaultStyle.DataTable.DefRPr = new CT_TextCharacterProperties_DML() { Sz = 900 };



            defaultStyle.DownBar = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };
            // DownBar takes a dk1 fill while UpBar takes an lt1 fill, so the two bar kinds differ
            // by default.
            defaultStyle.DownBar.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor, ST_SchemeColorVal.dk1);
            defaultStyle.DownBar.SpPr = FromSchemeColor(ST_SchemeColorVal.dk1);
            // DropLine, ErrorBar, Floor, HiLoLine and LeaderLine get only the references and a
            // plain tx1 font reference, with no SpPr or DefRPr.
            defaultStyle.DropLine = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };
            defaultStyle.DropLine.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor, ST_SchemeColorVal.tx1);
            defaultStyle.ErrorBar = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };
            defaultStyle.ErrorBar.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor, ST_SchemeColorVal.tx1);
            defaultStyle.Floor = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };
            defaultStyle.Floor.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor, ST_SchemeColorVal.tx1);
            defaultStyle.GridlineMajor = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };
            defaultStyle.GridlineMajor.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor, ST_SchemeColorVal.tx1);
            // Gridlines use the same line shape as CategoryAxis; major and minor differ only in
            // the luminance values passed for tx1.
            defaultStyle.GridlineMajor.SpPr = new CT_ShapeProperties_DML();
            defaultStyle.GridlineMajor.SpPr.Ln = new CT_LineProperties_DML() { W = (ST_Coordinate32Unqualified)9525, Cap = ST_LineCap.flat, Cmpd = ST_CompoundLine.sng, Algn = ST_PenAlignment.ctr };
            defaultStyle.GridlineMajor.SpPr.Ln.Group_Fill.SolidFill = To_CT_SolidColorFillProperties(ST_SchemeColorVal.tx1, 15, 85);
            defaultStyle.GridlineMajor.SpPr.Ln.Group_Join.Round = new CT_LineJoinRound();

            defaultStyle.GridlineMinor = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };
            defaultStyle.GridlineMinor.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor, ST_SchemeColorVal.tx1);
            defaultStyle.GridlineMinor.SpPr = new CT_ShapeProperties_DML();
            defaultStyle.GridlineMinor.SpPr.Ln = new CT_LineProperties_DML() { W = (ST_Coordinate32Unqualified)9525, Cap = ST_LineCap.flat, Cmpd = ST_CompoundLine.sng, Algn = ST_PenAlignment.ctr };
            // Minor gridlines pass 5 and 95, where major gridlines pass 15 and 85.
            defaultStyle.GridlineMinor.SpPr.Ln.Group_Fill.SolidFill = To_CT_SolidColorFillProperties(ST_SchemeColorVal.tx1, 5, 95);
            defaultStyle.GridlineMinor.SpPr.Ln.Group_Join.Round = new CT_LineJoinRound();

            defaultStyle.HiLoLine = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };
            defaultStyle.HiLoLine.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor, ST_SchemeColorVal.tx1);

            defaultStyle.LeaderLine = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };
            defaultStyle.LeaderLine.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor, ST_SchemeColorVal.tx1);

            defaultStyle.LeaderLine = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };
            defaultStyle.LeaderLine.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor, ST_SchemeColorVal.tx1);

            // Legend text is 9 pt; the legend gets no shape properties, so it shows no box of its
            // own.
            defaultStyle.Legend = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };
            defaultStyle.Legend.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor,
                ST_SchemeColorVal.tx1, 65d, 35d);
            defaultStyle.Legend.DefRPr = new CT_TextCharacterProperties_DML() { Sz = 900 };
            
            defaultStyle.PlotArea = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };

            // PlotArea has modifiers and a font reference but no SpPr, unlike ChartArea, which
            // also gets a bg1 fill and an outline.
            defaultStyle.PlotArea.Mods = ToMods();
            defaultStyle.PlotArea.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor, ST_SchemeColorVal.tx1);

            defaultStyle.PlotArea3D = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };
            // PlotArea3D gets the same two modifiers as PlotArea.
            defaultStyle.PlotArea3D.Mods = ToMods();
            
            defaultStyle.PlotArea3D.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor, ST_SchemeColorVal.tx1);
            defaultStyle.SeriesAxis = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };
            
            // This call passes 65 and 35 as ints, which convert to the same values as 65d and 35d
            // used elsewhere.
            defaultStyle.SeriesAxis.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor, ST_SchemeColorVal.tx1, 65, 35);
            defaultStyle.SeriesAxis.SpPr = new CT_ShapeProperties_DML();
            defaultStyle.SeriesAxis.SpPr.Ln = new CT_LineProperties_DML() {Algn = ST_PenAlignment.ctr,
                Cap = ST_LineCap.flat, Cmpd = ST_CompoundLine.sng, W = (ST_Coordinate32Unqualified)9525};
            // The series axis line passes the luminance values in the order 85 then 15, the
            // reverse of CategoryAxis and the gridlines.
            defaultStyle.SeriesAxis.SpPr.Ln.Group_Fill.SolidFill = To_CT_SolidColorFillProperties(ST_SchemeColorVal.tx1, 85, 15);
            defaultStyle.SeriesAxis.SpPr.Ln.Group_Join.Round = new CT_LineJoinRound();
            defaultStyle.SeriesAxis.DefRPr = new CT_TextCharacterProperties_DML() { Sz = 900 };
            
            defaultStyle.SeriesLine = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };
            defaultStyle.SeriesLine.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor, ST_SchemeColorVal.tx1, 65, 35);
            defaultStyle.SeriesLine.SpPr = new CT_ShapeProperties_DML();
            // SeriesLine is the only entry whose color is a literal RGB value, not a scheme color,
            // so it does not follow the theme.
            defaultStyle.SeriesLine.SpPr.Ln = new CT_LineProperties_DML() { Cap = ST_LineCap.flat, W = (ST_Coordinate32Unqualified)9525 };
            defaultStyle.SeriesLine.SpPr.Ln.Group_Fill.SolidFill = new CT_SolidColorFillProperties();
            // The fill's color group must exist before SrgbClr is set; the color has equal red,
            // green and blue components of 217.
            defaultStyle.SeriesLine.SpPr.Ln.Group_Fill.SolidFill.Group.SrgbClr = new CT_SRgbColor_DML() { Val = new ST_HexColorRGB(217, 217, 217) };
            defaultStyle.SeriesLine.SpPr.Ln.Group_Join.Round = new CT_LineJoinRound();


            defaultStyle.Title = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };

            defaultStyle.Title.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor,
                ST_SchemeColorVal.tx1, 65d, 35d);

            // The title is 14 pt (1400) and explicitly not bold, with zero character spacing and
            // zero baseline offset written as explicit values.
            defaultStyle.Title.DefRPr = new CT_TextCharacterProperties_DML()
            {
                Sz = 1400,
                B = false,
                Kern = 1200,
                Spc = new ST_TextPoint(0),
                Baseline = 0d,
            };

            defaultStyle.Trendline = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };
            // The trendline takes its color from the line reference and draws with a system dash
            // preset instead of a solid stroke.
            defaultStyle.Trendline.LnRef.StyleClr = new CT_StyleColor() { Val = new ST_StyleColorVal() { Value2 = ST_StyleColorEnum.auto } };
            defaultStyle.Trendline.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor, ST_SchemeColorVal.tx1);
            defaultStyle.Trendline.SpPr = new CT_ShapeProperties_DML() { Ln = new CT_LineProperties_DML() };
            defaultStyle.Trendline.SpPr.Ln.Group_Fill.SolidFill = To_CT_SolidColorFillProperties(ST_SchemeColorVal.phClr);
            // Only the dash group is set on this line; the trendline gets no width or join, so
            // those are left unset.
            defaultStyle.Trendline.SpPr.Ln.Group_Dash.PrstDash = new CT_PresetLineDashProperties() { Val = ST_PresetLineDashVal.sysDash };

            defaultStyle.TrendlineLabel = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };
            defaultStyle.TrendlineLabel.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor, ST_SchemeColorVal.tx1, 65d, 35d);
            defaultStyle.TrendlineLabel.DefRPr = new CT_TextCharacterProperties_DML() { Sz = 900 };

            defaultStyle.UpBar = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };
            defaultStyle.UpBar.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor, ST_SchemeColorVal.dk1);
            // UpBar uses the lt1 fill through FromSchemeColor; like DownBar it gets no line.
            defaultStyle.UpBar.SpPr = FromSchemeColor(ST_SchemeColorVal.lt1);

            defaultStyle.ValueAxis = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };

            defaultStyle.ValueAxis.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor,
                ST_SchemeColorVal.tx1, 65d, 35d);

            // ValueAxis text matches CategoryAxis (9 pt, kerning from 12 pt), but ValueAxis gets
            // no line.
            defaultStyle.ValueAxis.DefRPr = new CT_TextCharacterProperties_DML()
            {
                Sz = 900,
                Kern = 1200
            };
            defaultStyle.Wall = new CT_StyleEntry
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 },
            };
            // Wall, like Floor, only gets the references and a plain tx1 font reference.
            defaultStyle.Wall.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex._minor,
               ST_SchemeColorVal.tx1);
            // DataPointMarkerLayout is set, but ExtLst is still null in the returned style.
            return defaultStyle;
        }

        /// <summary>
        /// Convenience overload giving the two modifiers used by ChartArea, PlotArea and
        /// PlotArea3D.
        /// </summary>
        public static ST_StyleEntryModifierList ToMods()
        {
            // allowNoFillOverride comes first and allowNoLineOverride second, and ToMods keeps
            // that order in the list.
            ST_StyleEntryModifierEnum[] values = new ST_StyleEntryModifierEnum[2]
            {
                ST_StyleEntryModifierEnum.allowNoFillOverride,
                ST_StyleEntryModifierEnum.allowNoLineOverride
            };

            return ToMods(values);
        }

        /// <summary>
        /// Wraps each enum value in its own ST_StyleEntryModifier, keeping the input order. An
        /// empty array gives an empty list, a null array throws in the foreach, and duplicates are
        /// kept.
        /// </summary>
        public static ST_StyleEntryModifierList ToMods(ST_StyleEntryModifierEnum[] values)
        {
            // A new List is created for every call, so lists returned by separate calls never
            // share storage.
            ST_StyleEntryModifierList list = new ST_StyleEntryModifierList()
            {
                List = new List<ST_StyleEntryModifier>(),
            };

            foreach (ST_StyleEntryModifierEnum value in values)
            {
                // Only Value1 is set on each modifier.
                list.List.Add(new ST_StyleEntryModifier() { Value1 = value });
            }

            return list;
        }

        /// <summary>
        /// Builds shape properties whose only content is a solid shape fill; Ln is left unset, so
        /// callers that need an outline must create it themselves.
        /// </summary>
        public static CT_ShapeProperties_DML FromSchemeColor(ST_SchemeColorVal val, double? lumMod = null, double? lumOff = null)
        {
            CT_ShapeProperties_DML prop = new CT_ShapeProperties_DML();
            // Group2 holds the shape's own fill, while line fills are set through Ln.Group_Fill,
            // as CreateDefault does.
            prop.Group2.SolidFill = To_CT_SolidColorFillProperties(val, lumMod, lumOff);
            return prop;
        }

        /// <summary>
        /// Both FromSchemeColor and the line fills in CreateDefault use this helper. It passes
        /// lumMod and lumOff to CT_SchemeColor_DML.Create, with null when they are omitted.
        /// </summary>
        public static CT_SolidColorFillProperties To_CT_SolidColorFillProperties(ST_SchemeColorVal val, double? lumMod = null, double? lumOff = null)
        {
            CT_SolidColorFillProperties prop = new CT_SolidColorFillProperties();
            // Only the scheme color choice in the fill's color group is set; for example, tx1 with
            // 15 and 85 passes those two numbers through unchanged.
            prop.Group.SchemeClr = CT_SchemeColor_DML.Create(val, lumMod, lumOff);
            return prop;
        }

        /// <summary>
        /// Adjusts the data label text color after the style is built, and needs DataLabel and its
        /// FontRef to be non-null, as CreateDefault makes them. Any other chart type leaves the
        /// style unchanged.
        /// </summary>
        public void SetDataLabelTextFill(ChartType chartType)
        {
            // Gauge and PolarRadar share one branch, and every other ChartType has no case, so
            // nothing happens for it.
            switch (chartType)
            {
                case ChartType.Gauge:
                case ChartType.PolarRadar:
                    // Replaces the tx1 color from CreateDefault with a new lt1 scheme color object
                    // instead of editing the old one.
                    this.DataLabel.FontRef.Group.SchemeClr = new CT_SchemeColor_DML() { Val = ST_SchemeColorVal.lt1 };
                    // LumMod and LumOff are cleared explicitly so that only the plain lt1 color
                    // remains on the new object.
                    this.DataLabel.FontRef.Group.SchemeClr.Group.LumMod = null;
                    this.DataLabel.FontRef.Group.SchemeClr.Group.LumOff = null;
                    break;
            }
        }
    }
}
