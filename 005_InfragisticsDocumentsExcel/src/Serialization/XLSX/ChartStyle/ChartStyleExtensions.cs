/*
 * Writes chart style and color style model objects as XML elements through extension methods that
 * all share one XmlWriteManager. Each Save opens its element, either through the type's static
 * Write helper or a direct WriteStartElement. It then saves every child that is not null in a
 * fixed order, handing each child its own namespace-qualified element name, and finally calls
 * WriteEndElement. Because the elements nest on the same writer, each method must close exactly
 * what it opened, and a child's Save finishes before its next sibling starts. Child elements come
 * out in the order of the if-blocks, and null children are left out.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle;
    using Infragistics.Documents.Excel.Serialization.XLSX.DML;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

    /// <summary>
    /// The part manager, save manager and writer are passed unchanged down the whole tree, so every
    /// nested Save writes into the same document.
    /// </summary>
    internal static class ChartStyleExtensions
    {
        /// <summary>
        /// Writes a color style element: attributes first, then the DrawingML namespace
        /// declaration, then colors, variations and an extension list, in that order.
        /// </summary>
        public static void Save(this CT_ColorStyle instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Write receives the element name and the Id and Meth values. Everything written after
            // it, up to the WriteEndElement below, ends up inside that element.
            CT_ColorStyle.Write(partManager, elementName, instance.Id, instance.Meth);
            // The declaration has to come before the first child is written, because it belongs to
            // the element that was just opened.
            writer.WriteNamespaceDeclaration(DrawingMLMain.Instance, false);

            if (instance.Colors != null)
            {
                // Colors are saved without an element name, so each item decides its own, and
                // their list order is kept in the output.
                foreach (var item in instance.Colors)
                {
                    item.Save(partManager, saveManager, writer);
                }
            }
            if (instance.Variations != null)
            {
                // Each variation becomes its own variation element, in list order.
                foreach (var item in instance.Variations)
                {
                    item.Save(partManager,saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/variation");
                }
            }
            if (instance.ExtLst != null)
            {
                instance.ExtLst.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/extLst");
            }
            
            // Closes the element opened by Write. Without it, the next sibling written by the
            // caller would end up nested inside this element.
            writer.WriteEndElement();        
        }

        public static void Save(this CT_ColorStyleVariation instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Unlike the other Save methods here, this one opens its element directly, using the
            // cs prefix from ChartStyleUtils.
            writer.WriteStartElement(elementName, ChartStyleUtils.NamespacePrefix);
       
            // A variation with no group is still written, as an empty element.
            if (instance.Group != null)
            {
                instance.Group.Save(partManager,saveManager, writer);
            }
            writer.WriteEndElement();        
        }



        /// <summary>
        /// Writes a chart style element: its Id through Write, the DrawingML namespace declaration,
        /// then one sub-element for each chart part that is set, each named after that part.
        /// </summary>
        public static void Save(this CT_ChartStyle instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_ChartStyle.Write(partManager, elementName, instance.Id);
            // As in the color style, the declaration comes before any child so that it attaches to
            // the chart style element itself.
            partManager.XmlWriteManager.WriteNamespaceDeclaration(DrawingMLMain.Instance, false);

            // Each chart part is skipped when null and otherwise written under its own element
            // name. A chart style with every part null still produces its opening and closing
            // tags.
            if (instance.AxisTitle != null)
            {
                instance.AxisTitle.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/axisTitle");
            }
            if (instance.CategoryAxis != null)
            {
                instance.CategoryAxis.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/categoryAxis");
            }
            if (instance.ChartArea != null)
            {
                instance.ChartArea.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/chartArea");
            }
            if (instance.DataLabel != null)
            {
                instance.DataLabel.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataLabel");
            }
            if (instance.DataLabelCallout != null)
            {
                instance.DataLabelCallout.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataLabelCallout");
            }
            if (instance.DataPoint != null)
            {
                // DataPoint, DataPoint3D, DataPointLine, DataPointMarker and DataPointWireframe
                // are separate properties, each written to its own element and each skipped on its
                // own when null.
                instance.DataPoint.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataPoint");
            }
            if (instance.DataPoint3D != null)
            {
                instance.DataPoint3D.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataPoint3D");
            }
            if (instance.DataPointLine != null)
            {
                instance.DataPointLine.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataPointLine");
            }
            if (instance.DataPointMarker != null)
            {
                instance.DataPointMarker.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataPointMarker");
            }
            if (instance.DataPointMarkerLayout != null)
            {
                instance.DataPointMarkerLayout.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataPointMarkerLayout");
            }
            if (instance.DataPointWireframe != null)
            {
                instance.DataPointWireframe.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataPointWireframe");
            }
            if (instance.DataTable != null)
            {
                instance.DataTable.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataTable");
            }
            if (instance.DownBar != null)
            {
                instance.DownBar.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/downBar");
            }
            if (instance.DropLine != null)
            {
                instance.DropLine.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/dropLine");
            }
            if (instance.ErrorBar != null)
            {
                instance.ErrorBar.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/errorBar");
            }
            // The extension list is written in this position, between the error bar and the floor,
            // rather than after the last part.
            if (instance.ExtLst != null)
            {
                instance.ExtLst.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/extLst");
            }
            if (instance.Floor != null)
            {
                instance.Floor.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/floor");
            }
            if (instance.GridlineMajor != null)
            {
                instance.GridlineMajor.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/gridlineMajor");
            }
            if (instance.GridlineMinor != null)
            {
                instance.GridlineMinor.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/gridlineMinor");
            }
            if (instance.HiLoLine != null)
            {
                instance.HiLoLine.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/hiLoLine");
            }
            if (instance.LeaderLine != null)
            {
                instance.LeaderLine.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/leaderLine");
            }
            if (instance.Legend != null)
            {
                instance.Legend.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/legend");
            }
            if (instance.PlotArea != null)
            {
                instance.PlotArea.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/plotArea");
            }
            if (instance.PlotArea3D != null)
            {
                instance.PlotArea3D.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/plotArea3D");
            }
            if (instance.SeriesAxis != null)
            {
                instance.SeriesAxis.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/seriesAxis");
            }
            if (instance.SeriesLine != null)
            {
                instance.SeriesLine.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/seriesLine");
            }
            if (instance.Title != null)
            {
                instance.Title.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/title");
            }
            if (instance.Trendline != null)
            {
                instance.Trendline.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/trendline");
            }
            if (instance.TrendlineLabel != null)
            {
                instance.TrendlineLabel.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/trendlineLabel");
            }
            if (instance.UpBar != null)
            {
                instance.UpBar.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/upBar");
            }
            if (instance.ValueAxis != null)
            {
                instance.ValueAxis.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/valueAxis");
            }
            if (instance.Wall != null)
            {
                instance.Wall.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/wall");
            }

            // Closes the chart style element after its last part, the wall.
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one style entry: Mods through Write, then the line reference, line width scale,
        /// fill, effect and font references, shape, text and body properties, and the extension
        /// list, in that order.
        /// </summary>
        public static void Save(this CT_StyleEntry instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_StyleEntry.Write(partManager, elementName, instance.Mods);
            if (instance.LnRef != null)
            {
                instance.LnRef.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/lnRef");
            }
            // A scale of exactly 0.0 is treated as unset and no element is written. Any other
            // value, negative ones included, is written.
            if (instance.LineWidthScale != 0.0)
            {
                // This child is a plain value element written inline rather than through a child
                // Save, and it is closed right after its value.
                writer.WriteStartElement("http://schemas.microsoft.com/office/drawing/2012/chartStyle/lineWidthScale", ChartStyleUtils.NamespacePrefix);
                // Invariant culture keeps the decimal point fixed, so 1.5 is written as 1.5 even
                // where the current culture would give 1,5.
                writer.WriteValue(instance.LineWidthScale.ToString(System.Globalization.CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            }
            if (instance.FillRef != null)
            {
                instance.FillRef.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/fillRef");
            }
            if (instance.EffectRef != null)
            {
                instance.EffectRef.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/effectRef");
            }
            if (instance.FontRef != null)
            {
                instance.FontRef.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/fontRef");
            }
            if (instance.SpPr != null)
            {
                instance.SpPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/spPr");
            }
            if (instance.DefRPr != null)
            {
                instance.DefRPr.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/defRPr");
            }
            if (instance.BodyPr != null)
            {
                instance.BodyPr.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chartStyle/bodyPr");
            }
            // The extension list is written last, after the body properties.
            if (instance.ExtLst != null)
            {
                instance.ExtLst.Save(partManager,saveManager, writer,"http://schemas.microsoft.com/office/drawing/2012/chartStyle/extLst");
            }

            // Closes the style entry element that Write opened.
            writer.WriteEndElement();        
        }

        /// <summary>
        /// A marker layout has only the Size and Symbol values passed to Write and no children, so
        /// its element is closed straight away.
        /// </summary>
        public static void Save(this CT_MarkerLayout instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_MarkerLayout.Write(partManager, elementName, instance.Size, instance.Symbol);
            writer.WriteEndElement();        
        }

        /// <summary>
        /// Writes a style reference: Mods and Idx through Write, then an optional style color and
        /// an optional group inside the element.
        /// </summary>
        public static void Save(this CT_StyleReference instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_StyleReference.Write(partManager, elementName, instance.Mods, instance.Idx);
            // The style color comes before the group. Both are saved without an element name, so
            // each chooses its own.
            if (instance.StyleClr != null)
            {
                instance.StyleClr.Save(partManager, saveManager, writer);
            }
            if (instance.Group != null)
            {
                instance.Group.Save(partManager,saveManager, writer);
            }
            writer.WriteEndElement();        
        }

        /// <summary>
        /// Same layout as the style reference save, for the font reference type: Mods and Idx, then
        /// the style color, then the group.
        /// </summary>
        public static void Save(this CT_FontReference_ChartStyle instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_FontReference_ChartStyle.Write(partManager, elementName, instance.Mods, instance.Idx);
            if (instance.StyleClr != null)
            {
                instance.StyleClr.Save(partManager, saveManager, writer);
            }
            if (instance.Group != null)
            {
                instance.Group.Save(partManager,saveManager, writer);
            }
            writer.WriteEndElement();        
        }

    }
}
