/*
 * Defines the in-memory model for several chart elements of the "c" chart markup, namely bar,
 * doughnut, pie, 3D pie and scatter series, together with small holders for the single val
 * attribute of overlap, hole size, first slice angle and scatter style. Each holder has static
 * Read and Write methods. Read scans the current element's attributes for val, and Write opens an
 * element with the "c" prefix and writes val back. The chart and series classes are filled by a
 * reader through SetProperty, which is keyed by ElementPropertyIds. Any id a class does not handle
 * itself goes to a lazily created shared group object. Through the IChart and ISeries members,
 * loading code can ask any of these elements for its chart type, series, axes and per-kind
 * settings in one uniform way.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    /// <summary>
    /// Wraps a signed byte val. Read and Write are static and work on a raw SByte passed by the
    /// caller, so they never touch an instance's Val; copying the parsed value into Val is left to
    /// the caller.
    /// </summary>
    internal class CT_Overlap
    {
        /// <summary>
        /// Read starts from the literal 0, which equals this constant, so an element with no val
        /// attribute reads as 0.
        /// </summary>
        internal const System.SByte DefaultVal = 0;
        private System.SByte valField;
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the CT_Overlap class.
        /// </summary>
        public CT_Overlap()
        {
        }
        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// Gets or sets the Val.
        /// </summary>
        public System.SByte Val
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
        #endregion Public Properties

        #region Internal Methods
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out System.SByte val)
        {
            // Starting at 0 gives the absent-attribute case a defined result before the loop runs.
            val = 0; // Default values
            string localName;
            // Every attribute of the current element is visited. Attributes other than val are
            // ignored, and if val appeared twice the later one would win, since each match
            // overwrites the variable.
            foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                // Each attribute name is resolved through the document manager into its strict
                // qualified form, and that form is what the switch compares against "val".
                localName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (localName)
                {
                    case "val":
                        // Parsing uses the invariant culture and accepts only -128 to 127. For
                        // example, "-25" gives -25, while "200" or non-numeric text makes
                        // SByte.Parse throw, and the exception leaves Read.
                        val = System.SByte.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the named element in the "c" prefix and writes val even when it equals DefaultVal.
        /// The element is not ended in this method.
        /// </summary>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, System.SByte val)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            string attrValue = null;
            string attrName = null;
            attrName = "val";
            // Invariant formatting keeps the minus sign and digits the same under any current
            // culture, so a value written here parses back in Read.
            attrValue = val.ToString(System.Globalization.CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
        }
        #endregion Internal Methods

        /// <summary>
        /// Returns the name of the runtime type, so a debugger or log shows the element class
        /// rather than its field values.
        /// </summary>
        public override string ToString()
        {
            var type = this.GetType();
            return type != null ? type.Name : base.ToString();
        }
    }

    /// <summary>
    /// Model of a bar chart element. Single children are stored in fields, repeated children go
    /// into lists, and everything shared with other bar-type elements lives in the lazily built
    /// EG_BarChartShared group. The explicit IChart members turn this data into a chart type,
    /// series and bar settings.
    /// </summary>
    internal class CT_BarChart : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty, IChart
    {
        private CT_GapAmount gapWidthField;
        private CT_Overlap overlapField;
        /// <summary>
        /// Holds the serLines children in document order. Only the first entry is exposed through
        /// GetSerLines.
        /// </summary>
        private System.Collections.Generic.List<CT_ChartLines> serLinesField;
        /// <summary>
        /// Axis id children in document order. AxisIds hands out this same list instance.
        /// </summary>
        private System.Collections.Generic.List<CT_UnsignedInt> axIdField;
        private System.Collections.Generic.List<CT_Extension> extLstField;
        /// <summary>
        /// Created on first access by the Group getter and kept from then on.
        /// </summary>
        private EG_BarChartShared _group;
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the CT_BarChart class.
        /// </summary>
        public CT_BarChart()
        {
        }
        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// Gets or sets the GapWidth.
        /// </summary>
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
        /// <summary>
        /// Gets or sets the Overlap.
        /// </summary>
        public CT_Overlap Overlap
        {
            get
            {
                return this.overlapField;
            }
            set
            {
                this.overlapField = value;
            }
        }
        /// <summary>
        /// Gets or sets the SerLines.
        /// </summary>
        public System.Collections.Generic.List<CT_ChartLines> SerLines
        {
            get
            {
                return this.serLinesField;
            }
            set
            {
                this.serLinesField = value;
            }
        }
        /// <summary>
        /// Gets or sets the AxId.
        /// </summary>
        public System.Collections.Generic.List<CT_UnsignedInt> AxId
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
        /// <summary>
        /// Gets or sets the ExtLst.
        /// </summary>
        public System.Collections.Generic.List<CT_Extension> ExtLst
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
        /// <summary>
        /// Gets the Group.
        /// </summary>
        public EG_BarChartShared Group
        {
            // The lazy creation means Group never returns null, which lets GetChartType,
            // GetSeries, GetVaryColors and SetProperty use it without a null check.
            get
            {
                if (this._group == null)
                    this._group = new EG_BarChartShared();

                return this._group;
            }
        }
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Applies a specific property value by ID.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            // Single children replace the current field value, while serLines and axId are
            // appended. Any other id is passed to the shared group only when the group reports
            // that it owns it; otherwise the value is dropped without error.
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CT_BarChart_gapWidth: // c:gapWidth
                    // The as-cast stores null when the value is not a CT_GapAmount, so a
                    // mismatched value clears the field instead of throwing.
                    this.GapWidth = value as CT_GapAmount;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CT_BarChart_overlap: // c:overlap
                    this.Overlap = value as CT_Overlap;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CT_BarChart_serLines: // c:serLines
                    // This appends rather than replaces, so several serLines elements are all
                    // kept. The list is not created here, so SerLines has to be assigned before
                    // the first such call.
                    this.SerLines.Add(value as CT_ChartLines);
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CT_BarChart_axId: // c:axId
                    // This appends in document order, so the first axId read is index 0 of
                    // AxisIds. As with serLines, the list must already exist.
                    this.AxId.Add(value as CT_UnsignedInt);
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CT_BarChart_extLst: // c:extLst
                    // The whole extension list arrives as one CT_ExtensionList object. Any other
                    // type becomes null through the as-cast.
                    this.ExtLst = value as CT_ExtensionList;
                    break;
                default: //If the element didn't match set these properties.
                    // The HasProperty check keeps ids that the group does not know from reaching
                    // its SetProperty.
                    if (this.Group.HasProperty(propId))
                    {
                        this.Group.SetProperty(propId, value);
                        break;
                    }

                    break;

            }
        }
        #endregion Public Methods

        public override string ToString()
        {
            var type = this.GetType();
            return type != null ? type.Name : base.ToString();
        }

        /// <summary>
        /// Works out the chart type in steps. First a stock chart in the same plot area takes over.
        /// Otherwise the grouping, with a missing value treated as standard, and the bar direction
        /// pick one of six bar or column types, and anything left falls to BarStacked.
        /// </summary>
        Documents.Excel.Charts.ChartType IChart.GetChartType(CT_ChartSpace chartSpace, ISeries ser)
        {
            // Every link in the chain is checked for null, so a null chartSpace (as passed by
            // CT_ScatterSer for combo charts) skips the stock-chart lookup entirely.
            CT_StockChart stockChart = chartSpace != null && chartSpace.Chart != null && chartSpace.Chart.PlotArea != null ? chartSpace.Chart.PlotArea.StockChart : null;
            if (stockChart != null)
            {
                // When the plot area holds a stock chart, the answer comes from that stock chart's
                // own GetChartType, not from this bar element's grouping.
                return ((IChart)stockChart).GetChartType(chartSpace, ser);
            }

            var group = Group;
            var grouping = group?.Grouping;
            // A missing grouping element is treated as standard, which the switch below does not
            // list.
            var val = grouping == null ? ST_BarGrouping.standard : grouping.Val;
            // Group itself is never null, but its BarDir may be, so the value is read with a
            // null-conditional.
            var barDir = Group.BarDir;
            var dir = barDir?.Val;
            // Only a col direction counts as vertical. A missing barDir element gives the
            // horizontal Bar types.
            var isVertical = dir.HasValue && dir.Value == ST_BarDir.col;

            // Worked cases: clustered with col gives ColumnClustered, and clustered with bar or no
            // barDir gives BarClustered. percentStacked with col gives ColumnStacked100. The
            // standard grouping has no case here.
            switch (val)
            {
                case ST_BarGrouping.clustered:
                    return isVertical ? Infragistics.Documents.Excel.Charts.ChartType.ColumnClustered : Infragistics.Documents.Excel.Charts.ChartType.BarClustered;
                case ST_BarGrouping.stacked:
                    return isVertical ? Infragistics.Documents.Excel.Charts.ChartType.ColumnStacked : Infragistics.Documents.Excel.Charts.ChartType.BarStacked;
                case ST_BarGrouping.percentStacked:
                    return isVertical ? Infragistics.Documents.Excel.Charts.ChartType.ColumnStacked100 : Infragistics.Documents.Excel.Charts.ChartType.BarStacked100;
            }

            // Reached for standard, which includes a missing grouping element, and for any other
            // grouping value. The result is then BarStacked whatever the bar direction.
            return Infragistics.Documents.Excel.Charts.ChartType.BarStacked;
        }

        /// <summary>
        /// Every series in this element is reported as a bar series. No shape value applies here,
        /// so ST_Shape is null.
        /// </summary>
        Documents.Excel.Charts.SeriesType IChart.SeriesType { get { return Documents.Excel.Charts.SeriesType.Bar; } }
        ST_Shape? IChart.ST_Shape { get { return null; } }

        /// <summary>
        /// The group's series list is converted through DMLChartUtils.ToISeriesList, so callers see
        /// the series only through ISeries.
        /// </summary>
        List<ISeries> IChart.GetSeries()
        {
            return DMLChartUtils.ToISeriesList(this.Group.Ser);
        }

        int? IChart.GetHoleSize()
        {
            return null;
        }

        int? IChart.GetFirstSliceAngle()
        {
            return null;
        }

        /// <summary>
        /// Returns the first serLines entry, or null when the list is unset or empty. Later entries
        /// are not reachable through IChart.
        /// </summary>
        CT_ChartLines IChart.GetSerLines()
        {
            return this.SerLines != null && this.SerLines.Count > 0 ? this.SerLines[0] : null;
        }

        /// <summary>
        /// The signed byte overlap widens to int without loss, so -25 comes out as -25. The result
        /// is null when no overlap element was read.
        /// </summary>
        int? IChart.GetOverlap()
        {
            return this.Overlap?.Val;
        }

        /// <summary>
        /// Null when the group has no varyColors element; otherwise the element is converted with
        /// an explicit bool cast.
        /// </summary>
        bool? IChart.GetVaryColors()
        {
            return this.Group.VaryColors != null ? (bool)this.Group.VaryColors : default(bool?);
        }

        /// <summary>
        /// A bar chart supplies only a gap width here, and depth is always null.
        /// </summary>
        void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
        {
            depth = null;
            width = this.GapWidth;
        }

        /// <summary>
        /// Returns the live AxId list, so changes made by a caller show up in this element.
        /// </summary>
        List<CT_UnsignedInt> IChart.AxisIds { get { return this.AxId; } }
    }

    /// <summary>
    /// Wraps an unsigned byte val for the doughnut hole size. Unlike the other holders in this
    /// file, its Read falls back to 10 rather than 0.
    /// </summary>
    internal class CT_HoleSize
    {
        /// <summary>
        /// DefaultVal is 10, which Read yields when the val attribute is absent.
        /// </summary>
        internal const System.Byte DefaultVal = 10;
        /// <summary>
        /// Like the other holders, Val is separate from the static Read and Write, which work on
        /// raw values.
        /// </summary>
        private System.Byte valField;
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the CT_HoleSize class.
        /// </summary>
        public CT_HoleSize()
        {
        }
        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// Gets or sets the Val.
        /// </summary>
        public System.Byte Val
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
        #endregion Public Properties

        #region Internal Methods
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out System.Byte val)
        {
            // An absent attribute gives DefaultVal.
            val = DefaultVal; // Default values
            string localName;
            // As in the other holders, only the val attribute is used, and a repeated val
            // overwrites the earlier one.
            foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                localName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (localName)
                {
                    case "val":
                        // Byte.Parse accepts only 0 to 255. For example, "50" gives 50, while "-1"
                        // or "300" throws out of Read.
                        val = System.Byte.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes val even when it equals DefaultVal, and does not end the element.
        /// </summary>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, System.Byte val)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            string attrValue = null;
            string attrName = null;
            attrName = "val";
            // Invariant formatting writes plain digits, so Read parses them back to the same byte.
            attrValue = val.ToString(System.Globalization.CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
        }
        #endregion Internal Methods

        public override string ToString()
        {
            var type = this.GetType();
            return type != null ? type.Name : base.ToString();
        }
    }

    /// <summary>
    /// Model of a doughnut chart element. It stores first slice angle, hole size and extensions
    /// itself and sends other child ids to the shared pie group. As an IChart it reports pie-type
    /// series and no axes.
    /// </summary>
    internal class CT_DoughnutChart : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty, IChart
    {
        private CT_FirstSliceAng firstSliceAngField;
        private CT_HoleSize holeSizeField;
        private System.Collections.Generic.List<CT_Extension> extLstField;
        /// <summary>
        /// Created lazily by the Group getter, so it is never null once read.
        /// </summary>
        private EG_PieChartShared _group;
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the CT_DoughnutChart class.
        /// </summary>
        public CT_DoughnutChart()
        {
        }
        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// Gets or sets the FirstSliceAng.
        /// </summary>
        public CT_FirstSliceAng FirstSliceAng
        {
            get
            {
                return this.firstSliceAngField;
            }
            set
            {
                this.firstSliceAngField = value;
            }
        }
        /// <summary>
        /// Gets or sets the HoleSize.
        /// </summary>
        public CT_HoleSize HoleSize
        {
            get
            {
                return this.holeSizeField;
            }
            set
            {
                this.holeSizeField = value;
            }
        }
        /// <summary>
        /// Gets or sets the ExtLst.
        /// </summary>
        public System.Collections.Generic.List<CT_Extension> ExtLst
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
        /// <summary>
        /// Gets the Group.
        /// </summary>
        public EG_PieChartShared Group
        {
            get
            {
                if (this._group == null)
                    this._group = new EG_PieChartShared();

                return this._group;
            }
        }
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Applies a specific property value by ID.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            // firstSliceAng, holeSize and extLst replace their fields. Other ids reach the pie
            // group only when it reports owning them, and unknown ids are dropped.
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CT_DoughnutChart_firstSliceAng: // c:firstSliceAng
                    this.FirstSliceAng = value as CT_FirstSliceAng;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CT_DoughnutChart_holeSize: // c:holeSize
                    // A value that is not a CT_HoleSize is stored as null because of the as-cast.
                    this.HoleSize = value as CT_HoleSize;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CT_DoughnutChart_extLst: // c:extLst
                    this.ExtLst = value as CT_ExtensionList;
                    break;
                default: //If the element didn't match set these properties.
                    if (this.Group.HasProperty(propId))
                    {
                        this.Group.SetProperty(propId, value);
                        break;
                    }

                    break;

            }
        }
        #endregion Public Methods

        public override string ToString()
        {
            var type = this.GetType();
            return type != null ? type.Name : base.ToString();
        }

        /// <summary>
        /// Only the first series decides. For example, an explosion val of 25 gives
        /// DoughnutExploded, while val 0, no explosion element or no series at all gives Doughnut.
        /// </summary>
        Documents.Excel.Charts.ChartType IChart.GetChartType(CT_ChartSpace chartSpace, ISeries ser)
        {
            // Group is never null, but its Ser list is indexed only after the count check, so an
            // empty list falls to the plain Doughnut type.
            var ser0 = this.Group.Ser.Count > 0 ? this.Group.Ser[0] : null;
            var explosion = ser0 != null ? ser0.Explosion : null;

            return explosion == null || explosion.Val == 0 ? Infragistics.Documents.Excel.Charts.ChartType.Doughnut : Infragistics.Documents.Excel.Charts.ChartType.DoughnutExploded;
        }

        Documents.Excel.Charts.SeriesType IChart.SeriesType { get { return Documents.Excel.Charts.SeriesType.Pie; } }
        ST_Shape? IChart.ST_Shape { get { return null; } }

        /// <summary>
        /// Series come from the pie group and go through the same conversion helper as the other
        /// charts.
        /// </summary>
        List<ISeries> IChart.GetSeries()
        {
            return DMLChartUtils.ToISeriesList(this.Group.Ser);
        }

        /// <summary>
        /// The byte widens to int, for example 50 gives 50. When no holeSize element exists the
        /// result is null, not CT_HoleSize.DefaultVal.
        /// </summary>
        int? IChart.GetHoleSize()
        {
            return this.HoleSize != null ? (int)this.HoleSize.Val : default(int?);
        }

        /// <summary>
        /// The unsigned 16-bit angle widens to int without loss. It is null when no firstSliceAng
        /// element was read.
        /// </summary>
        int? IChart.GetFirstSliceAngle()
        {
            return this.FirstSliceAng != null ? (int)this.FirstSliceAng.Val : default(int?);
        }

        /// <summary>
        /// The bar-only values (series lines and overlap) do not apply to a doughnut and come back
        /// null.
        /// </summary>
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
            return this.Group.VaryColors != null ? (bool)this.Group.VaryColors : default(bool?);
        }

        /// <summary>
        /// A doughnut supplies neither gap depth nor gap width.
        /// </summary>
        void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
        {
            depth = null;
            width = null;
        }

        /// <summary>
        /// Null rather than an empty list, so callers have to treat a missing axis list as "no
        /// axes".
        /// </summary>
        List<CT_UnsignedInt> IChart.AxisIds { get { return null; } }
    }

    /// <summary>
    /// Wraps the unsigned 16-bit first slice angle, used by both the pie and doughnut elements.
    /// </summary>
    internal class CT_FirstSliceAng
    {
        internal const System.UInt16 DefaultVal = 0;
        private System.UInt16 valField;
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the CT_FirstSliceAng class.
        /// </summary>
        public CT_FirstSliceAng()
        {
        }
        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// Gets or sets the Val.
        /// </summary>
        public System.UInt16 Val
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
        #endregion Public Properties

        #region Internal Methods
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out System.UInt16 val)
        {
            // An element with no val attribute reads as 0, matching DefaultVal.
            val = 0; // Default values
            string localName;
            foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                localName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (localName)
                {
                    case "val":
                        // UInt16.Parse accepts 0 to 65535 in invariant culture. For example, "90"
                        // gives 90, while a negative value throws out of Read.
                        val = System.UInt16.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// Like the other holders, it always writes val and leaves the element open.
        /// </summary>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, System.UInt16 val)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            string attrValue = null;
            string attrName = null;
            attrName = "val";
            attrValue = val.ToString(System.Globalization.CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
        }
        #endregion Internal Methods

        public override string ToString()
        {
            var type = this.GetType();
            return type != null ? type.Name : base.ToString();
        }
    }

    /// <summary>
    /// Model of a 3D pie chart element. Apart from extensions, all of its children live in the
    /// shared pie group. It implements IChart like the 2D pie but also declares IChart3D.
    /// </summary>
    internal class CT_Pie3DChart : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty, IChart, IChart3D
    {
        private System.Collections.Generic.List<CT_Extension> extLstField;
        private EG_PieChartShared _group;
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the CT_Pie3DChart class.
        /// </summary>
        public CT_Pie3DChart()
        {
        }
        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// Gets or sets the ExtLst.
        /// </summary>
        public System.Collections.Generic.List<CT_Extension> ExtLst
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
        /// <summary>
        /// Gets the Group.
        /// </summary>
        public EG_PieChartShared Group
        {
            get
            {
                if (this._group == null)
                    this._group = new EG_PieChartShared();

                return this._group;
            }
        }
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Applies a specific property value by ID.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            // Only extLst is handled here. Every other id goes to the pie group when the group
            // owns it, and is otherwise dropped.
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CT_Pie3DChart_extLst: // c:extLst
                    this.ExtLst = value as CT_ExtensionList;
                    break;
                default: //If the element didn't match set these properties.
                    if (this.Group.HasProperty(propId))
                    {
                        this.Group.SetProperty(propId, value);
                        break;
                    }

                    break;

            }
        }
        #endregion Public Methods

        public override string ToString()
        {
            var type = this.GetType();
            return type != null ? type.Name : base.ToString();
        }

        /// <summary>
        /// Same explosion test as the 2D pie. A first series with a non-zero explosion gives
        /// Pie3DExploded; otherwise, including when there are no series, the result is Pie3D.
        /// </summary>
        Documents.Excel.Charts.ChartType IChart.GetChartType(CT_ChartSpace chartSpace, ISeries ser)
        {
            var ser0 = this.Group.Ser.Count > 0 ? this.Group.Ser[0] : null;
            var explosion = ser0 != null ? ser0.Explosion : null;

            return explosion == null || explosion.Val == 0 ? Infragistics.Documents.Excel.Charts.ChartType.Pie3D : Infragistics.Documents.Excel.Charts.ChartType.Pie3DExploded;
        }

        Documents.Excel.Charts.SeriesType IChart.SeriesType { get { return Documents.Excel.Charts.SeriesType.Pie; } }
        ST_Shape? IChart.ST_Shape { get { return null; } }

        List<ISeries> IChart.GetSeries()
        {
            return DMLChartUtils.ToISeriesList(this.Group.Ser);
        }

        /// <summary>
        /// No gap depth or width applies to this element, so both outputs are null.
        /// </summary>
        void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
        {
            depth = null;
            width = null;
        }

        int? IChart.GetHoleSize()
        {
            return null;
        }

        /// <summary>
        /// This element keeps no first slice angle of its own, so the angle is always reported as
        /// null.
        /// </summary>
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

        /// <summary>
        /// Null when the group has no varyColors element; otherwise the element is cast to bool.
        /// </summary>
        bool? IChart.GetVaryColors()
        {
            return this.Group.VaryColors != null ? (bool)this.Group.VaryColors : default(bool?);
        }

        /// <summary>
        /// A 3D pie reports no axis ids, so the result is null rather than an empty list.
        /// </summary>
        List<CT_UnsignedInt> IChart.AxisIds { get { return null; } }
    }

    /// <summary>
    /// Model of a 2D pie chart element. It keeps a first slice angle but no hole size, and sends
    /// other children to the shared pie group.
    /// </summary>
    internal class CT_PieChart : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty, IChart
    {
        private CT_FirstSliceAng firstSliceAngField;
        private System.Collections.Generic.List<CT_Extension> extLstField;
        private EG_PieChartShared _group;
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the CT_PieChart class.
        /// </summary>
        public CT_PieChart()
        {
        }
        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// Gets or sets the FirstSliceAng.
        /// </summary>
        public CT_FirstSliceAng FirstSliceAng
        {
            get
            {
                return this.firstSliceAngField;
            }
            set
            {
                this.firstSliceAngField = value;
            }
        }
        /// <summary>
        /// Gets or sets the ExtLst.
        /// </summary>
        public System.Collections.Generic.List<CT_Extension> ExtLst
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
        /// <summary>
        /// Gets the Group.
        /// </summary>
        public EG_PieChartShared Group
        {
            get
            {
                if (this._group == null)
                    this._group = new EG_PieChartShared();

                return this._group;
            }
        }
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Applies a specific property value by ID.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            // firstSliceAng and extLst replace their fields. Other ids reach the group only when
            // it reports owning them.
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CT_PieChart_firstSliceAng: // c:firstSliceAng
                    this.FirstSliceAng = value as CT_FirstSliceAng;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CT_PieChart_extLst: // c:extLst
                    this.ExtLst = value as CT_ExtensionList;
                    break;
                default: //If the element didn't match set these properties.
                    if (this.Group.HasProperty(propId))
                    {
                        this.Group.SetProperty(propId, value);
                        break;
                    }

                    break;

            }
        }
        #endregion Public Methods

        public override string ToString()
        {
            var type = this.GetType();
            return type != null ? type.Name : base.ToString();
        }

        /// <summary>
        /// Only the first series counts. For example, an explosion val of 10 on that series gives
        /// PieExploded, and val 0 or no series gives Pie.
        /// </summary>
        Documents.Excel.Charts.ChartType IChart.GetChartType(CT_ChartSpace chartSpace, ISeries ser)
        {
            var ser0 = this.Group.Ser.Count > 0 ? this.Group.Ser[0] : null;
            var explosion = ser0 != null ? ser0.Explosion : null;

            return explosion == null || explosion.Val == 0 ? Infragistics.Documents.Excel.Charts.ChartType.Pie : Infragistics.Documents.Excel.Charts.ChartType.PieExploded;
        }

        Documents.Excel.Charts.SeriesType IChart.SeriesType { get { return Documents.Excel.Charts.SeriesType.Pie; } }
        ST_Shape? IChart.ST_Shape { get { return null; } }

        List<ISeries> IChart.GetSeries()
        {
            return DMLChartUtils.ToISeriesList(this.Group.Ser);
        }

        /// <summary>
        /// A plain pie has no hole, so the hole size is always null.
        /// </summary>
        int? IChart.GetHoleSize()
        {
            return null;
        }

        int? IChart.GetFirstSliceAngle()
        {
            // The angle widens to int, for example 90 gives 90. It is null when no firstSliceAng
            // element was read.
            return this.FirstSliceAng != null ? (int)this.FirstSliceAng.Val : default(int?);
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
            return this.Group.VaryColors != null ? (bool)this.Group.VaryColors : default(bool?);
        }

        void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
        {
            depth = null;
            width = null;
        }

        /// <summary>
        /// A pie chart has no axes, so null is returned.
        /// </summary>
        List<CT_UnsignedInt> IChart.AxisIds { get { return null; } }
    }

    /// <summary>
    /// Model of one scatter series. Marker, labels, trend lines, error bars, X and Y data and
    /// smoothing are stored here, and the rest goes to the shared series group. As an ISeries, the
    /// X values act as the axis data source and the Y values as the numeric one.
    /// </summary>
    internal class CT_ScatterSer : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty, ISeries
    {
        private CT_Marker_Chart markerField;
        private System.Collections.Generic.List<CT_DPt> dPtField;
        private CT_DLbls dLblsField;
        private System.Collections.Generic.List<CT_Trendline> trendlineField;
        private System.Collections.Generic.List<CT_ErrBars> errBarsField;
        /// <summary>
        /// X values use the axis data source type, which is why CT_AxDataSource returns this field.
        /// </summary>
        private CT_AxDataSource xValField;
        /// <summary>
        /// Y values are the series' numbers, and CT_NumDataSource returns this field.
        /// </summary>
        private CT_NumDataSource yValField;
        private CT_Boolean smoothField;
        private System.Collections.Generic.List<CT_Extension> extLstField;
        /// <summary>
        /// Created on first access by the Group getter. Index, SharedProps and IsExplicitlyNoFill
        /// all read from it.
        /// </summary>
        private EG_SerShared _group;
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the CT_ScatterSer class.
        /// </summary>
        public CT_ScatterSer()
        {
        }
        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// Gets or sets the Marker.
        /// </summary>
        public CT_Marker_Chart Marker
        {
            get
            {
                return this.markerField;
            }
            set
            {
                this.markerField = value;
            }
        }
        /// <summary>
        /// Gets or sets the DPt.
        /// </summary>
        public System.Collections.Generic.List<CT_DPt> DPt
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
        /// <summary>
        /// Gets or sets the DLbls.
        /// </summary>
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
        /// <summary>
        /// Gets or sets the Trendline.
        /// </summary>
        public System.Collections.Generic.List<CT_Trendline> Trendline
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
        /// <summary>
        /// Gets or sets the ErrBars.
        /// </summary>
        public System.Collections.Generic.List<CT_ErrBars> ErrBars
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
        /// <summary>
        /// Gets or sets the XVal.
        /// </summary>
        public CT_AxDataSource XVal
        {
            get
            {
                return this.xValField;
            }
            set
            {
                this.xValField = value;
            }
        }
        /// <summary>
        /// Gets or sets the YVal.
        /// </summary>
        public CT_NumDataSource YVal
        {
            get
            {
                return this.yValField;
            }
            set
            {
                this.yValField = value;
            }
        }
        /// <summary>
        /// Gets or sets the Smooth.
        /// </summary>
        public CT_Boolean Smooth
        {
            get
            {
                return this.smoothField;
            }
            set
            {
                this.smoothField = value;
            }
        }
        /// <summary>
        /// Gets or sets the ExtLst.
        /// </summary>
        public System.Collections.Generic.List<CT_Extension> ExtLst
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
        /// <summary>
        /// Gets the Group.
        /// </summary>
        public EG_SerShared Group
        {
            get
            {
                if (this._group == null)
                    this._group = new EG_SerShared();

                return this._group;
            }
        }
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Applies a specific property value by ID.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            // Single children replace their fields, while dPt, trendline and errBars are appended
            // in document order. Unhandled ids reach the series group only when it reports owning
            // them.
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CT_ScatterSer_marker: // c:marker
                    this.Marker = value as CT_Marker_Chart;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CT_ScatterSer_dPt: // c:dPt
                    // Appends without creating the list, so DPt must be assigned before the first
                    // data point arrives.
                    this.DPt.Add(value as CT_DPt);
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CT_ScatterSer_dLbls: // c:dLbls
                    this.DLbls = value as CT_DLbls;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CT_ScatterSer_trendline: // c:trendline
                    // Appends in document order. GetTrendlines returns this same list.
                    this.Trendline.Add(value as CT_Trendline);
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CT_ScatterSer_errBars: // c:errBars
                    // Appends in document order. Only the first entry is exposed through
                    // ISeries.CT_ErrBars.
                    this.ErrBars.Add(value as CT_ErrBars);
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CT_ScatterSer_xVal: // c:xVal
                    this.XVal = value as CT_AxDataSource;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CT_ScatterSer_yVal: // c:yVal
                    this.YVal = value as CT_NumDataSource;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CT_ScatterSer_smooth: // c:smooth
                    this.Smooth = value as CT_Boolean;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CT_ScatterSer_extLst: // c:extLst
                    // Stores the whole extension list. GetDLbls later casts ExtLst back to
                    // CT_ExtensionList to look up the data labels range extension.
                    this.ExtLst = value as CT_ExtensionList;
                    break;
                default: //If the element didn't match set these properties.
                    if (this.Group.HasProperty(propId))
                    {
                        this.Group.SetProperty(propId, value);
                        break;
                    }

                    break;

            }
        }
        #endregion Public Methods

        public override string ToString()
        {
            var type = this.GetType();
            return type != null ? type.Name : base.ToString();
        }

        /// <summary>
        /// The chart element that owns this series. GetSeriesChartType dereferences it for combo
        /// parents, so it must be set before that call.
        /// </summary>
        internal IChart ParentChart { get; set; }

        IChart ISeries.Chart { get { return ParentChart; } }

        /// <summary>
        /// Scatter series always report the Scatter series type, whatever chart contains them.
        /// </summary>
        Documents.Excel.Charts.SeriesType ISeries.SeriesType { get { return Documents.Excel.Charts.SeriesType.Scatter; } }
        EG_SerShared ISeries.SharedProps { get { return Group; } }

        /// <summary>
        /// Scatter series have no bubble sizes, so the result is null.
        /// </summary>
        Documents.Excel.Charts.SeriesValues ISeries.GetBubbleSizes(Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            return null;
        }

        /// <summary>
        /// Only the first error bar set is exposed. The result is null when the list is unset or
        /// empty.
        /// </summary>
        CT_ErrBars ISeries.CT_ErrBars { get { return this.ErrBars != null && this.ErrBars.Count > 0 ? this.ErrBars[0] : null; } }
        /// <summary>
        /// A scatter series never inverts its fill for negative values, so this is always false.
        /// </summary>
        bool ISeries.InvertIfNegativeValue { get { return false; } }

        CT_NumDataSource ISeries.CT_NumDataSource { get { return this.YVal; } }
        CT_AxDataSource ISeries.CT_AxDataSource { get { return this.XVal; } }
        CT_Marker_Chart ISeries.CT_Marker { get { return this.Marker; } }
        /// <summary>
        /// No picture options are kept for a scatter series, so null is returned.
        /// </summary>
        CT_PictureOptions ISeries.CT_PictureOptions { get { return null; } }

        /// <summary>
        /// Scatter series have no explosion, so null is returned.
        /// </summary>
        CT_UnsignedInt ISeries.GetExplosion()
        {
            return null;
        }

        /// <summary>
        /// Returns the smooth element itself, or null when none was read, leaving the conversion to
        /// a bool to the caller.
        /// </summary>
        CT_Boolean ISeries.GetSmooth()
        {
            return this.Smooth;
        }

        /// <summary>
        /// The index comes from the shared group's idx value cast to int, so the group's Idx must
        /// be present when this is read.
        /// </summary>
        int ISeries.Index { get { return (int)this.Group.Idx.Val; } }

        List<CT_Trendline> ISeries.GetTrendlines()
        {
            return this.Trendline;
        }

        CT_DLbls ISeries.GetDLbls(out CT_Extension_DataLabelsRange dataLabelsRangeExtension)
        {
            // Looks for a data labels range extension in the series' extension list. The labels
            // themselves come back as the return value.
            dataLabelsRangeExtension = CT_Extension_DataLabelsRange.GetDataLabelsRangeExtension((CT_ExtensionList)this.ExtLst);
            return this.DLbls;
        }

        List<CT_DPt> ISeries.GetDataPoints()
        {
            return this.DPt;
        }

        /// <summary>
        /// Whether the fill is explicitly none is decided by DMLChartUtils from the shared group's
        /// data.
        /// </summary>
        bool ISeries.IsExplicitlyNoFill { get { return DMLChartUtils.IsExplicitlyNoFill(Group); } }
        /// <summary>
        /// Scatter series are never 3D bubbles, so this is always false.
        /// </summary>
        bool ISeries.IsBubble3D { get { return false; } }

        /// <summary>
        /// Three cases. Under a Combo parent, the owning chart is asked for its own type. Under a
        /// parent type marked special, the series type is mapped straight to a chart type.
        /// Otherwise the series takes the parent's type unchanged.
        /// </summary>
        Documents.Excel.Charts.ChartType ISeries.GetSeriesChartType(Documents.Excel.Charts.ChartType parentChartType, Documents.Excel.Charts.SeriesType seriesType)
        {
            if (parentChartType == Documents.Excel.Charts.ChartType.Combo)
            {
                // Passes null for chartSpace. For example, a CT_BarChart parent then skips its
                // stock-chart check and answers from its grouping and direction alone.
                return ParentChart.GetChartType(null, this);
            }
            if (WorksheetChart.HasSpecialSeriesType(parentChartType))
            {
                return WorksheetChart.ToChartType(seriesType);
            }

            return parentChartType;
        }
    }
    /// <summary>
    /// Wraps the scatter style enum. Unlike the numeric holders, it converts val through the
    /// namespace definition's enum string helpers rather than number parsing.
    /// </summary>
    internal class CT_ScatterStyle
    {
        internal const ST_ScatterStyle DefaultVal = ST_ScatterStyle.marker;
        private ST_ScatterStyle valField;
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the CT_ScatterStyle class.
        /// </summary>
        public CT_ScatterStyle()
        {
        }
        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// Gets or sets the Val.
        /// </summary>
        public ST_ScatterStyle Val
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
        #endregion Public Properties

        #region Internal Methods
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out ST_ScatterStyle val)
        {
            // When the val attribute is absent, the result is DefaultVal (marker). An unrecognised
            // string also gives DefaultVal through the fallback argument.
            val = DefaultVal; // Default values
            string localName;
            // Only val is used. If it appears twice the later one wins, and other attributes are
            // ignored.
            foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                localName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (localName)
                {
                    case "val":
                        // The enum is parsed from its attribute string form, and DefaultVal is the
                        // fallback for values that cannot be matched.
                        val = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ScatterStyle>(attribute.Value, DefaultVal);
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the named element in the "c" prefix and writes val even when it is the default
        /// marker style. The element is not ended here.
        /// </summary>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, ST_ScatterStyle val)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            string attrValue = null;
            string attrName = null;
            attrName = "val";
            // The enum is turned into its attribute string by the same definition base whose
            // ParseAttributeEnumValue reads it back in Read.
            attrValue = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString(val);
            partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
        }
        #endregion Internal Methods

        /// <summary>
        /// Returns the runtime type name, as the other classes in this file do.
        /// </summary>
        public override string ToString()
        {
            var type = this.GetType();
            return type != null ? type.Name : base.ToString();
        }
    }}
