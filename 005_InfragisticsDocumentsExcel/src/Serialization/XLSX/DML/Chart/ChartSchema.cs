/*
 * These classes hold parsed chart XML elements (data labels, band and pivot formats, the plot
 * area, multi-level string data) plus two chart extension elements. While reading, each parsed
 * child arrives through SetProperty with an ElementPropertyIds value, and the receiving class puts
 * it in a property, a list or a nested group object. Ids a class does not handle are dropped,
 * because no switch here throws. The two extension classes are built by TryCreate when an
 * extension URI matches, are found again through lookup helpers that scan an extension list, and
 * write their own XML in Save. Several collections are created lazily on first read, so reading
 * them never yields null.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{

    using Infragistics.Documents.Excel.Serialization.XLSX.DML;

    using System.Collections.Generic;
    using System;
    using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart2012;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.Excel;

    /// <summary>
    /// Collects band format entries for a chart. It keeps no other state.
    /// </summary>
    internal class CT_BandFmts : ISupportSetProperty
    {
        /// <summary>
        /// Unlike the lazily built lists elsewhere here, this list is never created by the class
        /// itself.
        /// </summary>
        List<CT_BandFmt> bandFmtField;

        public CT_BandFmts()
        {
        }

        public List<CT_BandFmt> BandFmt { get => bandFmtField; set => bandFmtField = value; }

        /// <summary>
        /// Only BandFormat values are taken; every other id is ignored. BandFmt is not created on
        /// demand, so a list must be assigned before the first BandFormat value arrives. A value of
        /// another type is added as null, because "as" yields null.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (propId == ElementPropertyIds.BandFormat)
                BandFmt.Add(value as CT_BandFmt);
        }

        /// <summary>
        /// Returns the runtime type name, so a CT_BandFmts instance prints as "CT_BandFmts" and a
        /// subclass prints as its own name. The other ToString overrides below work the same way.
        /// </summary>
        public override string ToString()
        {
            Type t = GetType();

            if (t == null)
            {
                return base.ToString();
            }

            return t.Name;
        }
    }

    /// <summary>
    /// Collects pivot format entries. Implicit conversions let code pass it where a plain
    /// List&lt;CT_PivotFmt&gt; is expected, and the other way round.
    /// </summary>
    internal class CT_PivotFmts : ISupportSetProperty
    {
        List<CT_PivotFmt> pivotFmtField;

        public CT_PivotFmts()
        {
        }

        public List<CT_PivotFmt> PivotFmt { get => pivotFmtField; set => pivotFmtField = value; }

        /// <summary>
        /// Only PivotFmt ids are appended; other ids are ignored. As with band formats, a list has
        /// to be in place first.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (propId == ElementPropertyIds.PivotFmt)
                PivotFmt.Add(value as CT_PivotFmt);
        }

        public override string ToString()
        {
            Type t = GetType();

            if (t == null)
            {
                return base.ToString();
            }

            return t.Name;
        }

        /// <summary>
        /// Hands out the wrapped list itself rather than a copy, so changes to the result show up
        /// in the wrapper. A null wrapper converts to null.
        /// </summary>
        public static implicit operator List<CT_PivotFmt>(CT_PivotFmts instance)
        {
            if (instance == null)
            {
                return null;
            }
            return instance.PivotFmt;
        }

        /// <summary>
        /// Wraps the given list by reference. A null list gives a wrapper whose PivotFmt is null.
        /// </summary>
        public static implicit operator CT_PivotFmts(List<CT_PivotFmt> value)
        {
            CT_PivotFmts ctpivotFmts = new CT_PivotFmts();
            // Assigning the field directly means later SetProperty calls add into the caller's own
            // list.
            ctpivotFmts.pivotFmtField = value;
            return ctpivotFmts;
        }
    }

    /// <summary>
    /// Data label settings for a whole series or chart. It holds the delete flag, per-point label
    /// overrides in DLbl, an extension list, and all shared label settings in Group.
    /// </summary>
    internal class CT_DLbls : ISupportSetProperty
    {
        public CT_DLbls()
        {
        }

        public CT_Boolean Delete { get; set; }

        /// <summary>
        /// Created on first read, so callers can add without a null check. Labels keep their
        /// document order.
        /// </summary>
        public List<CT_DLbl> DLbl
        {
            get
            {
                if (dLblField == null)
                {
                    dLblField = new List<CT_DLbl>();
                }
                return dLblField;
            }
        }

        public CT_ExtensionList ExtLst { get; set; }

        List<CT_DLbl> dLblField;

        /// <summary>
        /// Created on first read. Reading Group, even only to call HasProperty, creates an empty
        /// Group_DLbls.
        /// </summary>
        public Group_DLbls Group
        {
            get
            {
                if (_group == null)
                {
                    _group = new Group_DLbls();
                }

                return _group;
            }
        }

        Group_DLbls _group;

        /// <summary>
        /// Handles Deleted, DLable and ExtensionList directly; any other id goes to Group. A
        /// repeated Deleted or ExtensionList replaces the earlier value, while each DLable is
        /// appended.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch(propId)
            {
                case ElementPropertyIds.Deleted:
                    Delete = value as CT_Boolean;
                    break;
                case ElementPropertyIds.DLable:
                    DLbl.Add(value as CT_DLbl);
                    break;
                case ElementPropertyIds.ExtensionList:
                    ExtLst = value as CT_ExtensionList;
                    break;
                // Ids that Group_DLbls does not declare through HasProperty are dropped silently
                // and never passed to Group.SetProperty.
                default:
                    if (Group.HasProperty(propId))
                        Group.SetProperty(propId, value);  
                    break;
            }
        }

        public override string ToString()
        {
            Type t = GetType();

            if (t == null)
            {
                return base.ToString();
            }

            return t.Name;
        }

        /// <summary>
        /// Returns the first data-labels extension in the list, or null when extLst is null or
        /// holds none. For example, for a list holding a range extension and then a data-labels
        /// extension, the first pass sets ext to null, the second sets it to that extension and the
        /// loop stops.
        /// </summary>
        internal static CT_Extension_DataLabels GetExtension(CT_ExtensionList extLst)
        {
            CT_Extension_DataLabels ext = null;
            if (extLst != null)
            {
                foreach(CT_Extension item in extLst.List)
                {
                    // ext is overwritten on every pass, so when no item matches, the last "as"
                    // leaves it null rather than pointing at an unrelated extension.
                    ext = item as CT_Extension_DataLabels;
                    if (ext != null)
                    {
                        break;
                    }
                }
            }
            return ext;
        }
    }

    /// <summary>
    /// A single data label override for one point, found by Idx. Everything beyond index, delete
    /// flag and extensions lives in Group.
    /// </summary>
    internal class CT_DLbl : ISupportSetProperty
    {
        public CT_DLbl()
        {
            // The extension list starts empty, so code that reads ExtLst before any extension is
            // parsed gets an empty list, not null.
            this.ExtLst = new List<CT_Extension>();
        }
        public CT_UnsignedInt Idx { get; set; }

        public CT_Boolean Delete { get; set; }

        public List<CT_Extension> ExtLst { get; set; }

        Group_DLbl _group;

        public Group_DLbl Group
        {
            get
            {
                if (_group == null)
                {
                    _group = new Group_DLbl();
                }

                return _group;
            }
        }

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Index:
                    this.Idx = value as CT_UnsignedInt;
                    break;
                case ElementPropertyIds.Deleted:
                    Delete = value as CT_Boolean;
                    break;
                case ElementPropertyIds.ExtensionList:
                    // Converts the parsed CT_ExtensionList into a plain list and replaces the
                    // empty list the constructor made.
                    ExtLst = (List<CT_Extension>)(value as CT_ExtensionList);
                        break;
                // Unlike CT_DLbls, no HasProperty check is made, so every other id is passed to
                // Group_DLbl to handle or ignore.
                default:
                    Group.SetProperty(propId, value);
                    break;
            }
        }

        public override string ToString()
        {
            Type t = GetType();

            if (t == null)
            {
                return base.ToString();
            }

            return t.Name;
        }
    }

    /// <summary>
    /// The plot area of a chart: its layout, the chart-type groups it holds, axes, data table,
    /// shape properties and extensions. A few chart types have extra numbered slots so that a plot
    /// area combining several groups of the same type can keep more than one.
    /// </summary>
    internal class CT_PlotArea : ISupportSetProperty
    {
        public CT_Layout Layout { get; set; }

        public CT_AreaChart AreaChart { get; set; }

        public CT_Area3DChart Area3DChart { get; set; }

        public CT_LineChart LineChart { get; set; }

        public CT_Line3DChart Line3DChart { get; set; }

        public CT_StockChart StockChart { get; set; }

        public CT_RadarChart RadarChart { get; set; }

        public CT_ScatterChart ScatterChart { get; set; }

        public CT_PieChart PieChart { get; set; }

        public CT_Pie3DChart Pie3DChart { get; set; }

        public CT_DoughnutChart DoughnutChart { get; set; }

        public CT_BarChart BarChart { get; set; }

        public CT_Bar3DChart Bar3DChart { get; set; }

        public CT_OfPieChart OfPieChart { get; set; }

        public CT_SurfaceChart SurfaceChart { get; set; }

        public CT_Surface3DChart Surface3DChart { get; set; }

        public CT_BubbleChart BubbleChart { get; set; }

        /// <summary>
        /// The numbered properties are the overflow slots that SetProperty fills, in order, once
        /// the first slot of the same type is taken.
        /// </summary>
        public CT_AreaChart AreaChart2 { get; set; }

        public CT_LineChart LineChart2 { get; set; }

        public CT_RadarChart RadarChart2 { get; set; }

        public CT_RadarChart RadarChart3 { get; set; }

        public CT_RadarChart RadarChart4 { get; set; }

        public CT_ScatterChart ScatterChart2 { get; set; }

        public CT_ScatterChart ScatterChart3 { get; set; }

        public CT_ScatterChart ScatterChart4 { get; set; }

        public CT_BarChart BarChart2 { get; set; }

        public CT_PieChart PieChart2 { get; set; }

        public CT_DoughnutChart DoughnutChart2 { get; set; }

        public CT_OfPieChart OfPieChart2 { get; set; }

        /// <summary>
        /// Created on first read with room for four axes. It grows past that if more axes are
        /// parsed.
        /// </summary>
        public List<IAxis> Axes
        {
            get
            {
                if (axes == null)
                {
                    axes = new List<IAxis>(4);
                }

                return axes;
            }
        }

        /// <summary>
        /// Created on first read. SetProperty here does not add to it; parsed chart groups go into
        /// the typed properties instead.
        /// </summary>
        public List<IChart> Charts
        {
            get
            {
                if (charts == null)
                {
                    charts = new List<IChart>();
                }

                return charts;
            }
        }

        List<IAxis> axes;

        List<IChart> charts;

        public CT_DTable DTable { get; set; }

        public CT_ShapeProperties_DML SpPr { get; set; }

        public CT_ExtensionList ExtLst { get; set; }

        /// <summary>
        /// Places each parsed child by id. Types that have numbered slots fill the first empty slot
        /// in order, and extra values past the last slot are dropped. Types with one slot keep the
        /// last value seen. Ids not listed are ignored. This is an explicit interface method, so it
        /// can only be called through ISupportSetProperty.
        /// </summary>
        void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
        {
            switch(propId)
            {
                case ElementPropertyIds.Layout:
                    this.Layout = value as CT_Layout;
                    break;
                case ElementPropertyIds.AreaChart:
                    // Two slots: the first area chart goes to AreaChart, the second to AreaChart2,
                    // and a third is discarded because both are taken. Line, pie, doughnut, bar
                    // and of-pie charts below follow the same two-slot rule.
                    if (this.AreaChart != null)
                    {
                        if (this.AreaChart2 == null)
                        {
                            this.AreaChart2 = value as CT_AreaChart;
                        }
                    }
                    else
                    {
                        this.AreaChart = value as CT_AreaChart;
                    }
                        break;
                case ElementPropertyIds.Area3DChart:
                    // Single-slot types such as this one are simply overwritten, so a second 3D
                    // area chart replaces the first.
                    this.Area3DChart = value as CT_Area3DChart;
                    break;
                case ElementPropertyIds.LineChart:
                    if (this.LineChart != null)
                    {
                        if (this.LineChart2 == null)
                        {
                            this.LineChart2 = value as CT_LineChart;
                        }
                    }
                    else
                    {
                        this.LineChart = value as CT_LineChart;
                    }
                    break;
                case ElementPropertyIds.Line3DChart:
                    this.Line3DChart = value as CT_Line3DChart;
                    break;
                case ElementPropertyIds.StockChart:
                    this.StockChart = value as CT_StockChart;
                    break;
                // Four slots filled in order. The first radar chart goes to RadarChart, the second
                // to RadarChart2, the third to RadarChart3 and the fourth to RadarChart4. A fifth
                // finds all four set and is discarded.
                case ElementPropertyIds.RadarChart:
                    if (this.RadarChart != null)
                    {
                        if (this.RadarChart2 != null)
                        {
                            if (this.RadarChart3 == null)
                            {
                                this.RadarChart3 = value as CT_RadarChart;
                            }
                            else if (this.RadarChart4 == null)
                            {
                                this.RadarChart4 = value as CT_RadarChart;
                            }
                        }
                        else
                        {
                            this.RadarChart2 = value as CT_RadarChart;
                        }
                    }
                    else
                    {
                        this.RadarChart = value as CT_RadarChart;
                    }
                    break;
                // Same four-slot order as the radar charts: ScatterChart, then ScatterChart2,
                // ScatterChart3 and ScatterChart4, with any further scatter chart discarded.
                case ElementPropertyIds.ScatterChart:
                    if (this.ScatterChart != null)
                    {
                        if (this.ScatterChart2 != null)
                        {
                            if (this.ScatterChart3 == null)
                            {
                                this.ScatterChart3 = value as CT_ScatterChart;
                            }
                            else if (this.ScatterChart4 == null)
                            {
                                this.ScatterChart4 = value as CT_ScatterChart;
                            }
                        }
                        else
                        {
                            this.ScatterChart2 = value as CT_ScatterChart;
                        }
                    }
                    else
                    {
                        this.ScatterChart = value as CT_ScatterChart;
                    }
                    break;
                case ElementPropertyIds.PieChart:
                    if (this.PieChart != null)
                    {
                        if (this.PieChart2 == null)
                        {
                            this.PieChart2 = value as CT_PieChart;
                        }
                    }
                    else
                    {
                        this.PieChart = value as CT_PieChart;
                    }
                        break;
                case ElementPropertyIds.Pie3DChart:
                    this.Pie3DChart = value as CT_Pie3DChart;
                    break;
                case ElementPropertyIds.DoughnutChart:
                    if (this.DoughnutChart != null)
                    {
                        if (this.DoughnutChart2 == null)
                        {
                            this.DoughnutChart2 = value as CT_DoughnutChart;
                        }
                    }
                    else
                    {
                        this.DoughnutChart = value as CT_DoughnutChart;
                    }
                    break;
                case ElementPropertyIds.BarChart:
                    if (this.BarChart != null)
                    {
                        if (this.BarChart2 == null)
                        {
                            this.BarChart2 = value as CT_BarChart;
                        }
                    }
                    else
                    {
                        this.BarChart = value as CT_BarChart;
                    }
                        break;
                case ElementPropertyIds.Bar3DChart:
                    this.Bar3DChart = value as CT_Bar3DChart;
                    break;
                case ElementPropertyIds.OfPieChart:
                    if (this.OfPieChart != null)
                    {
                        if (this.OfPieChart2 == null)
                        {
                            this.OfPieChart2 = value as CT_OfPieChart;
                        }
                    }
                    else
                    {
                        this.OfPieChart = value as CT_OfPieChart;
                    }
                    break;
                case ElementPropertyIds.SurfaceChart:
                    this.SurfaceChart = value as CT_SurfaceChart;
                    break;
                case ElementPropertyIds.Surface3DChart:
                    this.Surface3DChart = value as CT_Surface3DChart;
                    break;
                case ElementPropertyIds.BubbleChart:
                    this.BubbleChart = value as CT_BubbleChart;
                    break;
                // Every axis kind is appended to Axes in document order, so the list mixes value,
                // category, date and series axes. The index of an axis reflects parse order, not
                // its kind.
                case ElementPropertyIds.ValueAxis:
                    this.Axes.Add((IAxis)(value as CT_ValAx));
                    break;
                case ElementPropertyIds.CategoryAxis:
                    this.Axes.Add((IAxis)(value as CT_CatAx));
                    break;
                case ElementPropertyIds.DateAxis:
                    this.Axes.Add((IAxis)(value as CT_DateAx));
                    break;
                case ElementPropertyIds.SeriesAxis:
                    this.Axes.Add((IAxis)(value as CT_SerAx));
                    break;
                case ElementPropertyIds.DataTable:
                    this.DTable = value as CT_DTable;
                    break;
                case ElementPropertyIds.ShapeProperties:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;
                case ElementPropertyIds.ExtensionList:
                    this.ExtLst = value as CT_ExtensionList;
                    break;
            }
        }

        public override string ToString()
        {
            Type t = GetType();

            if (t == null)
            {
                return base.ToString();
            }

            return t.Name;
        }
    }

    /// <summary>
    /// String data for categories that have several label levels. PtCount holds the declared point
    /// count, and each level holds its own points.
    /// </summary>
    internal class CT_MultiLvlStrData : ISupportSetProperty
    {
        public CT_UnsignedInt PtCount { get; set; }

        public List<CT_Lvl> Lvl
        {
            get
            {
                if (_lvl == null)
                {
                    _lvl = new List<CT_Lvl>();
                }

                return _lvl;
            }
        }
        List<CT_Lvl> _lvl;

        public CT_ExtensionList ExtLst { get; set; }


        /// <summary>
        /// Levels are appended in arrival order, so Lvl[0] is the first level in the document.
        /// Repeated PointCount or ExtensionList values replace earlier ones.
        /// </summary>
        void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
        {
            switch(propId)
            {
                case ElementPropertyIds.Lvl:
                    var lvl = value as CT_Lvl;
                    this.Lvl.Add(lvl);
                    break;
                case ElementPropertyIds.ExtensionList:
                    ExtLst = value as CT_ExtensionList;
                    break;
                case ElementPropertyIds.PointCount:
                    PtCount = value as CT_UnsignedInt;
                    break;
            }
        }
    }

    /// <summary>
    /// A chart extension carrying extra data label settings: leader line visibility and format,
    /// whether labels show a cell range, and label layout. It is recognised by its fixed URI and
    /// written back by Save.
    /// </summary>
    internal class CT_Extension_DataLabels : CT_Extension, ISupportSetProperty
    {
        public const string ExtensionUri = @"{CE6537A1-D6FC-4f65-9D91-7224C49458BB}";

        /// <summary>
        /// Matching ignores case under the invariant culture. The new instance keeps the caller's
        /// uri string as given, so its casing is preserved on save. A non-matching uri returns null
        /// so the caller can try another extension type.
        /// </summary>
        public static CT_Extension_DataLabels TryCreate(string uri)
        {
            if (String.Equals(uri, CT_Extension_DataLabels.ExtensionUri, StringComparison.InvariantCultureIgnoreCase))
            {
                return new CT_Extension_DataLabels()
                {
                    Uri = uri
                };
            }
            return null;
        }

        void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {                
                // The XclnShowLegendKey id fills ShowDataLabelsRange, not a legend-key property.
                // Tx and SpPr are stored here but are not written by Save.
                case ElementPropertyIds.XclnShowLegendKey:
                    ShowDataLabelsRange = value as CT_Boolean;
                    break;
                case ElementPropertyIds.GShowLeaderLines:
                    ShowLeaderLines = value as CT_Boolean;
                    break;
                case ElementPropertyIds.GLeaderLines:
                    LeaderLines = value as CT_ChartLines;
                    break;
                case ElementPropertyIds.ShapeProperties:
                    SpPr = value as CT_ShapeProperties_DML;
                    break;
                case ElementPropertyIds.Text:
                    Tx = value as CT_Tx;
                    break;
                case ElementPropertyIds.Layout:
                    Layout = value as CT_Layout;
                    break;
            }
        }

        public CT_Boolean ShowLeaderLines { get; set; }

        public CT_Boolean ShowDataLabelsRange { get; set; }

        public CT_ChartLines LeaderLines { get; set; }

        public CT_ShapeProperties_DML SpPr { get; set; }

        public CT_Tx Tx { get; set; }

        public CT_Layout Layout { get; set; }

        /// <summary>
        /// Writes the extension's content after CT_Extension.Write has started it and the 2012
        /// chart namespace has been declared. The layout element comes first, then leader lines
        /// (collection-level labels only), then the range flag. The final WriteEndElement has no
        /// matching start in this method, so it closes the element begun by CT_Extension.Write.
        /// </summary>
        public override void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, Type context)
        {
            string uri = "http://purl.oclc.org/ooxml/drawingml/chart/ext";
            CT_Extension.Write(partManager, uri, ExtensionUri);
            writer.WriteNamespaceDeclaration(DrawingMLChart2012.Instance, false);
            // Leader line elements are written only when the extension belongs to a CT_DLbls
            // collection, not to a single data label.
            bool ctDlbls = context == typeof(CT_DLbls);
            // The layout element is always written, even when there is no manual layout, and it
            // ends up empty in that case.
            writer.WriteStartElement("http://schemas.microsoft.com/office/drawing/2012/chart/layout", "c15");
            {
                if (Layout != null)
                {
                    if (Layout.ManualLayout != null)
                    {
                        DMLChartExtensions.Save(Layout.ManualLayout, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/manualLayout");
                    }
                }
            }
            writer.WriteEndElement();
            // When the context is CT_DLbls, showLeaderLines is written if leader line formatting
            // exists or the flag is true. With formatting present and the flag false,
            // showLeaderLines is still written, with a false value, followed by the formatting.
            if (ctDlbls)
            {
                if (LeaderLines != null || (bool)ShowLeaderLines)
                {
                    var showLeaderLines = new CT_Boolean(ElementNamespaceContext.Chart);
                    // Copies the parsed flag into a new CT_Boolean rather than saving the parsed
                    // object, so the element is written under the chart context namespace with the
                    // c15 prefix.
                    showLeaderLines.Val = (bool)ShowLeaderLines; 
                    showLeaderLines.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chart/showLeaderLines", "c15");
                    if (LeaderLines != null)
                    {
                        DMLChartExtensions.Save(LeaderLines, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chart/leaderLines");
                    }
                }
            }
            // showDataLabelsRange is written only when true, and always with the value true. A
            // false flag produces no element.
            if ((bool)ShowDataLabelsRange)
            {
                var showRange = new CT_Boolean(ElementNamespaceContext.Chart);
                showRange.Val = true;
                showRange.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chart/showDataLabelsRange", "c15");
            }
            // Closes the extension element; the layout element was already closed above.
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// A chart extension that links series data labels to a cell range through DataLabelsRange. It
    /// is recognised by its fixed URI.
    /// </summary>
    internal class CT_Extension_DataLabelsRange : CT_Extension, ISupportSetProperty
    {
        public const string ExtensionUri = @"{02D57815-91ED-43cb-92C2-25804820EDAC}";
        
        /// <summary>
        /// Same matching rule as the data-labels extension: case-insensitive and culture-invariant,
        /// returning null on a miss.
        /// </summary>
        public static CT_Extension_DataLabelsRange TryCreate(string uri)
        {
            if (String.Equals(uri, CT_Extension_DataLabelsRange.ExtensionUri, StringComparison.InvariantCultureIgnoreCase))
            {
                return new CT_Extension_DataLabelsRange()
                {
                    Uri = uri
                };
            }
            return null;
        }

        void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.DataLabelsRange:
                    DataLabelsRange = value as CT_SeriesDataLabelsRange;
                    break;
            }
        }
        
        public CT_SeriesDataLabelsRange DataLabelsRange { get; set; }

        /// <summary>
        /// Returns the first range extension in the list. It returns null for a null list, a null
        /// inner list, an empty list or a list without one.
        /// </summary>
        public static CT_Extension_DataLabelsRange GetDataLabelsRangeExtension(CT_ExtensionList extLst)
        {
            if (extLst == null || extLst.List == null || extLst.List.Count == 0)
            {
                return null;
            }

            CT_Extension_DataLabelsRange ext = null;

            foreach (CT_Extension item in extLst.List)
            {
                ext = item as CT_Extension_DataLabelsRange;
                if (ext != null)
                {
                    break;
                }
            }
            return ext;
        }

        /// <summary>
        /// Writes the extension start through CT_Extension.Write, declares the 2012 chart
        /// namespace, and writes the range element when present.
        /// </summary>
        public override void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, Type context)
        {
            string uri = "http://purl.oclc.org/ooxml/drawingml/chart/ext";
            CT_Extension.Write(partManager, uri, ExtensionUri);
            writer.WriteNamespaceDeclaration(DrawingMLChart2012.Instance, false);

            // With no DataLabelsRange, the extension is still written, just with no child element.
            if (DataLabelsRange != null)
            {
                DMLChartExtensions.Save(DataLabelsRange, partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chart/datalabelsRange");
            }

            // Closes the extension element opened by CT_Extension.Write.
            writer.WriteEndElement();
        }
    }
}
