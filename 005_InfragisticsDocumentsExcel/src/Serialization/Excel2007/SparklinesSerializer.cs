/*
 * Writes a worksheet's sparkline groups as an x14 sparklineGroups block inside an ext element of
 * the worksheet part. Save opens ext and sparklineGroups, then writes one sparklineGroup per group
 * that has sparklines. Each sparklineGroup holds attributes, color elements, an optional
 * date-range f element and a sparklines list, and both outer elements are closed at the end.
 * Attribute values are compared against the defaults SparklineExtensions applies on load, and only
 * differing values are handed to the writer. Element starts and ends are balanced by hand through
 * writer, so every opening call needs a matching WriteEndElement.
 */
using System;
using Infragistics.Documents.Excel.Sparklines;



using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.Excel.Serialization.XLSX.SML2009;
using Infragistics.Documents.Excel.Serialization.XLSX;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    #region SparklinesSerializer
    internal class SparklinesSerializer
    {
        #region Private members

        /// <summary>
        /// Worksheet whose SparklineGroups are written; it is also passed to each color writer.
        /// </summary>
        private Worksheet _worksheet;

        #endregion Private members

        #region Constructor

        public SparklinesSerializer(Worksheet ws)
        {
            _worksheet = ws;
        }

        #endregion Constructor

        #region Methods

        #region Public Methods

        #region SaveData
        /// <summary>
        /// Nothing is written when there are no groups or when every group is empty. For example,
        /// two groups with zero sparklines each produce no ext element at all.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager,XmlWriteManager writer)
        {
            // write x14 namespace required for spark lines on a worksheet
            SparklineGroupCollection groups = _worksheet.SparklineGroups;
            
            // if no sparklines total, do not save out
            if (groups.Count == 0) { return; }
            bool elementsWritten = false;
            foreach (SparklineGroup group in groups) {
                if (group.Sparklines.Count > 0) {
                    elementsWritten = true;
                    break; 
                }
            }

            if (!elementsWritten) { return; }
            
           // Opens the ext element with its fixed URI and the x14 namespace. It stays open until
           // the last WriteEndElement at the end of this method, which runs after sparklineGroups
           // is closed.
           NamespaceDefinitions.SpreadsheetMLMain.WriteExtElement(partManager,
                    "{05C60535-1F16-4fd2-B633-F4F36F0B64E0}",
                    "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main");

            WriteSparklineGroupsElement(partManager);
                

            foreach (SparklineGroup group in groups)
            {
                // Empty groups are skipped, consistent with the earlier check, so no
                // sparklineGroup element is written without sparklines.
                if (group.Sparklines.Count == 0) { continue; }
                // Each nullable stays null unless the group's value differs from the load default.
                // The defaults are false for flags, Zero for blank display, 0.75 for line weight,
                // 0 for axis bounds, and the enum's zero value for type and axis kinds.
                double? groupLineWeight = null;
                double? minVAxisVal = null;
                double? maxVAxisVal = null;

                ST_SparklineType? type = null;
                bool? dateAxis = null;
                ST_DispBlanksAs? emptyDisp = null;
                bool? highlight = null;
                bool? markers = null;
                bool? first = null;
                bool? high = null;
                bool? last = null;
                bool? low = null;
                bool? negative = null;
                bool? displayXAx = null;
                bool? displayHidden = null;
                bool? rightToLeft = null;

                ST_SparklineAxisMinMax? maxAxType = null;
                ST_SparklineAxisMinMax? minAxType = null;

                if (group.DateAxis) { dateAxis = true; }
                // For example, DisplayBlanksAs Gap gives emptyDisp gap. Zero leaves emptyDisp
                // null, because the loader restores Zero when the attribute is absent.
                if (group.DisplayBlanksAs != SparklineDisplayBlanksAs.Zero) { emptyDisp = group.DisplayBlanksAs.ToXLSX(); }
                if (group.DisplayHidden) { displayHidden = true;}
                if (group.DisplayXAxis) { displayXAx = true; }
                if (group.FirstPoint) { first = true; }
                if (group.HighPoint) { high = true; }
                if (group.LastPoint) { last = true; }
                // A line weight of 1.5 is written, while exactly 0.75 is left out and restored by
                // the loader.
                if (group.LineWeight != 0.75) { groupLineWeight = group.LineWeight; }
                if (group.LowPoint) { low = true; }
                // A manual bound of 0 is not written. When the bound is absent, the loader leaves
                // it unassigned.
                if (group.VerticalAxisMax != 0) { maxVAxisVal = group.VerticalAxisMax; }
                if (group.VerticalAxisMaxType != 0) { maxAxType = group.VerticalAxisMaxType.ToXLSX(); }
                if (group.VerticalAxisMin != 0) { minVAxisVal = group.VerticalAxisMin; }
                if (group.VerticalAxisMinType != 0) { minAxType = group.VerticalAxisMinType.ToXLSX(); }
                if (group.Markers) { markers = true; }
                if (group.NegativePoints) { negative = true; }
                if (group.RightToLeft) { rightToLeft = true; }
                if (group.Type != 0) { type = group.Type.ToXLSX(); }

                // Opens the sparklineGroup element with these attributes. It is closed by the last
                // WriteEndElement inside the loop, after the colors, date range and sparklines.
                CT_SparklineGroup.Write(partManager,"http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/sparklineGroup",
                    dateAxis,
                    emptyDisp,
                    displayHidden,
                    displayXAx,
                    first,
                    high,
                    last,
                    groupLineWeight,
                    low,
                    maxVAxisVal,
                    minVAxisVal,
                    markers,
                    maxAxType,
                    minAxType,
                    negative,
                    rightToLeft,
                    type);


                //colors
                if (group.ColorSeries != null)
                {
                    // Color elements are written in the order series, negative, axis, markers,
                    // first, last, high, low, and each is written only when set.
                    group.ColorSeries.WriteColorElement(partManager, writer, _worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorSeries");
                }
                if (group.ColorNegativePoints != null)
                {
                    group.ColorNegativePoints.WriteColorElement(partManager, writer, _worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorNegative");
                }
                if (group.ColorAxis != null)
                {
                    group.ColorAxis.WriteColorElement(partManager, writer, _worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorAxis");
                }
                if (group.ColorMarkers != null)
                {
                    group.ColorMarkers.WriteColorElement(partManager, writer, _worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorMarkers");
                }
                if (group.ColorFirstPoint != null)
                {
                    group.ColorFirstPoint.WriteColorElement(partManager, writer, _worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorFirst");
                }
                if (group.ColorLastPoint != null)
                {
                    group.ColorLastPoint.WriteColorElement(partManager, writer, _worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorLast");
                }
                if (group.ColorHighPoint != null)
                {
                    group.ColorHighPoint.WriteColorElement(partManager, writer, _worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorHigh");
                }
                if (group.ColorLowPoint != null)
                {
                    group.ColorLowPoint.WriteColorElement(partManager, writer, _worksheet, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/colorLow");
                }
                // The date-range formula is converted to its saved text by the save manager and
                // written as an f element, which the following WriteEndElement closes. This is the
                // counterpart of the loader's SetDateRange call.
                if (group.DateRangeFormula != null)
                {
                    string formula = saveManager.GetSerializableFormula(group.DateRangeFormula);
                    Documents.OfficeOpenXml.Excel.NamespaceDefinitions.Excel2006Main.WriteFElement(partManager, formula);
                    writer.WriteEndElement();
                }

                if (group.Sparklines.Count > 0)
                {
                    // Opens the sparklines list. Each child sparkline holds an f element with its
                    // data range and a sqref element with its location's first cell.
                    WriteStartElement(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/sparklines");

                    foreach (Sparkline spark in group.Sparklines)
                    {
                        WriteStartElement(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/sparkline");
                        // write out the Formula element
                        WorksheetCellAddress singleCellRef = new WorksheetCellAddress(spark.Location.FirstRow, spark.Location.FirstColumnInternal);
                        // Only the top-left cell of Location is written as the sqref, even if
                        // Location covers more cells.
                        string sparkRef = singleCellRef.ToString();
                        // A resolved DataRegion is written in A1 form. Otherwise DataRegionName is
                        // written as stored, which covers ranges the loader could not map to a
                        // worksheet, such as the bracketed text built on load.
                        string region = spark.DataRegion != null ? spark.DataRegion.ToString(CellReferenceMode.A1, true, true, true) : spark.DataRegionName;
                        // F element
                        Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.Excel2006Main.WriteFElement(partManager, region);
                        writer.WriteEndElement();

                        // write out Sqref element
                        Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.Excel2006Main.WriteSqrefElement(partManager, sparkRef);
                        writer.WriteEndElement(); // sqref

                        writer.WriteEndElement(); // x14:sparkline

                    }
                    // x14:sparklines endelement
                    writer.WriteEndElement();
                }

                // sparklineGroup end element
                writer.WriteEndElement();
            }
            writer.WriteEndElement(); //x14:sparklineGroups
            writer.WriteEndElement(); //ext
        }
        /// <summary>
        /// Opens sparklineGroups and declares the xm prefix for the excel/2006 main namespace on
        /// it. The element is left open for Save to close.
        /// </summary>
        public static void WriteSparklineGroupsElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement("http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/sparklineGroups");
            partManager.XmlWriteManager.WriteAttribute(
                "xmlns",
                "xm",null,
                "http://schemas.microsoft.com/office/excel/2006/main" );
        }
        #endregion SaveData
        #endregion Public Methods

        /// <summary>
        /// Opens an element and leaves it open, so callers must close it with WriteEndElement on
        /// the same writer.
        /// </summary>
        public static void WriteStartElement(XmlPartManagerBase partManager, string elementName)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName);
        }

        #endregion Methods
    }
    #endregion SparklinesSerializer
}
