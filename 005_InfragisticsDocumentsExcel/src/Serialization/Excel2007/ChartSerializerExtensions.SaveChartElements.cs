/*
 * Writes the DrawingML chart object model (the CT_* classes) to XML, with one Save extension
 * method per element type. A complex Save opens an element under the name its caller passes,
 * writes each non-null child in a fixed order through that child's own Save with the child's fixed
 * name, and then closes the element. Saving a CT_ChartSpace therefore recurses down through chart,
 * plot area, chart-type groups, series and their parts. A single-value element is handed instead
 * to a static Write on its own type, which gets partManager, and is then closed with
 * writer.WriteEndElement. partManager, saveManager and writer pass unchanged through every level,
 * and the writer's open-element nesting is the only state they share, so each Save must balance
 * its own start with one end.
 */
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal static partial class ChartSerializerExtensions
    {
        /// <summary>
        /// Writes a layout element that can hold only a manual-layout child. Start and end are
        /// unconditional, so a layout with a null ManualLayout is still written, as an empty
        /// element.
        /// </summary>
        public static void Save(this CT_Layout instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            // Child names here and throughout are given as the chart namespace URI followed by the
            // local element name, not as a prefixed name.
            if (instance.ManualLayout != null)
                instance.ManualLayout.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/manualLayout");

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the manual-layout element: first the target, then the four mode children, then
        /// the four position and size values. This order follows the schema sequence for
        /// manualLayout, so a new member must be written at its schema position, not appended at
        /// the end.
        /// </summary>
        public static void Save(this CT_ManualLayout instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.LayoutTarget != null)
                instance.LayoutTarget.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/layoutTarget");

            // Each mode is optional on its own. With only X and Y set, for example, the output
            // holds x and y and no mode element at all.
            if (instance.XMode != null)
                instance.XMode.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/xMode");

            if (instance.YMode != null)
                instance.YMode.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/yMode");

            if (instance.WMode != null)
                instance.WMode.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/wMode");

            if (instance.HMode != null)
                instance.HMode.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/hMode");

            if (instance.X != null)
                instance.X.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/x");

            if (instance.Y != null)
                instance.Y.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/y");

            if (instance.W != null)
                instance.W.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/w");

            if (instance.H != null)
                instance.H.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/h");

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a single-value element by passing the name and Val to the type's static Write on
        /// partManager and then calling writer.WriteEndElement. Every single-value saver below uses
        /// this same two-step pattern, so keep both steps together when adding one.
        /// </summary>
        public static void Save(this CT_LayoutMode instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_LayoutMode.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Single-value saver for the layout target, using the same Write-then-end pattern with the
        /// target's Val.
        /// </summary>
        public static void Save(this CT_LayoutTarget instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_LayoutTarget.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Single-value saver for the language id, passing Val through unchanged.
        /// </summary>
        public static void Save(this CT_TextLanguageID instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_TextLanguageID.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the chart-space root of a chart part. Its children follow in schema order:
        /// date1904, lang, roundedCorners, chart, spPr, txPr.
        /// </summary>
        public static void Save(this CT_ChartSpace instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName, bool writeNamespaceDeclaration = true)
        {
            writer.WriteStartElement(elementName);

            // The declarations must come right after the start element and before any child so
            // that they land on this element. With false they are omitted, and the prefixes must
            // then be declared on an enclosing element for the output to be valid XML.
            if (writeNamespaceDeclaration)
            {
                writer.WriteNamespaceDeclaration(DrawingMLMain.Instance, false);
                writer.WriteNamespaceDeclaration(DrawingMLChart.Instance, false);
            }

            // Date1904, RoundedCorners and the other calls in this file that end with "c" use an
            // overload that takes one more argument than the element-type savers defined here.
            if (instance.Date1904 != null)
                instance.Date1904.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/date1904", "c");

            if (instance.Lang != null)
                instance.Lang.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/lang");

            if (instance.RoundedCorners != null)
                instance.RoundedCorners.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/roundedCorners", "c");

            // The chart child carries the whole chart, and its Save recurses into title, walls,
            // plot area and legend.
            if (instance.Chart != null)
                instance.Chart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/chart");

            if (instance.SpPr != null)
                instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

            if (instance.TxPr != null)
                instance.TxPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/txPr");

            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes the chart element's children in schema order: title and the auto-title flag, then
        /// 3-D view and the floor and walls, then plot area, legend and the display flags. Any
        /// child left null is skipped, so a chart with no title produces no title element and no
        /// placeholder.
        /// </summary>
        public static void Save(this CT_Chart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.Title != null)
                instance.Title.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/title");

            if (instance.AutoTitleDeleted != null)
                instance.AutoTitleDeleted.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/autoTitleDeleted", "c");

            if (instance.View3D != null)
                instance.View3D.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/view3D");

            if (instance.Floor != null)
                instance.Floor.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/floor");

            if (instance.SideWall != null)
                instance.SideWall.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/sideWall");

            if (instance.BackWall != null)
                instance.BackWall.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/backWall");

            // The plot area is written after the 3-D surfaces and before the legend. Moving this
            // call would break the schema sequence.
            if (instance.PlotArea != null)
                instance.PlotArea.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/plotArea");

            if (instance.Legend != null)
                instance.Legend.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/legend");

            if (instance.PlotVisOnly != null)
                instance.PlotVisOnly.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/plotVisOnly", "c");

            // Controls how blank cells are drawn and is written as a single-value element.
            if (instance.DispBlanksAs != null)
                instance.DispBlanksAs.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dispBlanksAs");

            if (instance.ShowDLblsOverMax != null)
                instance.ShowDLblsOverMax.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/showDLblsOverMax", "c");

            writer.WriteEndElement();
        }
        /// <summary>
        /// Single-value saver for the blank-display mode.
        /// </summary>
        public static void Save(this CT_DispBlanksAs instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_DispBlanksAs.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a legend: position, then every legend entry, then layout, overlay, shape and text
        /// properties.
        /// </summary>
        public static void Save(this CT_Legend instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.LegendPos != null)
                instance.LegendPos.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/legendPos");

            // A null LegendEntry list writes nothing, and an empty one writes nothing too.
            // Otherwise each entry becomes its own legendEntry element in list order.
            if (instance.LegendEntry != null)
            {
                foreach (var legendEntry in instance.LegendEntry)
                    legendEntry.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/legendEntry");
            }

            if (instance.Layout != null)
                instance.Layout.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/layout");

            if (instance.Overlay != null)
                instance.Overlay.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/overlay", "c");

            if (instance.SpPr != null)
                instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

            if (instance.TxPr != null)
                instance.TxPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/txPr");

            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes one legend entry: its index, the delete flag, and then the Group content.
        /// </summary>
        public static void Save(this CT_LegendEntry instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.Idx != null)
                instance.Idx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/idx", "c");

            if (instance.Delete != null)
                instance.Delete.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/delete", "c");

            // Group.Save takes no element name, so whatever it writes lands directly inside this
            // legendEntry, after idx and delete.
            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer);

            writer.WriteEndElement();
        }
        /// <summary>
        /// Single-value saver for the legend position.
        /// </summary>
        public static void Save(this CT_LegendPos instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_LegendPos.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }


        /// <summary>
        /// Writes a surface-style element: thickness, shape properties, then picture options, each
        /// only when set. With all three null an empty element is still emitted.
        /// </summary>
        public static void Save(this CT_Surface instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.Thickness != null)
                instance.Thickness.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/thickness", "c");

            if (instance.SpPr != null)
                instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

            if (instance.PictureOptions != null)
                instance.PictureOptions.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pictureOptions");

            writer.WriteEndElement();
        }

        /// <summary>
        /// Single-value saver for the picture format.
        /// </summary>
        public static void Save(this CT_PictureFormat instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_PictureFormat.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }
        /// <summary>
        /// Single-value saver for the picture stack unit.
        /// </summary>
        public static void Save(this CT_PictureStackUnit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_PictureStackUnit.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the plot area: layout first, then every chart-type group, then the axes, then
        /// shape properties. Several properties share one element name (AreaChart and AreaChart2
        /// both write areaChart, and likewise bar, line, radar, scatter, pie, doughnut and of-pie).
        /// Each non-null one adds its own element, so a plot area can hold, for example, two
        /// barChart elements, written in the property order shown here.
        /// </summary>
        public static void Save(this CT_PlotArea instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.Layout != null)
                instance.Layout.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/layout");

            if (instance.AreaChart != null)
                instance.AreaChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/areaChart");

            // Written under the same areaChart name as AreaChart, directly after it.
            if (instance.AreaChart2 != null)
                instance.AreaChart2.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/areaChart");

            if (instance.Area3DChart != null)
                instance.Area3DChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/area3DChart");

            if (instance.LineChart != null)
                instance.LineChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/lineChart");

            if (instance.LineChart2 != null)
                instance.LineChart2.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/lineChart");

            if (instance.Line3DChart != null)
                instance.Line3DChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/line3DChart");

            if (instance.BarChart != null)
                instance.BarChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/barChart");

            if (instance.BarChart2 != null)
                instance.BarChart2.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/barChart");

            if (instance.StockChart != null)
                instance.StockChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/stockChart");

            if (instance.RadarChart != null)
                instance.RadarChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/radarChart");

            // RadarChart2 through RadarChart4 each add a further radarChart element when set,
            // after RadarChart and before the scatter groups.
            if (instance.RadarChart2 != null)
                instance.RadarChart2.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/radarChart");

            if (instance.RadarChart3 != null)
                instance.RadarChart3.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/radarChart");

            if (instance.RadarChart4 != null)
                instance.RadarChart4.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/radarChart");

            // Each of the four scatter properties that is non-null adds one scatterChart element,
            // in numeric order.
            if (instance.ScatterChart != null)
                instance.ScatterChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/scatterChart");

            if (instance.ScatterChart2 != null)
                instance.ScatterChart2.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/scatterChart");

            if (instance.ScatterChart3 != null)
                instance.ScatterChart3.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/scatterChart");

            if (instance.ScatterChart4 != null)
                instance.ScatterChart4.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/scatterChart");

            if (instance.PieChart != null)
                instance.PieChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pieChart");

            if (instance.PieChart2 != null)
                instance.PieChart2.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pieChart");

            if (instance.Pie3DChart != null)
                instance.Pie3DChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pie3DChart");

            if (instance.DoughnutChart != null)
                instance.DoughnutChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/doughnutChart");

            if (instance.DoughnutChart2 != null)
                instance.DoughnutChart2.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/doughnutChart");

            if (instance.Bar3DChart != null)
                instance.Bar3DChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/bar3DChart");

            if (instance.OfPieChart != null)
                instance.OfPieChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ofPieChart");

            if (instance.OfPieChart2 != null)
                instance.OfPieChart2.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ofPieChart");

            if (instance.SurfaceChart != null)
                instance.SurfaceChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/surfaceChart");

            if (instance.Surface3DChart != null)
                instance.Surface3DChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/surface3DChart");

            if (instance.BubbleChart != null)
                instance.BubbleChart.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/bubbleChart");

            // All axes come after every chart group, as the schema requires. Axes is enumerated
            // without a null check, so it must be non-null, and empty when there are no axes. No
            // element name is passed, so each axis's own Save chooses the name it writes.
            foreach (var axis in instance.Axes)
                ((IAxis)axis).Save(partManager, saveManager, writer);

            // Shape properties close the plot area's sequence, after the axes.
            if (instance.SpPr != null)
                instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes a bar-chart group: Group content first, then gap width, overlap, series lines,
        /// and finally the axis ids. If AxId holds two entries, two axId elements are written in
        /// list order. These ids are what tie the group to the axes written later in the plot area.
        /// </summary>
        public static void Save(this CT_BarChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer);

            if (instance.GapWidth != null)
                instance.GapWidth.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/gapWidth");

            if (instance.Overlap != null)
                instance.Overlap.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/overlap");

            // SerLines is a list here, and each entry becomes a separate serLines element.
            if (instance.SerLines != null)
            {
                foreach (var serLine in instance.SerLines)
                    serLine.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/serLines");
            }

            if (instance.AxId != null)
            {
                foreach (var axId in instance.AxId)
                    axId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
            }

            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes a line-chart group: Group content, high-low lines, marker, smooth flag, then axis
        /// ids.
        /// </summary>
        public static void Save(this CT_LineChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer);

            if (instance.HiLowLines != null)
                instance.HiLowLines.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/hiLowLines");

            if (instance.Marker != null)
                instance.Marker.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/marker");

            if (instance.Smooth != null)
                instance.Smooth.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/smooth", "c");

            if (instance.AxId != null)
            {
                foreach (var axId in instance.AxId)
                    axId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
            }

            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes an area-chart group. Only Group content and axis ids are written, so any other
        /// area-chart settings must reach the output through Group.
        /// </summary>
        public static void Save(this CT_AreaChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer);

            if (instance.AxId != null)
            {
                foreach (var axId in instance.AxId)
                    axId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
            }

            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes a pie-chart group: Group content and the first-slice angle. No axis ids are
        /// written, because pie groups have none.
        /// </summary>
        public static void Save(this CT_PieChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer);

            if (instance.FirstSliceAng != null)
                instance.FirstSliceAng.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/firstSliceAng");

            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes a doughnut group: the same children as a pie group plus the hole size, which must
        /// come after the first-slice angle.
        /// </summary>
        public static void Save(this CT_DoughnutChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer);

            if (instance.FirstSliceAng != null)
                instance.FirstSliceAng.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/firstSliceAng");

            if (instance.HoleSize != null)
                instance.HoleSize.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/holeSize");

            writer.WriteEndElement();
        }
        /// <summary>
        /// Single-value saver for the doughnut hole size.
        /// </summary>
        public static void Save(this CT_HoleSize instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_HoleSize.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }
        /// <summary>
        /// Single-value saver for the angle of the first slice.
        /// </summary>
        public static void Save(this CT_FirstSliceAng instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_FirstSliceAng.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a lines element such as series, drop or high-low lines, whose only child is shape
        /// properties. With SpPr null it is written empty.
        /// </summary>
        public static void Save(this CT_ChartLines instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.SpPr != null)
                instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

            writer.WriteEndElement();
        }
        /// <summary>
        /// Single-value saver for a gap amount. It is called for both gapWidth and gapDepth, with
        /// the element name deciding which one is written.
        /// </summary>
        public static void Save(this CT_GapAmount instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_GapAmount.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Single-value saver for the bar overlap.
        /// </summary>
        public static void Save(this CT_Overlap instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_Overlap.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a title: text, layout, overlay flag, shape properties and text properties, in
        /// that order.
        /// </summary>
        public static void Save(this CT_Title instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.Tx != null)
                instance.Tx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/tx");

            if (instance.Layout != null)
                instance.Layout.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/layout");

            if (instance.Overlay != null)
                instance.Overlay.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/overlay", "c");

            if (instance.SpPr != null)
                instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

            if (instance.TxPr != null)
                instance.TxPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/txPr");

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a text element. If both StrRef and Rich are set, both are written, the reference
        /// first. Nothing here enforces that only one is present.
        /// </summary>
        public static void Save(this CT_Tx instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.StrRef != null)
                instance.StrRef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/strRef");

            if (instance.Rich != null)
                instance.Rich.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/rich");

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the 3-D view settings in schema order: rotX, hPercent, rotY, depthPercent,
        /// rAngAx, perspective. Note that rotY comes after hPercent, not directly after rotX.
        /// </summary>
        public static void Save(this CT_View3D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.RotX != null)
                instance.RotX.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/rotX");

            if (instance.HPercent != null)
                instance.HPercent.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/hPercent");

            if (instance.RotY != null)
                instance.RotY.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/rotY");

            if (instance.DepthPercent != null)
                instance.DepthPercent.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/depthPercent");

            if (instance.RAngAx != null)
                instance.RAngAx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/rAngAx", "c");

            if (instance.Perspective != null)
                instance.Perspective.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/perspective");

            writer.WriteEndElement();
        }
        /// <summary>
        /// Single-value saver for the X rotation.
        /// </summary>
        public static void Save(this CT_RotX instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_RotX.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Single-value saver for the height percentage.
        /// </summary>
        public static void Save(this CT_HPercent instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_HPercent.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Single-value saver for the Y rotation.
        /// </summary>
        public static void Save(this CT_RotY instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_RotY.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Single-value saver for the depth percentage.
        /// </summary>
        public static void Save(this CT_DepthPercent instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_DepthPercent.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Single-value saver for the perspective value.
        /// </summary>
        public static void Save(this CT_Perspective instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_Perspective.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a radar-chart group: style and vary-colors flag, then every series, then data
        /// labels and axis ids.
        /// </summary>
        public static void Save(this CT_RadarChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.RadarStyle != null)
                instance.RadarStyle.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/radarStyle");

            if (instance.VaryColors != null)
                instance.VaryColors.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/varyColors", "c");

            // Each radar series is written as its own ser element, in list order.
            if (instance.Ser != null)
            {
                foreach (var ser in instance.Ser)
                    ser.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ser");
            }

            if (instance.DLbls != null)
                instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

            if (instance.AxId != null)
            {
                foreach (var axId in instance.AxId)
                    axId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Single-value saver for the radar style.
        /// </summary>
        public static void Save(this CT_RadarStyle instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_RadarStyle.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes one radar series: Group content, marker, every data point, data labels, then
        /// categories and values. Val here is the series' values child, not a single value as in
        /// the single-value savers.
        /// </summary>
        public static void Save(this CT_RadarSer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer);

            if (instance.Marker != null)
                instance.Marker.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/marker");

            // Each data point becomes a dPt element in list order. A null list writes none.
            if (instance.DPt != null)
            {
                foreach (var dpt in instance.DPt)
                    dpt.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dPt");
            }

            if (instance.DLbls != null)
                instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

            if (instance.Cat != null)
                instance.Cat.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/cat");

            if (instance.Val != null)
                instance.Val.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/val");

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a bubble-chart group: vary-colors, series, data labels, the 3-D bubble flag,
        /// scale, negative-bubble flag, size meaning, then axis ids.
        /// </summary>
        public static void Save(this CT_BubbleChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.VaryColors != null)
                instance.VaryColors.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/varyColors", "c");

            if (instance.Ser != null)
            {
                foreach (var ser in instance.Ser)
                    ser.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ser");
            }

            if (instance.DLbls != null)
                instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

            if (instance.Bubble3D != null)
                instance.Bubble3D.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/bubble3D", "c");

            if (instance.BubbleScale != null)
                instance.BubbleScale.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/bubbleScale");

            if (instance.ShowNegBubbles != null)
                instance.ShowNegBubbles.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/showNegBubbles", "c");

            if (instance.SizeRepresents != null)
                instance.SizeRepresents.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/sizeRepresents");

            if (instance.AxId != null)
            {
                foreach (var axId in instance.AxId)
                    axId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
            }

            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes one bubble series: Group content and invert flag, data points, labels,
        /// trendlines, error bars, then the x values, y values and bubble sizes, and finally the
        /// 3-D flag.
        /// </summary>
        public static void Save(this CT_BubbleSer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer);

            if (instance.InvertIfNegative != null)
                instance.InvertIfNegative.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/invertIfNegative", "c");

            if (instance.DPt != null)
            {
                foreach (var dpt in instance.DPt)
                    dpt.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dPt");
            }

            if (instance.DLbls != null)
                instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

            // Each trendline is written as its own element, after the data labels and before the
            // error bars.
            if (instance.Trendline != null)
            {
                foreach (var trendline in instance.Trendline)
                    trendline.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/trendline");
            }

            // Each error-bar entry is written in list order.
            if (instance.ErrBars != null)
            {
                foreach (var errBars in instance.ErrBars)
                    errBars.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/errBars");
            }

            // The x values, y values and bubble sizes must follow all the list-valued children in
            // this order.
            if (instance.XVal != null)
                instance.XVal.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/xVal");

            if (instance.YVal != null)
                instance.YVal.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/yVal");

            if (instance.BubbleSize != null)
                instance.BubbleSize.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/bubbleSize");

            if (instance.Bubble3D != null)
                instance.Bubble3D.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/bubble3D", "c");

            writer.WriteEndElement();
        }
        /// <summary>
        /// Single-value saver for the bubble scale.
        /// </summary>
        public static void Save(this CT_BubbleScale instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_BubbleScale.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }
        /// <summary>
        /// Single-value saver for what bubble size represents.
        /// </summary>
        public static void Save(this CT_SizeRepresents instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_SizeRepresents.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes a surface-chart group: Group content, then axis ids.
        /// </summary>
        public static void Save(this CT_SurfaceChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer);

            if (instance.AxId != null)
            {
                foreach (var axId in instance.AxId)
                    axId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
            }

            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes one surface series: Group content, then categories and values.
        /// </summary>
        public static void Save(this CT_SurfaceSer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer);

            if (instance.Cat != null)
                instance.Cat.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/cat");

            if (instance.Val != null)
                instance.Val.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/val");

            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes a 3-D bar group: Group content, gap width, gap depth, shape, then axis ids.
        /// </summary>
        public static void Save(this CT_Bar3DChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer);

            if (instance.GapWidth != null)
                instance.GapWidth.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/gapWidth");

            if (instance.GapDepth != null)
                instance.GapDepth.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/gapDepth");

            if (instance.Shape != null)
                instance.Shape.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/shape");

            if (instance.AxId != null)
            {
                foreach (var axId in instance.AxId)
                    axId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
            }

            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes a 3-D line group: Group content, gap depth, then axis ids.
        /// </summary>
        public static void Save(this CT_Line3DChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer);

            if (instance.GapDepth != null)
                instance.GapDepth.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/gapDepth");

            if (instance.AxId != null)
            {
                foreach (var axId in instance.AxId)
                    axId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
            }

            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes a 3-D pie group, which contains only its Group content.
        /// </summary>
        public static void Save(this CT_Pie3DChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer);

            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes a 3-D surface group: Group content, then axis ids.
        /// </summary>
        public static void Save(this CT_Surface3DChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer);

            if (instance.AxId != null)
            {
                foreach (var axId in instance.AxId)
                    axId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
            }

            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes a pie-of-pie or bar-of-pie group. Unlike the other groups, its type element comes
        /// before the Group content, followed by gap width, split settings, second-pie size and
        /// every series-lines entry. No axis ids are written.
        /// </summary>
        public static void Save(this CT_OfPieChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.OfPieType != null)
                instance.OfPieType.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ofPieType");

            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer);

            if (instance.GapWidth != null)
                instance.GapWidth.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/gapWidth");

            if (instance.SplitType != null)
                instance.SplitType.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/splitType");

            if (instance.SplitPos != null)
                instance.SplitPos.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/splitPos");

            if (instance.SecondPieSize != null)
                instance.SecondPieSize.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/secondPieSize");

            if (instance.SerLines != null)
            {
                foreach (var serLine in instance.SerLines)
                    serLine.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/serLines");
            }

            writer.WriteEndElement();
        }
        /// <summary>
        /// Single-value saver for the of-pie type.
        /// </summary>
        public static void Save(this CT_OfPieType instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_OfPieType.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }
        /// <summary>
        /// Single-value saver for the split type.
        /// </summary>
        public static void Save(this CT_SplitType instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_SplitType.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes a 3-D area group: Group content, gap depth, then axis ids.
        /// </summary>
        public static void Save(this CT_Area3DChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.Group != null)
                instance.Group.Save(partManager, saveManager, writer);

            if (instance.GapDepth != null)
                instance.GapDepth.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/gapDepth");

            if (instance.AxId != null)
            {
                foreach (var axId in instance.AxId)
                    axId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
            }

            writer.WriteEndElement();
        }
        /// <summary>
        /// Single-value saver for the second pie's size.
        /// </summary>
        public static void Save(this CT_SecondPieSize instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_SecondPieSize.Write(partManager, elementName, instance.Val);
            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes a stock-chart group. It has no Group call: the series come straight after the
        /// start element, followed by labels, drop lines, high-low lines, up-down bars, axis ids,
        /// and last the extension list.
        /// </summary>
        public static void Save(this CT_StockChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.Ser != null)
            {
                foreach (var ser in instance.Ser)
                    ser.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ser");
            }

            if (instance.DLbls != null)
                instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

            if (instance.DropLines != null)
                instance.DropLines.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dropLines");

            if (instance.HiLowLines != null)
                instance.HiLowLines.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/hiLowLines");

            if (instance.UpDownBars != null)
                instance.UpDownBars.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/upDownBars");

            if (instance.AxId != null)
            {
                foreach (var axId in instance.AxId)
                    axId.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
            }

            // Called through DMLChartExtensions explicitly rather than as an extension method, so
            // that class's Save overload for the extension list is the one used.
            if (instance.ExtLst != null)
                global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.DMLChartExtensions.Save(instance.ExtLst, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");

            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes the up-down bars: gap width, up bars, down bars, then the extension list.
        /// </summary>
        public static void Save(this CT_UpDownBars instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.GapWidth != null)
                instance.GapWidth.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/gapWidth");

            if (instance.UpBars != null)
                instance.UpBars.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/upBars");

            if (instance.DownBars != null)
                instance.DownBars.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/downBars");

            if (instance.ExtLst != null)
                global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.DMLChartExtensions.Save(instance.ExtLst, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");

            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes one up or down bar element, whose only child is shape properties.
        /// </summary>
        public static void Save(this CT_UpDownBar instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName);

            if (instance.SpPr != null)
                instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

            writer.WriteEndElement();
        }
    }

}
