/*
 * Fills chart extension objects while a chart part is read: each handler runs for one named
 * element, looks up the object it belongs to with Get on the part manager's context, and stores
 * values there. Handlers that create a container push it onto the context stack so that handlers
 * for nested elements can find it. LoadExt_Chart pushes a data-labels or data-labels-range
 * extension; the Chart2012 handlers and LoadDataLabelsRange look these up, and LoadDataLabelsRange
 * pushes the range object that LoadF_Chart2012 fills. When the expected context object is not
 * found, a handler returns without reading anything.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007 {
    using System;
    using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Infragistics.Documents.Excel.Serialization.XLSX.DML;
    using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
    using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart2012;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    /// <summary>
    /// A class that deserializes OOXML file and creates an Excel object model.
    /// </summary>
    internal partial class ChartDeserializer {

        /// <summary>
        /// Gets or sets the Workbook object to save into.
        /// </summary>
        /// <value>
        /// The Workbook object to save into.
        /// </value>
        public Workbook Workbook { get; set; }

        /// <summary>
        /// Gets or sets full path and the name of the part to be loaded.
        /// </summary>
        /// <value>
        /// The full path and the name of the part to be loaded.
        /// </value>
        public String PartName { get; set; }

        /// <summary>
        /// Passes the lookup and the assert flag straight to SerializationUtils.Get; every handler
        /// here treats a null result as "no matching parent" and stops.
        /// </summary>
        private static T Get<T>(XmlPartManagerBase partManager, bool assert = false) {
            return SerializationUtils.Get<T>(partManager, assert);
        }

        /// <summary>
        /// Objects pushed here become the context that later handlers for child elements retrieve
        /// through Get, so a push must happen before those children are read.
        /// </summary>
        private static void Push(XmlPartManagerBase partManager, object context) {
            partManager.ContextStack.Push(context);
        }

        #region NamedElement handlers

        /// <summary>
        /// Without an extension list in context there is nowhere to store the extension, so the
        /// element is ignored.
        /// </summary>
        public static void LoadExt_Chart(XmlPartManagerBase partManager) {
            var chartPartManager = partManager as ObjectModelChartPartManager;
            var extensionList = Get<CT_ExtensionList>(chartPartManager);
            if (extensionList == null) { return; }

            String uri;
            CT_Extension.Read(chartPartManager, out uri);

            // The URI decides the extension type; the data-labels check runs first, and the first
            // match is added, pushed and ends the handler.
            var dataLabels = CT_Extension_DataLabels.TryCreate(uri);
            if (dataLabels != null) {
                extensionList.List.Add(dataLabels);
                Push(chartPartManager, dataLabels);
                return;
            }

            var dataLabelsRange = CT_Extension_DataLabelsRange.TryCreate(uri);
            if (dataLabelsRange != null) {
                extensionList.List.Add(dataLabelsRange);
                Push(chartPartManager, dataLabelsRange);
                return;
            }

            // An unrecognised URI is kept as a plain extension with only its Uri, but nothing is
            // pushed, so it gets no context of its own for nested elements.
            var chartExtension = new CT_Extension { Uri = uri };
            extensionList.List.Add(chartExtension);

        }

        /// <summary>
        /// Stores the element's boolean value as ShowLeaderLines on the data-labels extension that
        /// LoadExt_Chart pushed.
        /// </summary>
        public static void LoadShowLeaderLines_Chart2012(XmlPartManagerBase partManager) {
            var chartPartManager = partManager as ObjectModelChartPartManager;
            var dataLabels = Get<CT_Extension_DataLabels>(chartPartManager);
            if (dataLabels == null) { return; }
            var showLeaderLines = CT_Boolean.Read(chartPartManager, ElementNamespaceContext.Chart);
            dataLabels.ShowLeaderLines = showLeaderLines;
        }

        /// <summary>
        /// Reads the same kind of boolean element, but stores it as ShowDataLabelsRange.
        /// </summary>
        public static void LoadShowDataLabelsRange_Chart2012(XmlPartManagerBase partManager) {
            var chartPartManager = partManager as ObjectModelChartPartManager;
            var dataLabels = Get<CT_Extension_DataLabels>(chartPartManager);
            if (dataLabels == null) { return; }
            var showLeaderLines = CT_Boolean.Read(chartPartManager, ElementNamespaceContext.Chart);
            dataLabels.ShowDataLabelsRange = showLeaderLines;
        }

        /// <summary>
        /// Creates an empty lines object and pushes it, so nested elements can fill its contents.
        /// </summary>
        public static void LoadLeaderLines_Chart2012(XmlPartManagerBase partManager) {
            var chartPartManager = partManager as ObjectModelChartPartManager;
            var dataLabels = Get<CT_Extension_DataLabels>(chartPartManager);
            if (dataLabels == null) { return; }
            CT_ChartLines leaderLines = new CT_ChartLines();
            dataLabels.LeaderLines = leaderLines;
            Push(chartPartManager, leaderLines);
        }

        /// <summary>
        /// Attaches a new layout to the data-labels extension and pushes it as the context for the
        /// layout's child elements.
        /// </summary>
        public static void LoadLayout_Chart2012(XmlPartManagerBase partManager) {
            var chartPartManager = partManager as ObjectModelChartPartManager;
            var dataLabels = Get<CT_Extension_DataLabels>(chartPartManager);
            if (dataLabels == null) { return; }
            CT_Layout layout = new CT_Layout();
            dataLabels.Layout = layout;
            Push(chartPartManager, layout);
        }

        /// <summary>
        /// Needs the range extension pushed by LoadExt_Chart; the new range object is pushed so
        /// that LoadF_Chart2012 can find it.
        /// </summary>
        public static void LoadDataLabelsRange(XmlPartManagerBase partManager) {
            var chartPartManager = partManager as ObjectModelChartPartManager;
            var dataLabelsRange = Get<CT_Extension_DataLabelsRange>(chartPartManager);
            if (dataLabelsRange == null) { return; }
            CT_SeriesDataLabelsRange range = new CT_SeriesDataLabelsRange();
            dataLabelsRange.DataLabelsRange = range;
            Push(chartPartManager, range);
        }

        public static void LoadF_Chart2012(XmlPartManagerBase partManager) {
            var chartPartManager = partManager as ObjectModelChartPartManager;
            var dataLabelsRange = Get<CT_SeriesDataLabelsRange>(chartPartManager);
            if (dataLabelsRange == null) { return; }
            // The text of the current element becomes F on the range pushed by
            // LoadDataLabelsRange.
            dataLabelsRange.F = partManager.XmlReadManager.CurrentElementValue;
        }

        /// <summary>
        /// propId chooses which property of the text list style receives the parsed paragraph
        /// properties, so one helper can serve several level elements.
        /// </summary>
        public static void LoadLvlpPrHelper(XmlPartManagerBase partManager, ElementPropertyIds propId)
        {
            ObjectModelChartPartManager chartPartManager = partManager as ObjectModelChartPartManager;
            var txStyles = Get<CT_TextListStyle_DML>(chartPartManager);
            if (txStyles == null) { return; }
            var pPr = CT_TextParagraphProperties_DML.Read(partManager);
            txStyles.SetProperty(propId, pPr);
            // Pushed after it is stored so that nested elements are read into the same instance
            // the style now holds.
            Push(chartPartManager, pPr);
        }
        #endregion NamedElement handlers
    }
}
