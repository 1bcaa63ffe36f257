/*
 * Fills a chart object model while a chart XML part is read. Each static handler deals with one
 * element: it looks up an object of the expected type from the part manager's context, either
 * through Get or through SerializationUtils.GetISupportSetPropertyImpl. It then either stores a
 * value read from the current element on that object or creates a child object. Handlers that
 * create containers (pivot format, marker, data label) also Push the new object, so that handlers
 * for the elements nested inside it find it as their target. If no object of an accepted type is
 * found, the handler returns without reading anything, and the element has no effect on the model.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
    using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics;

    internal partial class ChartDeserializer
    {
        /// <summary>
        /// Stores the x value of a manual layout as a CT_Double. The element is ignored unless a
        /// CT_ManualLayout is available from the context.
        /// </summary>
        public static void LoadX(XmlPartManagerBase partManager)
        {
            var objPartManager = partManager as ObjectModelChartPartManager;
            var manualLayout = Get<CT_ManualLayout>(objPartManager, false);
            if (manualLayout == null)
            {
                return;
            }

            CT_Double x = CT_Double.Read(objPartManager);
            manualLayout.X = x;
        }

        /// <summary>
        /// Same pattern as LoadX, but fills the Y slot of the manual layout.
        /// </summary>
        public static void LoadY(XmlPartManagerBase partManager)
        {
            var objPartManager = partManager as ObjectModelChartPartManager;
            var manualLayout = Get<CT_ManualLayout>(objPartManager, false);
            if (manualLayout == null)
            {
                return;
            }

            CT_Double y = CT_Double.Read(objPartManager);
            manualLayout.Y = y;
        }

        /// <summary>
        /// Same pattern as LoadX, but fills the width slot W.
        /// </summary>
        public static void LoadW(XmlPartManagerBase partManager)
        {
            var objPartManager = partManager as ObjectModelChartPartManager;
            var manualLayout = Get<CT_ManualLayout>(objPartManager, false);
            if (manualLayout == null)
            {
                return;
            }

            CT_Double w = CT_Double.Read(objPartManager);
            manualLayout.W = w;
        }

        /// <summary>
        /// Same pattern as LoadX, but fills the height slot H.
        /// </summary>
        public static void LoadH(XmlPartManagerBase partManager)
        {
            var objPartManager = partManager as ObjectModelChartPartManager;
            var manualLayout = Get<CT_ManualLayout>(objPartManager, false);
            if (manualLayout == null)
            {
                return;
            }

            CT_Double h = CT_Double.Read(objPartManager);
            manualLayout.H = h;
        }

        /// <summary>
        /// Starts a new pivot format inside the current CT_PivotFmts collection. Each element
        /// appends a separate entry, so repeated elements keep their document order.
        /// </summary>
        public static void LoadPivotFmt(XmlPartManagerBase partManager)
        {
            var objPartManager = partManager as ObjectModelChartPartManager;

            var formats = Get<CT_PivotFmts>(objPartManager, false);
            if (formats == null)
            {
                return;
            }

            var format = new CT_PivotFmt();
            formats.PivotFmt.Add(format);
            // Pushing after the Add makes the new format the target for its nested elements, such
            // as idx, marker and dLbl. All three of those handlers list CT_PivotFmt among their
            // accepted owner types.
            Push(objPartManager, format);
        }

        public static void LoadIdx(XmlPartManagerBase partManager)
        {
            var objPartManager = partManager as ObjectModelChartPartManager;

            // An idx element can belong to any of these thirteen owner types. Whichever one is
            // found receives the value.
            var setPropImpl = SerializationUtils.GetISupportSetPropertyImpl(objPartManager, new[] { typeof(CT_PivotFmt), typeof(CT_DLbl), typeof(CT_AreaSer), typeof(CT_DPt), typeof(CT_LineSer), typeof(CT_RadarSer), typeof(CT_ScatterSer), typeof(CT_PieSer), typeof(CT_BarSer), typeof(CT_SurfaceSer), typeof(CT_BandFmt), typeof(CT_BubbleSer), typeof(CT_LegendEntry) }, false);
            if (setPropImpl == null)
            {
                return;
            }

            CT_UnsignedInt value = CT_UnsignedInt.Read(objPartManager, false);
            // The same property id is passed whatever the owner's type is, so each owner's
            // SetProperty implementation decides where the index is stored.
            setPropImpl.SetProperty(ElementPropertyIds.CT_PivotFmt_idx, value);
        }

        /// <summary>
        /// Handles a marker element for pivot formats, data points, several series types and line
        /// charts.
        /// </summary>
        public static void LoadMarker(XmlPartManagerBase partManager)
        {
            var objPartManager = partManager as ObjectModelChartPartManager;

            var setPropImpl = SerializationUtils.GetISupportSetPropertyImpl(objPartManager, new[] { typeof(CT_PivotFmt), typeof(CT_DPt), typeof(CT_LineSer), typeof(CT_LineChart), typeof(CT_RadarSer), typeof(CT_ScatterSer) }, false);
            if (setPropImpl == null)
            {
                return;
            }

            // Only a CT_LineChart owner gets the boolean attempt. Every other accepted owner
            // always falls through and gets a full marker object.
            var lineChart = setPropImpl as CT_LineChart;
            if (lineChart != null)
            {
                // this is a hack to simulate boolean LiteralOverride and 'handle' the xsd optional choice group
                bool markerBool = false;
                // When ReadBoolean returns true, the element was read as a plain flag. The value
                // is kept in MarkerAsBoolean and the method returns before anything is pushed.
                // Otherwise it falls through and the element is treated as a structured marker.
                if (CT_Marker_Chart.ReadBoolean(objPartManager, out markerBool))
                {
                    lineChart.MarkerAsBoolean = markerBool;
                    return;
                }
            }
            var marker = new CT_Marker_Chart();
            // One line-chart property id is used for every owner type, so the owner's SetProperty
            // is what maps it to its own marker slot.
            setPropImpl.SetProperty(ElementPropertyIds.CT_LineChart_MarkerAsCT_Marker_Chart, marker);
            // The pushed marker is the object that LoadSymbol and LoadSize later find through
            // Get<CT_Marker_Chart>. Without this push, those child elements would be dropped.
            Push(objPartManager, marker);
        }

        /// <summary>
        /// Creates a single data label under either a CT_DLbls collection or a pivot format.
        /// </summary>
        public static void LoadDLbl(XmlPartManagerBase partManager)
        {
            var objPartManager = partManager as ObjectModelChartPartManager;

            var setPropImpl = SerializationUtils.GetISupportSetPropertyImpl(objPartManager, new[] { typeof(CT_PivotFmt), typeof(CT_DLbls) }, false);
            if (setPropImpl == null)
            {
                return;
            }

            var dLbl = new CT_DLbl();
            setPropImpl.SetProperty(ElementPropertyIds.CT_DLbls_DLbl, dLbl);
            // Pushing the label lets the idx, delete, numFmt, dLblPos, separator and show*
            // handlers target it. CT_DLbl appears in each of their accepted type lists.
            Push(objPartManager, dLbl);
        }

        /// <summary>
        /// Sets the marker's shape. This only takes effect inside a marker that LoadMarker created
        /// and pushed.
        /// </summary>
        public static void LoadSymbol(XmlPartManagerBase partManager)
        {
            var objPartManager = partManager as ObjectModelChartPartManager;
            var markerStyle = Get<CT_Marker_Chart>(objPartManager, false);
            if (markerStyle == null)
            {
                return;
            }

            ST_MarkerStyle val;
            CT_MarkerStyle.Read(objPartManager, out val);
            // The enum value read from the element is wrapped in a new CT_MarkerStyle rather than
            // assigned directly.
            CT_MarkerStyle x = new CT_MarkerStyle { Val = val };
            markerStyle.Symbol = x;
        }

        /// <summary>
        /// Sets the marker size, read as a byte, on the marker pushed by LoadMarker.
        /// </summary>
        public static void LoadSize(XmlPartManagerBase partManager)
        {
            var objPartManager = partManager as ObjectModelChartPartManager;
            var markerStyle = Get<CT_Marker_Chart>(objPartManager, false);
            if (markerStyle == null)
            {
                return;
            }

            byte val;
            CT_MarkerSize.Read(objPartManager, out val);
            CT_MarkerSize x = new CT_MarkerSize { Val = val };
            markerStyle.Size = x;
        }

        /// <summary>
        /// The delete flag applies to data labels, label collections, all four axis types and
        /// legend entries.
        /// </summary>
        public static void LoadDelete(XmlPartManagerBase partManager)
        {
            var objPartManager = partManager as ObjectModelChartPartManager;

            var setPropImpl = SerializationUtils.GetISupportSetPropertyImpl(objPartManager, new[] { typeof(CT_DLbl), typeof(CT_DLbls), typeof(CT_ValAx), typeof(CT_CatAx), typeof(CT_DateAx), typeof(CT_SerAx), typeof(CT_LegendEntry) }, false);
            if (setPropImpl == null)
            {
                return;
            }

            // The boolean is read in the chart namespace context and passed to SetProperty as a
            // CT_Boolean object, not as a raw bool.
            CT_Boolean value = CT_Boolean.Read(objPartManager, ElementNamespaceContext.Chart);
            setPropImpl.SetProperty(ElementPropertyIds.CT_DLbls_Delete, value);
        }

        /// <summary>
        /// Reads a number format for data labels, trendline labels or axes.
        /// </summary>
        public static void LoadNumFmt(XmlPartManagerBase partManager)
        {
            var objPartManager = partManager as ObjectModelChartPartManager;

            var setPropImpl = SerializationUtils.GetISupportSetPropertyImpl(objPartManager, new[] { typeof(CT_DLbl), typeof(CT_TrendlineLbl), typeof(CT_DLbls), typeof(CT_ValAx), typeof(CT_CatAx), typeof(CT_DateAx), typeof(CT_SerAx) }, false);
            if (setPropImpl == null)
            {
                return;
            }

            string formatCode;
            bool sourceLinked;
            // Both attributes are read in a single call. The resulting CT_NumFmt_Chart carries the
            // format code together with whether it is linked to the source data.
            CT_NumFmt_Chart.Read(partManager, out formatCode, out sourceLinked);
            var numFmt = new CT_NumFmt_Chart { FormatCode = formatCode, SourceLinked = sourceLinked };
            setPropImpl.SetProperty(ElementPropertyIds.CT_DLbls_NumFmt, numFmt);
        }

        /// <summary>
        /// Reads the label position enum and stores it wrapped in a new CT_DLblPos on a label or
        /// label collection.
        /// </summary>
        public static void LoadDLblPos(XmlPartManagerBase partManager)
        {
            var objPartManager = partManager as ObjectModelChartPartManager;

            var setPropImpl = SerializationUtils.GetISupportSetPropertyImpl(objPartManager, new[] { typeof(CT_DLbl), typeof(CT_DLbls) }, false);
            if (setPropImpl == null)
            {
                return;
            }

            ST_DLblPos val;
            CT_DLblPos.Read(objPartManager, out val);
            CT_DLblPos x = new CT_DLblPos { Val = val };
            setPropImpl.SetProperty(ElementPropertyIds.CT_DLbls_DLblPos, x);
        }

        /// <summary>
        /// This and the following show* handlers share one shape. Each reads a chart-namespace
        /// CT_Boolean and stores it under its own property id on a CT_DLbl or CT_DLbls.
        /// </summary>
        public static void LoadShowLegendKey(XmlPartManagerBase partManager)
        {
            var objPartManager = partManager as ObjectModelChartPartManager;

            var setPropImpl = SerializationUtils.GetISupportSetPropertyImpl(objPartManager, new[] { typeof(CT_DLbl), typeof(CT_DLbls) }, false);
            if (setPropImpl == null)
            {
                return;
            }

            CT_Boolean value = CT_Boolean.Read(objPartManager, ElementNamespaceContext.Chart);
            setPropImpl.SetProperty(ElementPropertyIds.CT_DLbls_ShowLegendKey, value);
        }

        /// <summary>
        /// Flag for showing the data value in the label.
        /// </summary>
        public static void LoadShowVal(XmlPartManagerBase partManager)
        {
            var objPartManager = partManager as ObjectModelChartPartManager;

            var setPropImpl = SerializationUtils.GetISupportSetPropertyImpl(objPartManager, new[] { typeof(CT_DLbl), typeof(CT_DLbls) }, false);
            if (setPropImpl == null)
            {
                return;
            }

            CT_Boolean value = CT_Boolean.Read(objPartManager, ElementNamespaceContext.Chart);
            setPropImpl.SetProperty(ElementPropertyIds.CT_DLbls_ShowVal, value);
        }

        /// <summary>
        /// Flag for showing the category name in the label.
        /// </summary>
        public static void LoadShowCatName(XmlPartManagerBase partManager)
        {
            var objPartManager = partManager as ObjectModelChartPartManager;

            var setPropImpl = SerializationUtils.GetISupportSetPropertyImpl(objPartManager, new[] { typeof(CT_DLbl), typeof(CT_DLbls) }, false);
            if (setPropImpl == null)
            {
                return;
            }

            CT_Boolean value = CT_Boolean.Read(objPartManager, ElementNamespaceContext.Chart);
            setPropImpl.SetProperty(ElementPropertyIds.CT_DLbls_ShowCatName, value);
        }

        /// <summary>
        /// Flag for showing the series name in the label.
        /// </summary>
        public static void LoadShowSerName(XmlPartManagerBase partManager)
        {
            var objPartManager = partManager as ObjectModelChartPartManager;

            var setPropImpl = SerializationUtils.GetISupportSetPropertyImpl(objPartManager, new[] { typeof(CT_DLbl), typeof(CT_DLbls) }, false);
            if (setPropImpl == null)
            {
                return;
            }

            CT_Boolean value = CT_Boolean.Read(objPartManager, ElementNamespaceContext.Chart);
            setPropImpl.SetProperty(ElementPropertyIds.CT_DLbls_ShowSerName, value);
        }

        /// <summary>
        /// Flag for showing the percentage in the label.
        /// </summary>
        public static void LoadShowPercent(XmlPartManagerBase partManager)
        {
            var objPartManager = partManager as ObjectModelChartPartManager;

            var setPropImpl = SerializationUtils.GetISupportSetPropertyImpl(objPartManager, new[] { typeof(CT_DLbl), typeof(CT_DLbls) }, false);
            if (setPropImpl == null)
            {
                return;
            }

            CT_Boolean value = CT_Boolean.Read(objPartManager, ElementNamespaceContext.Chart);
            setPropImpl.SetProperty(ElementPropertyIds.CT_DLbls_ShowPercent, value);
        }

        /// <summary>
        /// Flag for showing the bubble size in the label.
        /// </summary>
        public static void LoadShowBubbleSize(XmlPartManagerBase partManager)
        {
            var objPartManager = partManager as ObjectModelChartPartManager;

            var setPropImpl = SerializationUtils.GetISupportSetPropertyImpl(objPartManager, new[] { typeof(CT_DLbl), typeof(CT_DLbls) }, false);
            if (setPropImpl == null)
            {
                return;
            }

            CT_Boolean value = CT_Boolean.Read(objPartManager, ElementNamespaceContext.Chart);
            setPropImpl.SetProperty(ElementPropertyIds.CT_DLbls_ShowBubbleSize, value);
        }

        /// <summary>
        /// The separator is stored as a plain string, not wrapped in a CT_ type.
        /// </summary>
        public static void LoadSeparator(XmlPartManagerBase partManager)
        {
            var objPartManager = partManager as ObjectModelChartPartManager;

            var setPropImpl = SerializationUtils.GetISupportSetPropertyImpl(objPartManager, new[] { typeof(CT_DLbl), typeof(CT_DLbls) }, false);
            if (setPropImpl == null)
            {
                return;
            }

            // The value is taken from the element's text content through the read manager, not
            // from an attribute reader like the other handlers use.
            string value = objPartManager.XmlReadManager.CurrentElementValue;
            setPropImpl.SetProperty(ElementPropertyIds.CT_DLbls_Separator, value);
        }

        /// <summary>
        /// Sets the 3D view's x rotation. It is read as a signed byte, so negative angles can be
        /// represented.
        /// </summary>
        public static void LoadRotX(XmlPartManagerBase partManager)
        {
            var objPartManager = partManager as ObjectModelChartPartManager;
            var view3D = Get<CT_View3D>(objPartManager, false);
            if (view3D == null)
            {
                return;
            }

            sbyte val;
            CT_RotX.Read(objPartManager, out val);
            CT_RotX x = new CT_RotX { Val = val };
            view3D.RotX = x;
        }

        /// <summary>
        /// Sets the 3D view's height percentage, read as an unsigned 16-bit value.
        /// </summary>
        public static void LoadHPercent(XmlPartManagerBase partManager)
        {
            var objPartManager = partManager as ObjectModelChartPartManager;
            var view3D = Get<CT_View3D>(objPartManager, false);
            if (view3D == null)
            {
                return;
            }

            ushort val;
            CT_HPercent.Read(objPartManager, out val);
            CT_HPercent x = new CT_HPercent { Val = val };
            view3D.HPercent = x;
        }

        /// <summary>
        /// Sets the 3D view's y rotation. Unlike RotX it is read as an unsigned 16-bit value, so it
        /// cannot hold negative angles.
        /// </summary>
        public static void LoadRotY(XmlPartManagerBase partManager)
        {
            var objPartManager = partManager as ObjectModelChartPartManager;
            var view3D = Get<CT_View3D>(objPartManager, false);
            if (view3D == null)
            {
                return;
            }

            ushort val;
            CT_RotY.Read(objPartManager, out val);
            CT_RotY x = new CT_RotY { Val = val };
            view3D.RotY = x;
        }

    }
}
