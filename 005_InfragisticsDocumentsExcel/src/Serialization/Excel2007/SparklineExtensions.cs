/*
 * Converts sparkline data read from the XLSX x14 extension (CT_SparklineGroup, CT_Sparkline) into
 * the workbook's SparklineGroup and Sparkline objects. It also maps the three sparkline
 * enumerations between their XLSX and object-model forms in both directions. Loading a group
 * copies its colors and flags, then builds each child Sparkline through the Sparkline overload,
 * which resolves the sparkline's cell and data range against the worksheet. When an attribute is
 * absent, the loader applies the same default value that SparklinesSerializer compares against
 * before writing. The ToXLSX methods are the reverse mappings that the serializer calls when
 * saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Infragistics.Documents.Excel.Sparklines;

using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.Excel.Serialization.XLSX.SML2009;
using Infragistics.Documents.Excel.Serialization.XLSX;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    #region SparklineExtensions
    internal static class SparklineExtensions
    {
        #region Methods

        #region Public Methods

        #region SparklineGroup
        /// <summary>
        /// Every scalar property of instance is overwritten, either from its attribute or from a
        /// default. A color property is assigned only when its element is present, so an absent
        /// color element leaves the instance's current color in place. The Sparklines collection is
        /// rebuilt from the file rather than merged into.
        /// </summary>
        public static void InitializeFrom(this SparklineGroup instance, CT_SparklineGroup group, 
            Worksheet ws, WorkbookLoadManagerExcel2007 loadManager)
        {
            if (group.ColorAxis != null) { instance.ColorAxis = group.ColorAxis.ResolveColorInfo(loadManager); }

            if (group.ColorFirst != null) { instance.ColorFirstPoint = group.ColorFirst.ResolveColorInfo(loadManager); }

            if (group.ColorHigh != null) { instance.ColorHighPoint = group.ColorHigh.ResolveColorInfo(loadManager); }

            if (group.ColorLast != null) { instance.ColorLastPoint = group.ColorLast.ResolveColorInfo(loadManager); }

            if (group.ColorLow != null) { instance.ColorLowPoint = group.ColorLow.ResolveColorInfo(loadManager); }

            if (group.ColorMarkers != null) { instance.ColorMarkers = group.ColorMarkers.ResolveColorInfo(loadManager); }

            if (group.ColorNegative != null) { instance.ColorNegativePoints = group.ColorNegative.ResolveColorInfo(loadManager); }

            if (group.ColorSeries != null) { instance.ColorSeries = group.ColorSeries.ResolveColorInfo(loadManager); }

            // A missing boolean attribute is read as false. For example, a group with no markers
            // attribute gets Markers = false, and the serializer writes nothing for false.
            instance.DateAxis = group.DateAxis.HasValue ? group.DateAxis.Value : false;

            // An absent displayEmptyCellsAs falls back to zero. This matches the serializer, which
            // leaves the attribute out only when DisplayBlanksAs is Zero.
            instance.DisplayBlanksAs = group.DisplayEmptyCellsAs.HasValue ? group.DisplayEmptyCellsAs.Value.ToIGValue() : ST_DispBlanksAs.zero.ToIGValue();

            instance.DisplayHidden = group.DisplayHidden.HasValue ? group.DisplayHidden.Value : false;

            instance.DisplayXAxis = group.DisplayXAxis.HasValue ? group.DisplayXAxis.Value : false;

            instance.FirstPoint = group.First.HasValue ? group.First.Value : false;

            instance.HighPoint = group.High.HasValue ? group.High.Value : false;

            instance.LastPoint = group.Last.HasValue ? group.Last.Value : false;

            // An absent lineWeight becomes 0.75, the same value the serializer compares against
            // before deciding whether to write the attribute.
            instance.LineWeight = group.LineWeight.HasValue ? group.LineWeight.Value : .75;

            instance.LowPoint = group.Low.HasValue ? group.Low.Value : false;

            instance.Markers = group.Markers.HasValue ? group.Markers.Value : false;

            instance.NegativePoints = group.Negative.HasValue ? group.Negative.Value : false;

            instance.RightToLeft = group.RightToLeft.HasValue ? group.RightToLeft.Value : false;

            // Type defaults to line, and both vertical axis kinds default to individual, when
            // their attributes are absent.
            instance.Type = group.Type.HasValue ? group.Type.Value.ToIGValue() : ST_SparklineType.line.ToIGValue();

            instance.VerticalAxisMaxType = group.MaxAxisType.HasValue ? group.MaxAxisType.Value.ToIGValue() : ST_SparklineAxisMinMax.individual.ToIGValue();

            instance.VerticalAxisMinType = group.MinAxisType.HasValue ? group.MinAxisType.Value.ToIGValue() : ST_SparklineAxisMinMax.individual.ToIGValue();

            // Manual axis bounds are assigned only when present, so an absent bound keeps whatever
            // value the instance already had.
            if (group.ManualMax.HasValue) { instance.VerticalAxisMax = group.ManualMax.Value; }

            if (group.ManualMin.HasValue) { instance.VerticalAxisMin = group.ManualMin.Value; }

            // range separate from data region, from the x14 extensions
            if(!string.IsNullOrEmpty(group.F)) { instance.SetDateRange(@group.F, null); }

            // Clearing first makes the collection match the file's list exactly, so loading the
            // same group twice does not duplicate entries. Each new sparkline is then added at
            // index Count, which keeps the file's order.
            instance.Sparklines.Clear();
            foreach (CT_Sparkline spark in group.Sparklines)
            {
                Sparkline newSpark = new Sparkline();
                // The load manager's ordered external references are passed along so that a data
                // range referring to another workbook can be parsed.
                newSpark.InitializeFrom(spark, ws, loadManager.OrderedExternalReferences);
                instance.Sparklines.AddCore(instance.Sparklines.Count, newSpark, newSpark.Location, newSpark.DataRegion, newSpark.DataRegionName, false);

            }
        }
        #endregion SparklineGroup

        #region Sparkline
        /// <summary>
        /// The location comes from the first non-empty sqref entry. The data range comes from the f
        /// text, parsed in A1 mode relative to that location's first cell. When the parse names a
        /// worksheet, the data region is taken from that worksheet's region cache. Otherwise
        /// InitializeRegions receives a null region together with the address text.
        /// </summary>
        public static void InitializeFrom(this Sparkline instance, CT_Sparkline sparkline, Worksheet ws, List<WorkbookReferenceBase> indexedReferencesDuringLoad)
        {
            string regionAddress = null;
            string location = null;
            WorksheetRegion locationRegion = null;

            // Only the first non-empty sqref entry is used and later entries are ignored. For
            // example, entries "", "B2" and "C3" give the location "B2".
            foreach (string s in sparkline.Sqref.Text)
            {
                if (string.IsNullOrEmpty(s)) { continue; }
                location = s;
                locationRegion = ws.GetRegion(location, ws.CellReferenceMode);
                break;
            }

            regionAddress = sparkline.F;

            // The work list belongs to Worksheet and is shared, not local. It is cleared in the
            // finally block even when parsing throws, because entries left behind would be read as
            // the first tuple by the next parse.
            List<Tuple<Worksheet, WorksheetRegionAddress, string>> workList = Worksheet.TempRegionAddressWorkList;

            try
            {
                const CellReferenceMode referenceMode = CellReferenceMode.A1;
                // Parsing fills workList with tuples of worksheet, parsed address and text. The
                // branches below read only the first tuple.
                var s = Utilities.ParseRegionAddressAsFormula(regionAddress, ws, locationRegion.FirstRow, locationRegion.FirstColumnInternal,
                                                               referenceMode, "dataRange", "LE_InvalidRegion",
                                                               workList, indexedReferencesDuringLoad, FormulaType.Formula);

                WorksheetRegion dataRegion = null;

                // Only the first tuple is inspected, so a range made of several areas resolves to
                // its first area here.
                if (workList.Count > 0 && workList[0].Item1 != null)
                {
                    // If the reference was an absolute address, the ParseRegionAddressAsFormula may throw away the 
                    // worksheet reference so use the worksheet from the work tuple.
                    dataRegion = workList[0].Item1.GetCachedRegion(workList[0].Item2);
                }
                else if (workList.Count == 1 && workList[0].Item3 != null && workList[0].Item3.Contains("["))
                {
                    // This runs when no worksheet was resolved but the single tuple's text
                    // contains "[". The address is rebuilt as that text followed by the parsed
                    // address, dataRegion stays null, and this rebuilt text is what
                    // InitializeRegions receives.
                    regionAddress = workList[0].Item3 + workList[0].Item2.ToString(false, false, ws.CurrentFormat, referenceMode);
                }

                instance.InitializeRegions(locationRegion, dataRegion, regionAddress);
            }
            finally
            {
                workList.Clear();
            }
        }
        #endregion Sparkline

        #region SparklineDisplayBlanksAs
        /// <summary>
        /// Maps XLSX displayEmptyCellsAs values to the object model. Any value outside the three
        /// handled members yields Span.
        /// </summary>
        public static SparklineDisplayBlanksAs ToIGValue(this ST_DispBlanksAs instance) 
        {
            SparklineDisplayBlanksAs dispBlanksAs =  SparklineDisplayBlanksAs.Span;
            switch (instance)
            {
                case ST_DispBlanksAs.gap:
                    dispBlanksAs = SparklineDisplayBlanksAs.Gap;
                    break;
                case ST_DispBlanksAs.span:
                    dispBlanksAs = SparklineDisplayBlanksAs.Span;
                    break;
                case ST_DispBlanksAs.zero:
                    dispBlanksAs = SparklineDisplayBlanksAs.Zero;
                    break;
            }
            return dispBlanksAs;
        }
        /// <summary>
        /// Reverse mapping used when saving. Any value outside the three handled members yields
        /// span.
        /// </summary>
        public static ST_DispBlanksAs ToXLSX(this SparklineDisplayBlanksAs instance)
        {
            ST_DispBlanksAs dispBlanksAs = ST_DispBlanksAs.span;
            switch (instance)
            {
                case SparklineDisplayBlanksAs.Gap :
                    dispBlanksAs = ST_DispBlanksAs.gap;
                    break;
                case SparklineDisplayBlanksAs.Span :
                    dispBlanksAs = ST_DispBlanksAs.span;
                    break;
                case SparklineDisplayBlanksAs.Zero:
                    dispBlanksAs = ST_DispBlanksAs.zero;
                    break;
            }
            return dispBlanksAs;
        }
        #endregion SparklineDisplayBlanksAs

        #region SparklineType
        /// <summary>
        /// Maps the XLSX sparkline type. Any value outside column, line and stacked yields Line.
        /// </summary>
        public static SparklineType ToIGValue(this ST_SparklineType instance)
        {
            SparklineType sType = SparklineType.Line;
            switch (instance)
            {
                case ST_SparklineType.column:
                    sType = SparklineType.Column;
                    break;
                case ST_SparklineType.line:
                    sType = SparklineType.Line;
                    break;
                case ST_SparklineType.stacked :
                    sType = SparklineType.Stacked;
                    break;
            }
            return sType;
        }
        /// <summary>
        /// Reverse mapping used when saving. Any value outside the three handled members yields
        /// line.
        /// </summary>
        public static ST_SparklineType ToXLSX(this SparklineType instance)
        {
            ST_SparklineType sType = ST_SparklineType.line;
            switch (instance)
            {
                case SparklineType.Column:
                    sType = ST_SparklineType.column;
                    break;
                case SparklineType.Line:
                    sType = ST_SparklineType.line;
                    break;
                case SparklineType.Stacked :
                    sType = ST_SparklineType.stacked;
                    break;
            }
            return sType;
        }
        #endregion SparklineType

        #region SparklineAxisMinMax
        /// <summary>
        /// Maps the XLSX axis minimum/maximum kind. Any value outside custom, group and individual
        /// yields Individual.
        /// </summary>
        public static SparklineAxisMinMax ToIGValue(this ST_SparklineAxisMinMax instance)
        {
            SparklineAxisMinMax sm = SparklineAxisMinMax.Individual;
            switch (instance)
            {
                case ST_SparklineAxisMinMax.custom :
                    sm = SparklineAxisMinMax.Custom;
                    break;
                case ST_SparklineAxisMinMax.group:
                    sm = SparklineAxisMinMax.Group;
                    break;
                case ST_SparklineAxisMinMax.individual :
                    sm = SparklineAxisMinMax.Individual;
                    break;
            }
            return sm;
        }
        /// <summary>
        /// Reverse mapping used when saving. Any value outside the three handled members yields
        /// individual.
        /// </summary>
        public static ST_SparklineAxisMinMax ToXLSX(this SparklineAxisMinMax instance)
        {
            ST_SparklineAxisMinMax sm = ST_SparklineAxisMinMax.individual;
            switch (instance)
            {
                case SparklineAxisMinMax.Custom:
                    sm = ST_SparklineAxisMinMax.custom;
                    break;
                case SparklineAxisMinMax.Group:
                    sm = ST_SparklineAxisMinMax.group;
                    break;
                case SparklineAxisMinMax.Individual:
                    sm = ST_SparklineAxisMinMax.individual;
                    break;
            }
            return sm;
        }
        #endregion SparklineAxisMinMax

        #endregion Public Methods

        #endregion Methods
    }
    #endregion SparklineExtensions
}
