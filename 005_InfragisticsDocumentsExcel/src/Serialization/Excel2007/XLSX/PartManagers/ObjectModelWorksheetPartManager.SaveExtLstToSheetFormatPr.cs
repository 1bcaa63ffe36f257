/*
 * Writes the SpreadsheetML elements of a worksheet part during an Excel 2007 save: cell formulas,
 * rows and sheet data, panes and selections, hyperlinks, merged cells, protected ranges, page
 * setup, headers and footers, legacy drawings, calculation settings and the extension list. Each
 * element is written in the same way: a SpreadsheetMLMain.Write*Element call opens the element
 * with its attributes, any child elements follow, and XmlWriteManager.WriteEndElement closes it,
 * so every open must be matched by exactly one close. Container elements skip themselves when they
 * have nothing to hold, then loop over their items through the matching single-item method. Sheet
 * data and the extension list return a WorkItem, and their closing tag is written in a
 * continuation once the chunked work finishes. The static methods take an XmlPartManagerBase and
 * PrintOptionsBase rather than this instance.
 */
#pragma warning disable CA1305

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Infragistics.Documents.Core;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Excel;
    using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
    using Infragistics.Documents.Excel.FormulaUtilities;
    using modelNamespaces = Infragistics.Documents.OfficeOpenXml.Excel;
    using modelPartManagers = Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

    /// <summary>
    /// Manager object which manages how a SpreadsheetML Worksheet is written and
    /// read to/from the object model.
    ///
    /// This is a singleton class, meaning that only 1 instance of this class is created
    /// to read and save all SpreadsheetML Worksheets. Information about what is taking
    /// place is passed into and returned using via parameters.
    /// </summary>
    internal sealed partial class ObjectModelWorksheetPartManager : modelPartManagers.WorksheetPartManager
    {
        #region Member Variables


        #endregion  // Member Variables

        #region Methods

        #region Private Methods

        /// <summary>
        /// Returns null and writes nothing when there is no slicer, no conditional formatting with
        /// x14 content, no sparkline serializer for this worksheet and no 3D data validation.
        /// Otherwise it opens extLst, writes the conditional formatting, sparkline and data
        /// validation extensions in that order, and closes extLst only after the slicer list work
        /// item has completed.
        /// </summary>
        private WorkItem SaveExtLstElement(WorkbookSaveManagerExcel2007 saveManager, List<KeyValuePair<DataValidationRule, WorksheetReferenceCollection>> dataValidations3d)
        {
            // The serializer dictionaries may be null when no sheet in the save needed them, so
            // each lookup is guarded and the variable stays null on a miss.
            var cfSerializer = default(ConditionalFormattingSerializer);
            if (saveManager._cfSerializers != null)
            {
                saveManager._cfSerializers.TryGetValue(this._worksheet, out cfSerializer);
            }

            var slicerSerializer = default(SparklinesSerializer);
            if (saveManager._sparklineSerializers != null)
            {
                saveManager._sparklineSerializers.TryGetValue(this._worksheet, out slicerSerializer);
            }

            // A sparkline serializer counts as extension content just by being present for this
            // worksheet, while conditional formatting counts only when it has x14 content.
            var anyExtensions = this._worksheet.HasSlicers ||
                                (cfSerializer != null && cfSerializer.HasX14Content) ||
                                slicerSerializer != null;

            var hasDataValidation = dataValidations3d != null && dataValidations3d.Count > 0;

            if (!anyExtensions && !hasDataValidation)
            {
                return null;
            }

            SpreadsheetMLMain.WriteExtLstElement(this);

            if (cfSerializer != null)
            {
                cfSerializer.SaveConditionalFormattingX14(this, saveManager, this.XmlWriteManager, false);
            }

            if (slicerSerializer != null)
            {
                slicerSerializer.Save(this, saveManager, this.XmlWriteManager);
            }

            this.SaveExtElement_DataValidations(saveManager, dataValidations3d);

            // The end tag is chained with Then so it is written after the asynchronous slicer
            // list, keeping the extLst element properly nested.
            return
                this.SaveExtElement_SlicerList()
                .Then(() => this.XmlWriteManager.WriteEndElement());
        }

        /// <summary>
        /// Writes the f element for one cell; cells without a single-target formula, and cells that
        /// are not the primary owner of the formula's value, get no f element at all.
        /// </summary>
        private void SaveFElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetRow row, short columnIndex, object cellValue)
        {
            var formula = cellValue as SingleTargetFormula;
            if (formula == null ||
                !formula.IsTargetThePrimaryOwnerOfValue)
            {
                return;
            }

            var content = default(string);
            var reference = default(string);
            var formulaType = modelNamespaces.ST_CellFormulaType.normal;
            var dt2 = false;
            var dtr = false;
            var reference1 = default(string);
            var reference2 = default(string);
            var si = default(uint?);

            // A data table interior cell writes its interior range as ref and its input cells as
            // r1/r2. With both input cells set, dt2 and dtr are true, r1 is the row input and r2
            // the column input; with only a column input, dt2 and dtr are false and r1 is the
            // column input.
            if (formula.IsDataTableInteriorFormula)
            {
                var dataTable = ((DataTableInteriorFormula)formula).DataTable;

                formulaType = modelNamespaces.ST_CellFormulaType.dataTable;
                reference = dataTable.InteriorCells.ToString(CellReferenceMode.A1, false, true, true);

                var columnInputCell = dataTable.ColumnInputCell;
                var rowInputCell = dataTable.RowInputCell;
                var dt2FAndR1IsNotNull = columnInputCell != null && rowInputCell != null;

                dt2 = dt2FAndR1IsNotNull;
                dtr = rowInputCell != null;
                reference1 = (rowInputCell ?? columnInputCell).ToString(CellReferenceMode.A1, false, true, true);

                if (dt2FAndR1IsNotNull)
                {
                    reference2 = columnInputCell.ToString(CellReferenceMode.A1, false, true, true);
                }
            }
            else if (formula.IsArrayInteriorFormula)
            {
                formulaType = modelNamespaces.ST_CellFormulaType.array;

                var arrayFormula = ((ArrayInteriorFormula)formula).ArrayFormula;
                reference = arrayFormula.CellRange.ToString(CellReferenceMode.A1, false, true, true);
                content = saveManager.GetSerializableFormula(arrayFormula);
            }
            else
            {
                content = saveManager.GetSerializableFormula(formula);

                switch (formula.Type)
                {
                    case FormulaType.Formula:
                    case FormulaType.NamedReferenceFormula:
                        formulaType = modelNamespaces.ST_CellFormulaType.normal;
                        break;
                    case FormulaType.ArrayFormula:
                        formulaType = modelNamespaces.ST_CellFormulaType.normal;
                        break;
                    // Shared formulas get their group index as si and the group region as ref when
                    // one is returned. The formula text is dropped unless the save manager reports
                    // the address as dirty, so most cells refer to the group only by si.
                    case FormulaType.SharedFormula:
                        formulaType = modelNamespaces.ST_CellFormulaType.shared;

                        var addressIsDirty = false;
                        WorksheetRegion sfsRegion;
                        si = saveManager.GetSharedGroupIndex(row.Worksheet, formula, out addressIsDirty, out sfsRegion);
                        if (sfsRegion != null)
                        {
                            reference = sfsRegion.ToString(CellReferenceMode.A1, false, true, true);
                        }

                        if (!addressIsDirty)
                        {
                            content = null;
                        }
                        break;
                    case FormulaType.ExternalNamedReferenceFormula:
                        formulaType = modelNamespaces.ST_CellFormulaType.normal;
                        break;
                }
            }

            // The calculate flag written on the f element comes from the cell's calc reference
            // asking to be recalculated on the next load.
            var forceCalculated = row.GetCellCalcReference(columnIndex).ShouldBeRecalculatedOnNextLoad();

            {
                SpreadsheetMLMain.WriteFElement(this, content, formulaType, false, reference, dt2, dtr, false, false, reference1, reference2, forceCalculated, si, false);
            }

            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Static so any part manager with print options can use it; writes headerFooter with its
        /// scale and align flags, then oddHeader and oddFooter children only for non-empty text.
        /// </summary>
        internal static void SaveHeaderFooterElement(XmlPartManagerBase partManager, PrintOptionsBase printOptions)
        {
            bool hasHeader = !string.IsNullOrEmpty(printOptions.Header);
            bool hasFooter = !string.IsNullOrEmpty(printOptions.Footer);

            // With no header or footer text and both flags true, nothing is written at all.
            if (!hasHeader && !hasFooter)
            {
                // only need to write out the HeaderFooter element if the
                // properties aren't in the default state already.
                if (printOptions.AlignHeadersAndFootersWithMargins &&
                    printOptions.ScaleHeadersAndFootersWithDocument)
                {
                    return;
                }
            }

            SpreadsheetMLMain.WriteHeaderFooterElement(partManager, false, false,
                printOptions.ScaleHeadersAndFootersWithDocument, printOptions.AlignHeadersAndFootersWithMargins);

            if (hasHeader)
            {
                // Only the odd header section is written, and only when it has text.
                // Writing empty strings for the other sections produces content that
                // Excel reports as invalid.
                //
                SpreadsheetMLMain.WriteOddHeaderElement(partManager, printOptions.Header);
                partManager.XmlWriteManager.WriteEndElement();
            }

            if (hasFooter)
            {
                SpreadsheetMLMain.WriteOddFooterElement(partManager, printOptions.Footer);
                partManager.XmlWriteManager.WriteEndElement();
            }

            // Closes the headerFooter element opened above, after any child elements.
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes one hyperlink element whose ref is the source cell when set, otherwise the source
        /// region.
        /// </summary>
        private void SaveHyperlinkElement(WorksheetHyperlink hyperlink)
        {
            WorkbookSaveManager.SeparateHyperlinkInfo(hyperlink,
                out var address, out var location, out var relativeReference);

            var relationshipId = default(string);

            // Only an external address gets a relationship; a location inside the workbook is
            // written as the location attribute without a relationship id (its address is empty).
            if (!string.IsNullOrEmpty(address))
            {
                // create a relationship to the external resource
                relationshipId = this.DocumentManager.CreateExternalRelationship(address,
                    this.ExcelDocumentManager.GetHyperlinkRelationshipType());
            }

            // A single source cell takes priority over the region for the ref attribute.
            var reference = hyperlink.SourceCell != null
                ? hyperlink.SourceCell.ToString(CellReferenceMode.A1, false, true, true)
                : hyperlink.SourceRegion.ToString(CellReferenceMode.A1, false, true, true);

            var display = hyperlink.DisplayText ?? hyperlink.TargetAddress;

            if (object.Equals(display, hyperlink.SourceRegion.TopRow.GetCellValueRaw(hyperlink.SourceRegion.FirstColumnInternal)))
            {
                display = null;
            }

            SpreadsheetMLMain.WriteHyperlinkElement(this, reference, relationshipId, location,
                hyperlink.ToolTip, hyperlink.DisplayText);

            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes nothing for a null relationship id. Under transitional conformance the
        /// legacyDrawing element is written directly; in other conformance classes it is wrapped in
        /// an alternate content block whose only choice requires the VML namespace.
        /// </summary>
        internal static void SaveLegacyDrawingElement(XmlPartManagerBase partManager, string relationshipId)
        {
            if (relationshipId == null)
            {
                return;
            }

            if (partManager.DocumentManager.Conformance == ST_ConformanceClass.transitional)
            {
                SpreadsheetMLMain.WriteLegacyDrawingElement(partManager, relationshipId);
                partManager.XmlWriteManager.WriteEndElement();
                return;
            }

            var vmlNs = VmlNamespace.Instance;

            partManager.XmlWriteManager.WriteAlternateContentElement(
                new[]
                {
                    new AlternateContentChoice(vmlNs,
                    () =>
                    {
                        SpreadsheetMLMain.WriteLegacyDrawingElement(partManager, relationshipId);
                        partManager.XmlWriteManager.WriteEndElement();
                    })
                }, null, true);
        }

        /// <summary>
        /// Same pattern as SaveLegacyDrawingElement, but for the legacyDrawingHF element: null id
        /// writes nothing, transitional writes it directly, other conformance classes wrap it in a
        /// VML alternate content choice.
        /// </summary>
        internal static void SaveLegacyDrawingHFElement(XmlPartManagerBase partManager, string relationshipIdLegacy)
        {
            if (relationshipIdLegacy == null)
            {
                return;
            }

            if (partManager.DocumentManager.Conformance == ST_ConformanceClass.transitional)
            {
                SpreadsheetMLMain.WriteLegacyDrawingHFElement(partManager, relationshipIdLegacy);
                partManager.XmlWriteManager.WriteEndElement();
                return;
            }

            var vmlNs = VmlNamespace.Instance;

            partManager.XmlWriteManager.WriteAlternateContentElement(
                new[]
                {
                    new AlternateContentChoice(vmlNs,
                    () =>
                    {
                        SpreadsheetMLMain.WriteLegacyDrawingHFElement(partManager, relationshipIdLegacy);
                        partManager.XmlWriteManager.WriteEndElement();
                    })
                }, null, true);
        }
        /// <summary>
        /// Writes the hyperlinks container only when the worksheet has hyperlinks, with one child
        /// per hyperlink through SaveHyperlinkElement.
        /// </summary>
        private void SaveHyperlinksElement()
        {
            if (!this._worksheet.HasHyperlinks)
            {
                return;
            }

            SpreadsheetMLMain.WriteHyperlinksElement(this);

            this._worksheet.Hyperlinks.ForEach(this.SaveHyperlinkElement);

            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes a single mergeCell element whose ref is the merged region in A1 form.
        /// </summary>
        private void SaveMergeCellElement(WorksheetMergedCellsRegion region)
        {
            SpreadsheetMLMain.WriteMergeCellElement(this, region.ToString(CellReferenceMode.A1, false, true, true));

            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// The merged regions come from the save manager; when the count is zero the mergeCells
        /// element is omitted, otherwise the count is written as an attribute ahead of the
        /// children.
        /// </summary>
        private void SaveMergeCellsElement()
        {
            var mergedCellsRegions = this.ExcelDocumentManager.SaveManager.GetMergedCellRegions(this._worksheet);

            var cellCountNullable = mergedCellsRegions.Count();
            var cellCount = cellCountNullable;

            if (cellCount == 0)
            {
                return;
            }

            SpreadsheetMLMain.WriteMergeCellsElement(this, (uint)cellCount);

            mergedCellsRegions.ForEach(this.SaveMergeCellElement);

            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// The expansion indicator flags use the resolved display option values, and the outline
        /// symbols flag is written as it is set.
        /// </summary>
        private void SaveOutlinePrElement()
        {
            SpreadsheetMLMain.WriteOutlinePrElement(this, false, this._worksheet.DisplayOptions.ShowExpansionIndicatorBelowGroupedRowsResolved,
                this._worksheet.DisplayOptions.ShowExpansionIndicatorToRightOfGroupedColumnsResolved, this._worksheet.DisplayOptions.ShowOutlineSymbols);

            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes the six margins (left, right, top, bottom, header, footer) straight from the
        /// print options.
        /// </summary>
        internal static void SavePageMarginsElement(XmlPartManagerBase partManager, PrintOptionsBase printOptions)
        {
            SpreadsheetMLMain.WritePageMarginsElement(partManager, printOptions.LeftMargin, printOptions.RightMargin,
                printOptions.TopMargin, printOptions.BottomMargin, printOptions.HeaderMargin, printOptions.FooterMargin);

            partManager.XmlWriteManager.WriteEndElement();
        }

        internal static void SavePageSetupElement(XmlPartManagerBase partManager, PrintOptionsBase printOptions)
        {
            // check the printoptions, if the printoptions is in its default state
            // then don't serialize anything out.
            //
            if (printOptions.ShouldSerializePageSetupInfo() == false)
            {
                return;
            }

            // When printer settings exist they are saved as their own part, and the relationship
            // id of that part (Item2 of the result) is written on pageSetup; it stays null if no
            // part is created.
            var relationshipId = default(string);

            if (printOptions.PrinterSettings != null)
            {
                var result = partManager.DocumentManager.CreatePart(
                    ObjectModelPrinterSettingsPartManager.Instance, printOptions.PrinterSettings, null).GetResult();

                if (result != null)
                {
                    relationshipId = result.Item2;
                }
            }

            // These defaults (scale 100, fit to one page wide and one page tall, down-then-over
            // order) are written for print options that are not PrintOptions; a PrintOptions
            // instance supplies its own values.
            var scale = 100;
            var fitToWidth = 1;
            var fitToHeight = 1;
            var pageOrder = ST_PageOrder.downThenOver;

            if (printOptions is PrintOptions)
            {
                var options = (PrintOptions)printOptions;

                scale = options.ScalingFactor;
                fitToWidth = options.MaxPagesHorizontally;
                fitToHeight = options.MaxPagesVertically;
                pageOrder = options.PageOrder.ToST_PageOrder();
            }

            // The useFirstPageNumber flag is true only when page numbering is set to use the start
            // page number.
            SpreadsheetMLMain.WritePageSetupElement(partManager, (uint)printOptions.PaperSize, null, null, (uint)scale,
                (uint)printOptions.StartPageNumber, (uint)fitToWidth, (uint)fitToHeight, pageOrder,
                printOptions.Orientation.ToST_Orientation(),
                true, printOptions.PrintInBlackAndWhite, printOptions.DraftQuality,
                printOptions.PrintNotes.ToST_CellComments(), printOptions.PageNumbering == PageNumbering.UseStartPageNumber,
                printOptions.PrintErrors.ToST_PrintError(), (uint)printOptions.Resolution, (uint)printOptions.VerticalResolution,
                (uint)printOptions.NumberOfCopies, relationshipId);

            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// fitToPage is true only when the worksheet's scaling type is FitToPages.
        /// </summary>
        private void SavePageSetUpPrElement()
        {
            SpreadsheetMLMain.WritePageSetUpPrElement(this, true, this._worksheet.PrintOptions.ScalingType == ScalingType.FitToPages);
            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes one pane element, taking its settings from the frozen pane settings when panes
        /// are frozen and from the unfrozen ones otherwise.
        /// </summary>
        private void SavePaneElement(DisplayOptions displayOptions)
        {
            var workbook = this.ExcelDocumentManager.Workbook;

            // Call VerifySelectionInfo or the old panes may not have selection information incase of
            // multiple selection and as a result we may end up writing out the active pane attribute
            // incorrectly.
            //
            displayOptions.VerifySelectionInfo();

            var activePane = displayOptions.ActivePane.ToST_Pane();

            if (displayOptions.PanesAreFrozen)
            {
                var fps = displayOptions.FrozenPaneSettings;
                var topLeftStr = (string)null;
                // The top-left cell of the lower-right pane is placed at the larger of the frozen
                // count and the first visible index. For example, 3 frozen rows with first row in
                // bottom pane 0 and no frozen columns gives a split of row 3 and column 0; if both
                // are 0, no topLeftCell is written.
                var xSplitFrozen = Math.Max(fps.FrozenColumns, fps.FirstColumnInRightPane);
                var ySplitFrozen = Math.Max(fps.FrozenRows, fps.FirstRowInBottomPane);

                if (xSplitFrozen > 0 || ySplitFrozen > 0)
                {
                    topLeftStr = CellAddress.GetCellReferenceString(ySplitFrozen, xSplitFrozen, workbook.CurrentFormat, true, true, -1, -1, false, CellReferenceMode.A1);
                }

                // The frozenSplit state keeps the split when the freeze is removed; otherwise the
                // state is plain frozen.
                var state = fps.KeepSplitIfRemoveFreeze ? ST_PaneState.frozenSplit : ST_PaneState.frozen;

                SpreadsheetMLMain.WritePaneElement(this, fps.FrozenColumns, fps.FrozenRows, topLeftStr, activePane, state);
            }
            else
            {
                var ups = displayOptions.UnfrozenPaneSettings;
                var topLeftStr = (string)null;

                // For unfrozen panes, topLeftCell is written only when both the first column in
                // the right pane and the first row in the bottom pane are greater than zero; the
                // split sizes come from the pane width and height.
                if (ups.FirstColumnInRightPane > 0 &&
                    ups.FirstRowInBottomPane > 0)
                {
                    topLeftStr = CellAddress.GetCellReferenceString(ups.FirstRowInBottomPane, ups.FirstColumnInRightPane, workbook.CurrentFormat, true, true, -1, -1, false, CellReferenceMode.A1);
                }

                SpreadsheetMLMain.WritePaneElement(this, ups.LeftPaneWidth, ups.TopPaneHeight, topLeftStr, activePane, ST_PaneState.split);
            }

            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes the background picture element only when the cache holds a background image
        /// relationship id.
        /// </summary>
        internal static void SavePictureElement(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, SheetSerializationCache cache)
        {
            // save out the background image if it has one
            if (cache.ImageBackgroundId == null)
            {
                return;
            }

            SpreadsheetMLMain.WritePictureElement(partManager, cache.ImageBackgroundId);
            partManager.XmlWriteManager.WriteEndElement();

        }

        /// <summary>
        /// The four flags come from the print options, and the grid lines set flag is always
        /// written as true.
        /// </summary>
        private void SavePrintOptionsElement(PrintOptions printOptions)
        {
            SpreadsheetMLMain.WritePrintOptionsElement(this, printOptions.CenterHorizontally, printOptions.CenterVertically,
                printOptions.PrintRowAndColumnHeaders, printOptions.PrintGridlines, true);

            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Transitional conformance writes the legacy XOR password, but falls back to the hash,
        /// salt and spin count form when the XOR value is 0. Other conformance classes always use
        /// that form.
        /// </summary>
        private void SaveProtectedRangeElement(WorksheetProtectedRange range)
        {
            var writeAsXorPassword = this.DocumentManager.Conformance == ST_ConformanceClass.transitional;

            if (writeAsXorPassword)
            {
                var pwVal = range.PasswordInfo.GetXorPasswordValue();
                if (pwVal == 0)
                {
                    writeAsXorPassword = false;
                }
            }

            var sqref = (string)null;
            // sqref joins the addresses of all ranges with spaces; with no ranges it stays null
            // and no sqref is written.
            if (range.Ranges.Count > 0)
            {
                var addresses = range.Ranges.Select(r => r.Address);
                sqref = WorksheetReferenceCollection.ToStringHelper(CellReferenceMode.A1, this._worksheet, addresses, " ");
            }

            if (writeAsXorPassword == false)
            {
                string saltVal;
                byte[] hashData;
                byte[] saltData;
                uint? iterationCount;

                range.PasswordInfo.GetStrictPasswordValue(out saltVal,
                    out hashData, out saltData, out iterationCount);

                // The hash and salt bytes are written as Base64 strings, or left out when they are
                // null.
                SpreadsheetMLMain.WriteProtectedRangeElement(this,
                    range.GetSecurityDescriptorAsSddlForm(),
                    sqref,
                    range.Title, saltVal, hashData != null ? Convert.ToBase64String(hashData) : null,
                    saltData != null ? Convert.ToBase64String(saltData) : null, iterationCount);
            }
            else
            {
                var xorPass = range.PasswordInfo.GetXorPasswordValue();
                // The XOR value is written as an unsigned short hex value, or left out when there
                // is none.
                ST_UnsignedShortHex? xorPassString = xorPass != null
                    ? new ST_UnsignedShortHex(xorPass.Value)
                    : (ST_UnsignedShortHex?)null;

                SpreadsheetMLMain.WriteProtectedRangeElement(this,
                    range.GetSecurityDescriptorAsSddlForm(), sqref, range.Title, xorPassString);
            }

            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes protectedRanges only when the worksheet has at least one allowed edit range, with
        /// one child per range.
        /// </summary>
        private void SaveProtectedRangesElement()
        {
            if (this._worksheet.Protection.AllowedEditRanges.Count <= 0)
            {
                return;
            }

            SpreadsheetMLMain.WriteProtectedRangesElement(this);

            this._worksheet.Protection.AllowedEditRanges.ForEach(this.SaveProtectedRangeElement);

            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Saves the row element. Row cell's xlsx c elements are not writen in SaveRowElement.
        /// </summary>
        /// <param name="saveManager"></param>
        /// <param name="row">The row to save.</param>
        /// <param name="rowCache">
        /// The cache of processed data from <paramref name="row"/>,
        /// which provides lookup into the shared content.
        /// </param>
        private int SaveRowElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetRow row, WorksheetRowSerializationCache rowCache)
        {
            // Styles are serialised as one integer primarily for compression purposes.
            // The internal format is that of a CellFormatData object, so's we need to obtain the
            // memento's element.
            //
            var styleId = 0u;
            // A style index is written only when the row has a non-empty cell format; otherwise
            // index 0 is passed with hasStyle false.
            var hasStyle = false;
            if (row.HasCellFormat && !row.CellFormatInternal.IsEmpty)
            {
                styleId = saveManager.GetCellFormatIndex(row.CellFormatInternal.Element);
                hasStyle = true;
            }

            var rowHeight = default(double?);
            // Heights are stored in twentieths and written in points: a stored 300 becomes 15.0. A
            // result of -1 means the row has no height of its own, so the custom default row
            // height is used, or no height is written at all.
            var rowHeightInt = row.GetHeight(true);
            if (rowHeightInt > -1)
            {
                rowHeight = rowHeightInt / 20.0;
            }
            else if (this._worksheet.HasCustomDefaultRowHeight)
            {
                rowHeight = this._worksheet.DefaultRowHeight / 20.0;
            }

            // The r attribute is 1-based, so the row with Index 0 is written as row 1.
            SpreadsheetMLMain.WriteRowElement(this, (uint)(row.Index + 1), (List<string>)null, styleId, hasStyle,
                rowHeight, row.Hidden, row.HasCustomHeight, (byte)row.OutlineLevel, rowCache.HasCollapseIndicator,
                row.HasThickTop, row.HasThickBottom, false);

            var reference = CellAddress.GetRowString(row.Index, true, saveManager.Workbook.CurrentFormat, row.Index, false, CellReferenceMode.A1);

            // serialize all cells with data
            var cellFormat = row.HasCellFormat ? row.CellFormatInternal.Element : null;
            var cellCount = 0;
            // Each cell with data is written as a c element. A cell without its own format falls
            // back to the row format, then to its column block format. The returned count lets
            // SaveSheetDataElement decide where to end a slice.
            foreach (var cellContext in row.GetCellsWithData(0, int.MaxValue, true))
            {
                if (cellContext.CellFormatData == null)
                {
                    cellContext.CellFormatData = cellFormat ?? this._worksheet.GetColumnBlock(cellContext.ColumnIndex).CellFormat;
                }

                this.SaveCElement(saveManager, row, rowCache, reference, cellContext);
                cellCount++;
            }

            this.XmlWriteManager.WriteEndElement();

            return cellCount;
        }

        /// <summary>
        /// Writes rowBreaks only when there are horizontal page breaks, giving the total count and
        /// the manual count, then one brk per break.
        /// </summary>
        private void SaveRowBreaksElement(PrintOptions printOptions)
        {
            if (!printOptions.HasHorizontalPageBreaks)
            {
                return;
            }

            SpreadsheetMLMain.WriteRowBreaksElement(this, (uint)printOptions.HorizontalPageBreaks.Count,
                (uint)printOptions.HorizontalPageBreaks.GetManualBreakCount());

            printOptions.HorizontalPageBreaks.ForEach(this.SaveBrkElement);

            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes one selection element per pane selection, with the pane, active cell, the active
        /// cell's range index and the list of selected ranges.
        /// </summary>
        private void SaveSelectionElements(DisplayOptions displayOptions)
        {
            if (!displayOptions.HasSelection)
            {
                return;
            }

            var selection = displayOptions.Selection;
            var wb = displayOptions.Worksheet.Workbook;
            var format = wb.CurrentFormat;

            foreach (var paneSelection in selection.PaneSelections)
            {
                var pane = paneSelection.Location.ToST_Pane();
                // The ActiveCell is internal as we shouldn't try to adjust the bounds when we are just trying
                // to read it.
                //
                var activeCell = paneSelection.ActiveCell.ToString(false, false, format, CellReferenceMode.A1);
                var activeCellId = (uint)paneSelection.ActiveCellRangesId;
                var sqRef = new List<string>();
                foreach (var range in paneSelection.Ranges)
                {
                    // The range could be partially outside its bounds. We don't want to perform any adjustments to
                    // it. The ToString will also not try to perform any bounds checking anyway.
                    //
                    sqRef.Add(range.ToString(false, false, format, CellReferenceMode.A1));
                }

                SpreadsheetMLMain.WriteSelectionElement(this, pane, activeCell, activeCellId, sqRef);

                this.XmlWriteManager.WriteEndElement();
            }
        }

        /// <summary>
        /// The sheetCalcPr element is written only when a full recalculation is needed and the save
        /// has no OLE link external reference.
        /// </summary>
        private void SaveSheetCalcPrElement()
        {
            // We do not want to write this element if the workbook has OLE link references
            if (this.ExcelDocumentManager.SaveManager.ExternalReferences.Any(e => e.Key is OleLinkWorkbookReference))
            {
                return;
            }

            if (!this._needsFullRecalc)
            {
                return;
            }

            SpreadsheetMLMain.WriteSheetCalcPrElement(this, true);

            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Opens sheetData, writes rows in slices through Async.ForEachSlice, and closes sheetData
        /// in the continuation after the last row.
        /// </summary>
        private WorkItem SaveSheetDataElement(WorkbookSaveManagerExcel2007 saveManager)
        {
            SpreadsheetMLMain.WriteSheetDataElement(this);

            // We still have to process in chunks to get reporting back to the client
            // during long saves. Set the cell size for each chunk to 1000
            const int maxCellInSlice = 1000;
            var cellCount = 0;

            return
                Async.ForEachSlice(saveManager.GetRowsToSave(this._worksheet, false), (row) =>
                    {
                        var rowCache = saveManager.GetSerializationCache(row);
                        if (rowCache != null)
                        {
                            cellCount += this.SaveRowElement(saveManager, row, rowCache);

                            if (cellCount > maxCellInSlice)
                            {
                                cellCount = 0;
                                // break if we have processed at least one row and we have already processed the maximum number of cells in a slice.
                                return false;
                            }
                        }

                        return true;
                    })
                    .Then(() => this.XmlWriteManager.WriteEndElement());
        }

        /// <summary>
        /// The default row height is written in points (stored value divided by 20), and the base
        /// column width is the padding-free default width truncated, so 8.43 becomes 8.
        /// </summary>
        private void SaveSheetFormatPrElement()
        {
            double? widthInChars = null;

            // defaultColWidth is written only when the worksheet asks for it, and as 0 when every
            // column block is hidden; All returns true on an empty collection, so no blocks also
            // gives 0.
            if (this._worksheet.ShouldSaveDefaultColumnWidths256th)
            {
                widthInChars = this._worksheet.GetDefaultColumnWidth(WorksheetColumnWidthUnit.Character);

                // if all of the columns are hidden, save a width of zero
                //
                if (this._worksheet.ColumnBlocks.All(b => b.Hidden))
                {
                    widthInChars = 0;
                }
            }

            SpreadsheetMLMain.WriteSheetFormatPrElement(this, this._worksheet.DefaultRowHeight / 20.0,
                (uint)MathUtilities.Truncate(this._worksheet.GetDefaultColumnWidth(WorksheetColumnWidthUnit.CharacterPaddingExcluded)), widthInChars,
                this._worksheet.HasCustomDefaultRowHeight, this._worksheet.DefaultRowHidden, this._worksheet.DefaultRowHasThickTop,
                this._worksheet.DefaultRowHasThickBottom, 0, 0);

            this.XmlWriteManager.WriteEndElement();
        }

        #endregion  // Private Methods

        #endregion  // Methods
    }
}
