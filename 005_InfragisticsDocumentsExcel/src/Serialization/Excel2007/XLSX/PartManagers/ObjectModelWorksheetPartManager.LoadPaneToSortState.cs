/*
 * Applies SpreadsheetML worksheet elements, from pane through sort state, to the worksheet object
 * model. Each static handler gets the XmlPartManagerBase, reads the element through a
 * SpreadsheetMLMain reader, and copies the values onto the worksheet; many cast the part manager
 * to ObjectModelWorksheetPartManager and call an instance method to reach _worksheet and
 * ExcelDocumentManager. Handlers share state through the ContextStack: LoadWorksheetElement pushes
 * PrintOptions, LoadSheetViewElement pushes DisplayOptions and LoadRowElement pushes the current
 * row, and child handlers fetch these and return quietly when they are absent. The fields
 * _firstCustomHeightRowIndex and _loadingAutoFilter carry state between handlers, and sort state
 * has to be loaded before its sort conditions, because conditions are placed relative to the
 * region it sets.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.MsoCrypto;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Sorting;
using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
using Infragistics.Documents.Excel.Filtering;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    internal sealed partial class ObjectModelWorksheetPartManager : WorksheetPartManager
    {
        #region Member Variables


        #endregion Member Variables

        #region Methods

        #region Static Methods

        #region LoadPaneElement

        /// <summary>
        /// Fetches the DisplayOptions that LoadSheetViewElement pushed and does nothing without
        /// them. For a split pane, x and y become the pane width and height; in the other states
        /// they become the frozen column and row counts.
        /// </summary>
        private static void LoadPaneElement(XmlPartManagerBase partManager)
        {
            var displayOptions = partManager.ContextStack.Get<DisplayOptions>();

            if (displayOptions == null)
                return;

            double x, y;
            SpreadsheetMLMain.ReadPaneElement(partManager, out x, out y, out var topLeftCell, out var activePaneId, out var paneState);

            // -1 marks "no topLeftCell", so the first right and bottom pane positions are kept
            // unless both indices were parsed.
            short paneColumnIndex = -1;
            int paneRowIndex = -1;

            if (topLeftCell != null)
                Utilities.ParseA1CellAddress(topLeftCell, WorkbookFormat.Excel2007, CultureInfo.InvariantCulture, out paneColumnIndex, out paneRowIndex);

            // The active pane is set in every pane state, before the split and frozen branches.
            displayOptions.ActivePane = activePaneId.ToPaneLocation();

            // The split state fills the unfrozen settings and returns early. frozenSplit sets
            // KeepSplitIfRemoveFreeze and then falls through. Any other state goes straight to the
            // frozen path below.
            switch (paneState)
            {
                case ST_PaneState.split:
                    // Split panes are explicitly unfrozen, so the frozen settings below stay
                    // untouched in this case.
                    displayOptions.PanesAreFrozen = false;
                    var unfrozenSettings = displayOptions.UnfrozenPaneSettings;
                    if (paneColumnIndex > -1 && paneRowIndex > -1)
                    {
                        unfrozenSettings.FirstColumnInRightPane = paneColumnIndex;
                        unfrozenSettings.FirstRowInBottomPane = paneRowIndex;
                    }

                    // The casts truncate, so an x of 1500.7 becomes a left pane width of 1500.
                    unfrozenSettings.LeftPaneWidth = (int)x;
                    unfrozenSettings.TopPaneHeight = (int)y;
                    return;
                case ST_PaneState.frozenSplit:
                    displayOptions.FrozenPaneSettings.KeepSplitIfRemoveFreeze = true;
                    break;
            }

            // Reached for frozenSplit and for any state other than split.
            displayOptions.PanesAreFrozen = true;
            var settings = displayOptions.FrozenPaneSettings;
            if (paneColumnIndex > -1 && paneRowIndex > -1)
            {
                settings.FirstColumnInRightPane = paneColumnIndex;
                settings.FirstRowInBottomPane = paneRowIndex;
            }

            // The same truncating cast gives the counts: x = 2 and y = 3 give two frozen columns
            // and three frozen rows.
            settings.FrozenColumns = (int)x;
            settings.FrozenRows = (int)y;
        }

        #endregion //LoadPaneElement

        #region LoadPictureElement

        /// <summary>
        /// Static entry point; it casts to the worksheet part manager so the instance method can
        /// reach _worksheet.
        /// </summary>
        private static void LoadPictureElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadPictureElement();
        }

        /// <summary>
        /// Resolves the picture's relationship id against the active part. When the related data is
        /// an ImageData, it becomes the sheet background bitmap. Any other data, or none, is
        /// ignored.
        /// </summary>
        private void LoadPictureElement()
        {
            SpreadsheetMLMain.ReadPictureElement(this, out var relationshipID);

            ObjectModelExcelDocumentManager excelDocumentManager = this.ExcelDocumentManager;
            
            if (excelDocumentManager.GetRelationshipDataFromActivePart(relationshipID) is ImageData imageData)
            {
				ImageHolder imageHolder = XlsxUtilities.GetImageHolder(imageData);
                
                ((ISheetBackground)this._worksheet).SheetBackground = Utilities.ToBitmap(imageHolder);
                // The holder's preferred format is stored next to the bitmap, because the bitmap
                // conversion alone does not record it.
                this._worksheet.PreferredImageBackgroundFormat = imageHolder.PreferredFormat;
            }
        }

        #endregion //LoadPictureElement

        #region LoadPrintOptionsElement

        /// <summary>
        /// PrintOptions comes from the context stack, where LoadWorksheetElement pushed it. Without
        /// it the element is skipped.
        /// </summary>
        private static void LoadPrintOptionsElement(XmlPartManagerBase partManager)
        {
            var po = partManager.ContextStack.Get<PrintOptions>();

            if (po == null)
                return;

            SpreadsheetMLMain.ReadPrintOptionsElement(partManager, out var horizontalCentered, out var verticalCentered, out var printHeadings, out var printGridLines, out var gridLinesSet);

            po.CenterHorizontally = horizontalCentered;
            po.CenterVertically = verticalCentered;
            po.PrintRowAndColumnHeaders = printHeadings;
            // Gridlines are printed only if the gridLinesSet attribute is also true, so both
            // conditions must hold.
            po.PrintGridlines = printGridLines && gridLinesSet;
        }

        #endregion //LoadPrintOptionsElement

        #region LoadProtectedRangeElement

        private static void LoadProtectedRangeElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadProtectedRangeElement();
        }

        /// <summary>
        /// Builds one allowed-edit range. It reads either the strict form, with algorithm name,
        /// hash, salt and spin count, or the legacy form with a short password hash. Either form
        /// may produce validation info, or none.
        /// </summary>
        private void LoadProtectedRangeElement()
        {
            string securityDescriptor, sqref, name;
            ProtectionValidationInfo pvi = null;

            // The reader overload depends on which protection form this part uses. Both overloads
            // produce the security descriptor, sqref and name.
            if (SpreadsheetMLMain.ShouldReadStrictSheetProtectionElement(this))
            {
                SpreadsheetMLMain.ReadProtectedRangeElement(this,
                    out securityDescriptor,
                    out sqref,
                    out name,
                    out var algorithmName,
                    out var hashValue,
                    out var saltValue,
                    out var spinCount);

                // Now we have everything we need - do we have a hash and salt and spinCount?
                if (hashValue != null && saltValue != null && spinCount != null)
                {
                    // A hash is only built when hash, salt and spin count are all present. Hash
                    // and salt are Base64 in the file and are decoded to bytes here.
                    pvi = ProtectionValidationInfo.Create(algorithmName,
                        Convert.FromBase64String(hashValue),
                        Convert.FromBase64String(saltValue),
                        spinCount.Value);
                }
            }
            else
            {
                SpreadsheetMLMain.ReadProtectedRangeElement(this,
                    out securityDescriptor,
                    out sqref,
                    out name,
                    out var password);
                
                // The legacy password value is converted to an unsigned short before it is
                // wrapped.
                if (password != null)
                    pvi = ProtectionValidationInfo.Create(password.Value.ToUnsignedShort());
            }

            // At a minimum, allow edit ranges are specified by a ref attribute (sqref) and are assigned a name (by the creator).
            var edr = new WorksheetProtectedRange(name);
            // One sqref can list several regions; each region is resolved with the worksheet's
            // culture and added to the range.
            var worksheetRanges = WorksheetReferenceCollection.GetRegions(this._worksheet,
                sqref, CellReferenceMode.A1,
                this._worksheet.Culture);
            foreach (var wr in worksheetRanges)
                edr.Ranges.Add(wr);
            
            // Add the security descriptor iff it was specified in the document.
            if (!string.IsNullOrEmpty(securityDescriptor))
                edr.InitializeSecurityDescriptor(securityDescriptor);

            // pvi is still null when no password data was present, so the range then carries no
            // validation info.
            edr.PasswordInfo.PendingValidationInfo = pvi;

            // The range is added to the collection only after its regions, descriptor and password
            // info are set.
            this._worksheet.Protection.AllowedEditRanges.Add(edr);
        }

        #endregion //LoadProtectedRangeElement

        #region LoadProtectedRangesElement

        /// <summary>
        /// The protectedRanges container needs no handling of its own; each child is processed by
        /// LoadProtectedRangeElement.
        /// </summary>
        private static void LoadProtectedRangesElement(XmlPartManagerBase partManager)
        {
        }

        #endregion //LoadProtectedRangesElement

        #region LoadRowElement

        private static void LoadRowElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadRowElement();
        }

        /// <summary>
        /// Resolves the row the element describes and applies its style, height, thickness, hidden
        /// and outline settings. It then pushes the row so that cell handlers such as LoadVElement
        /// can find it.
        /// </summary>
        private void LoadRowElement()
        {
            SpreadsheetMLMain.ReadRowElement(this,
                out var rowIndex,
                out var spans,
                out var styleIndex,
                out var customFormat,
                out var height,
                out var hidden,
                out var customHeight,
                out var outlineLevel,
                out var collapsed,
                out var thickTop,
                out var thickBot,
                out var ph,
                true);

            // we need to get the row via the rows accessor since GetOrCreate 
            // invokes the NotifyRowIndexChanged on the underlying collection
            var em = this.ExcelDocumentManager;
            // Reading the ReadRowElement result this way lets the same code handle rows with and
            // without an explicit index.
            WorksheetRow row = null;
            var rows = this._worksheet.Rows;

            if (rowIndex != null)
            {
                // The r attribute is 1-based, so r = 5 selects row index 4. LastLoadedIndex is
                // updated so a following row without r continues after it.
                row = rows[(int)rowIndex.Value - 1];
                rows.LastLoadedIndex = row.Index;
            }
            else
            {
                // if the index wasn't explicit we need to advance until we find an empty one.
                while (rows.GetIfCreated(++rows.LastLoadedIndex) != null) { }
                // After the loop, LastLoadedIndex points at the first index that has no created
                // row.
                row = rows[rows.LastLoadedIndex];
            }

            // The row format is only applied when customFormat is set and the style index is
            // inside CellXfs. An out-of-range index is skipped.
            if (customFormat && styleIndex < em.LoadManager.CellXfs.Count)
            {
                row.CellFormat.SetFormatting(em.LoadManager.CellXfs[(int)styleIndex].FormatDataObject);
            }

            // The index of the first custom-height row is recorded once, while it still holds its
            // negative sentinel. LoadSheetDataEndElement uses it later.
            if (customHeight && this._firstCustomHeightRowIndex < 0)
                this._firstCustomHeightRowIndex = row.Index;

			// Height in points times 20, rounded away from zero: 15 pt gives 300 and 12.75 pt
			// gives 255.
			if (height != null)
			{
                // the height is in points; 1/20th of a point is a twip so we
                // can safely round the value to an integer.
                short rowHeight = (short)MathUtilities.MidpointRoundingAwayFromZero(height.Value * 20);

                // when CustomHeight=false the height is only used as the measured height.
                if (customHeight)
                    row.Height = rowHeight;
                else
                    row.HeightInternal = rowHeight;
			}
            else if (this._worksheet.HasCustomDefaultRowHeight)
            {
                // With no explicit height but a custom default row height, the row keeps its
                // customHeight flag. Once a custom-height row has been seen, it also takes the
                // measured default height; rows before that point are handled in
                // LoadSheetDataEndElement.
                row.HasCustomHeight = customHeight;

                if (this._firstCustomHeightRowIndex >= 0)
                    row.HeightInternal = (short)this._worksheet.MeasuredRowHeight;
            }

            // These flags are copied on every path, whether or not a height was given.
            row.HasThickBottom = thickBot;
            row.HasThickTop = thickTop;
            row.HiddenInternal = hidden;
            row.OutlineLevel = outlineLevel;

            // The row stays on the context stack for this row element's cell and value handlers.
            this.ContextStack.Push(row);
        }

        #endregion //LoadRowElement

        #region LoadRowBreaksElement

        /// <summary>
        /// The break counts are read but not applied. The method pushes the horizontal page break
        /// collection so that handlers for nested elements can take it from the context stack.
        /// </summary>
        private static void LoadRowBreaksElement(XmlPartManagerBase partManager)
        {
            var po = partManager.ContextStack.Get<PrintOptions>();

            if (po == null)
                return;

            SpreadsheetMLMain.ReadRowBreaksElement(partManager, out var count, out var manualPageBreakCount);

            partManager.ContextStack.Push(po.HorizontalPageBreaks);
        }

        #endregion //LoadRowBreaksElement

        #region LoadSelectionElement

        /// <summary>
        /// Builds one WorksheetPaneSelection from the selection element and appends it to the
        /// worksheet selection. It needs the DisplayOptions pushed by LoadSheetViewElement.
        /// </summary>
        private static void LoadSelectionElement(XmlPartManagerBase partManager)
        {
            var displayOptions = partManager.ContextStack.Get<DisplayOptions>();
            if (displayOptions == null)
                return;

            SpreadsheetMLMain.ReadSelectionElement(partManager,
                out var pane,
                out var cellReference,
                out var activeCellId,
                out var ranges);

            var worksheetSelection = displayOptions.Selection;
            var worksheet = displayOptions.Worksheet;
            var workbook = worksheet.Workbook;

            var paneSelection = new WorksheetPaneSelection();
            paneSelection.Location = pane.ToPaneLocation();
            // The active cell range id is cast to int and stored as given.
            paneSelection.ActiveCellRangesId = (int)activeCellId;

            // The invariant serialization culture is used for parsing, because addresses in the
            // file do not depend on the user's locale.
            var ci = Workbook.InvariantCultureForSerialization;
            int rowIndex;
            short columnIndex;
            // A missing active cell reference falls back to row 0, column 0.
            if (cellReference != null)
                Utilities.ParseA1CellAddress(cellReference, workbook.CurrentFormat, ci, out columnIndex, out rowIndex);
            else
                rowIndex = columnIndex = 0;
            paneSelection.ActiveCell = new WorksheetCellAddress(rowIndex, columnIndex);

            // if there are any ranges parse them out otherwise construct a range containing 
            // the active cell
            if (ranges != null && ranges.Count > 0)
            {
                // These receive the end of each parsed region; rowIndex and columnIndex are reused
                // for its start.
                int lastRowIndex;
                short lastColumnIndex;

                foreach (string rangeStr in ranges)
                {
                    // this method is silent and doesn't throw for invalid formats so we could be
                    // running into invalid ranges here.
                    Utilities.ParseRegionAddress(rangeStr,
                        workbook.CurrentFormat,
                        CellReferenceMode.A1, ci,
                        null,
                        -1,
                        out rowIndex,
                        out columnIndex,
                        out lastRowIndex,
                        out lastColumnIndex);

                    // The parse returns (row, column, lastRow, lastColumn), but the constructor
                    // takes (firstRow, lastRow, firstColumn, lastColumn), so the arguments are
                    // reordered here.
                    paneSelection.Ranges.Add(new WorksheetRegionAddress(rowIndex, lastRowIndex, columnIndex, lastColumnIndex));
                }
            }
            else
            {
                // With no ranges, the selection becomes a single-cell region whose start and end
                // are both the active cell.
                paneSelection.Ranges.Add(new WorksheetRegionAddress(rowIndex, rowIndex, columnIndex, columnIndex));
            }

            // Each selection element adds one pane selection, so a sheet view with several panes
            // yields several entries.
            worksheetSelection.PaneSelections.Add(paneSelection);
        }

        #endregion //LoadSelectionElement

        #region LoadSqrefElement

        /// <summary>
        /// sqref is read for several owners, checked in order: first the sparklines deserializer,
        /// then conditional formatting info, then data validation info from the context stack. If
        /// none of them applies, the element is ignored.
        /// </summary>
        private static void LoadSqrefElement(XmlPartManagerBase partManager)
        {
            // When the sparklines deserializer consumed the element, no other owner may read it.
            if (SparklinesDeserializer.LoadSqref(partManager))
                return;

            // The conditional format lookup is only attempted when the part manager is the
            // worksheet part manager; otherwise cfInfo is null and the data validation path runs.
            var cfInfo = partManager as ObjectModelWorksheetPartManager != null
                    ? ((ObjectModelWorksheetPartManager)partManager).ContextStack.Get<ConditionalFormatInfo>()
                    : null;
            if (cfInfo != null)
            {
                string formula = null;
                Excel2006Main.ReadSqrefElement(partManager, out formula);

                // ParseList splits the sqref text into separate addresses with an identity
                // selector, and PopulateRegions applies them to cfInfo.
                List<string> addresses = XmlNamespaceDefinitionBase.ParseList(formula, a => a);
                ConditionalFormatInfo.PopulateRegions(cfInfo, addresses);
            }
            else
            {
                //Handle data validation info
                ObjectModelWorksheetPartManager.DVInfo dataValidationInfo = partManager.ContextStack.Get<ObjectModelWorksheetPartManager.DVInfo>();
                if (dataValidationInfo == null)
                    return;

                // The raw sqref text is written straight into the DVInfo's Sqref field.
                Excel2006Main.ReadSqrefElement(partManager, out dataValidationInfo.Sqref);
            }
        }

        #endregion //LoadSqrefElement

        #region LoadSheetCalcPrElement

        /// <summary>
        /// Reads the sheetCalcPr element; the fullCalcOnLoad value is not stored on the worksheet
        /// here.
        /// </summary>
        private static void LoadSheetCalcPrElement(XmlPartManagerBase partManager)
        {
            SpreadsheetMLMain.ReadSheetCalcPrElement(partManager, out var fullCalcOnLoad);
        }

        #endregion //LoadSheetCalcPrElement

        #region LoadSheetDataElement

        /// <summary>
        /// Switches the XML reader to fast loading for everything nested in sheetData, where the
        /// row and cell elements are.
        /// </summary>
        private static void LoadSheetDataElement(XmlPartManagerBase partManager)
        {
            partManager.XmlReadManager.UseFastLoadingForDescendants();
        }

        #endregion //LoadSheetDataElement

        #region LoadSheetDataEndElement

        private static void LoadSheetDataEndElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadSheetDataEndElement();

        }

        /// <summary>
        /// Runs when sheetData ends, after every row has been loaded, because only then is the
        /// first custom-height row known.
        /// </summary>
        private void LoadSheetDataEndElement()
        {
            if (this._worksheet.HasCustomDefaultRowHeight && this._firstCustomHeightRowIndex >= 0)
            {
                // since we're here we know there was at least one row with a custom height so
                // let's make sure that we push the custom height onto any rows leading up to
                // the row that had the custom height but weren't explicitly flagged as customHeight.
                foreach (var row in this._worksheet.Rows.GetItemsInRange(0, this._firstCustomHeightRowIndex))
                {
                    // Rows up to the first custom-height row that are not flagged as custom take
                    // the measured default height. For example, if that row is index 7, the
                    // created rows from 0 up to 7 without the flag are updated.
                    if (!row.HasCustomHeight)
                        row.HeightInternal = (short)this._worksheet.MeasuredRowHeight;
                }
            }
        }
        #endregion //LoadSheetDataEndElement

        #region LoadSheetFormatPrElement

        private static void LoadSheetFormatPrElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadSheetFormatPrElement();
        }

        /// <summary>
        /// Applies the sheet-wide defaults for column width, row height, thick borders and hidden
        /// rows. An explicit default column width takes precedence over the base width in
        /// characters.
        /// </summary>
        private void LoadSheetFormatPrElement()
        {
            SpreadsheetMLMain.ReadSheetFormatPrElement(this,
                out var defaultHeight,
                out var defaultColumnWidthInCharacters,
                out var defaultColumnWidth,
                out var defaultHeightProvided,
                out var defaultRowHidden,
                out var thickTop,
                out var thickBottom,
                out var outlineLevelRow,
                out var outlineLevelColumn);

            if (defaultColumnWidth != null)
            {
                // These flags record that the width came from the file itself and not from a
                // computed default.
                this._worksheet.hasExplicitlyLoadedDefaultColumnWidth = true; 
                this._worksheet.ShouldSaveDefaultColumnWidths256th = true;

                // Note, we need to track whether there was a specific default column width specified in the doc.

                this._worksheet.SetDefaultColumnWidth(defaultColumnWidth.Value, WorksheetColumnWidthUnit.Character);
            }
            else if (defaultColumnWidthInCharacters > 0)
            {
                // The character-count width is applied without padding, through the overload with
                // two extra flags.
                this._worksheet.SetDefaultColumnWidth(
                    defaultColumnWidthInCharacters,
                    WorksheetColumnWidthUnit.CharacterPaddingExcluded,
                    true,
                    false);
            }

            // The default height is only applied when the file marks it as provided and it is
            // positive. Points times 20 gives the stored value, truncated rather than rounded: 15
            // pt gives 300.
            if (defaultHeightProvided && defaultHeight > 0)
                this._worksheet.DefaultRowHeight = (int)(defaultHeight * 20);

            // The thick border and hidden defaults are copied on every call, whether or not a
            // height was given.
            this._worksheet.DefaultRowHasThickBottom = thickBottom;
            this._worksheet.DefaultRowHasThickTop = thickTop;
            this._worksheet.DefaultRowHidden = defaultRowHidden;
        }

        #endregion //LoadSheetFormatPrElement

        #region LoadSheetPrElement

        private static void LoadSheetPrElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadSheetPrElement();
        }

        /// <summary>
        /// Of all the sheetPr attributes that are read, only the code name is applied; it becomes
        /// the worksheet's VBA object name.
        /// </summary>
        private void LoadSheetPrElement()
        {
            SpreadsheetMLMain.ReadSheetPrElement(this,
                out var syncHorizontal,
                out var syncVertical,
                out var syncRef,
                out var transitionEvaluation,
                out var transitionEntry,
                out var published,
                out var codeName,
                out var filterMode,
                out var enableFormatConditionsCalculation);

            this._worksheet.VBAObjectName = codeName;
        }

        #endregion //LoadSheetPrElement

        #region LoadSheetProtectionElement

        private static void LoadSheetProtectionElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadSheetProtectionElement();
        }

        /// <summary>
        /// Reads sheet protection in either the strict form (hash, salt, spin count) or the legacy
        /// password form, then maps the element's flags onto the worksheet protection.
        /// </summary>
        private void LoadSheetProtectionElement()
        {
            ProtectionValidationInfo pvi = null;
            bool protect, objects, scenarios, formatCells, formatColumns, formatRows,
                insertColumns, insertRows, insertHyperlinks, deleteColumns, deleteRows,
                selectLocked, sort, autoFilter, pivotTables, selectUnlocked;
            
            if (SpreadsheetMLMain.ShouldReadStrictSheetProtectionElement(this))
            {
                SpreadsheetMLMain.ReadSheetProtectionElement(this,
                    out var algorithmName,
                    out var hashValue,
                    out var saltValue,
                    out var spinCount,
                    out protect,
                    out objects,
                    out scenarios,
                    out formatCells,
                    out formatColumns,
                    out formatRows,
                    out insertColumns,
                    out insertRows,
                    out insertHyperlinks,
                    out deleteColumns,
                    out deleteRows,
                    out selectLocked,
                    out sort,
                    out autoFilter,
                    out pivotTables,
                    out selectUnlocked);

                // Now we have everything we need - do we have a hash and salt and spinCount?
                if (hashValue != null && saltValue != null && spinCount != null)
                {
                    // A hash is only built when hash, salt and spin count are all present; hash
                    // and salt are decoded from Base64.
                    pvi = ProtectionValidationInfo.Create(algorithmName,
                        Convert.FromBase64String(hashValue),
                        Convert.FromBase64String(saltValue),
                        spinCount.Value);
                }
            }
            else
            {
                SpreadsheetMLMain.ReadSheetProtectionElement(this,
                    out var password,
                    out protect,
                    out objects,
                    out scenarios,
                    out formatCells,
                    out formatColumns,
                    out formatRows,
                    out insertColumns,
                    out insertRows,
                    out insertHyperlinks,
                    out deleteColumns,
                    out deleteRows,
                    out selectLocked,
                    out sort,
                    out autoFilter,
                    out pivotTables,
                    out selectUnlocked);

                if (password != null)
                {
                    // The legacy password value is converted to an unsigned short before it is
                    // wrapped.
                    pvi = ProtectionValidationInfo.Create(password.Value.ToUnsignedShort());
                }
            }

            var worksheetProtection = this._worksheet.Protection;
            // A true flag in the element means the action is blocked, so each flag is negated into
            // the matching Allow property.
            worksheetProtection.AllowEditObjects = !objects;
            worksheetProtection.AllowEditScenarios = !scenarios;
            worksheetProtection.AllowFormattingCells = !formatCells;
            worksheetProtection.AllowFormattingColumns = !formatColumns;
            worksheetProtection.AllowFormattingRows = !formatRows;
            worksheetProtection.AllowInsertingColumns = !insertColumns;
            worksheetProtection.AllowInsertingRows = !insertRows;
            worksheetProtection.AllowInsertingHyperlinks = !insertHyperlinks;
            worksheetProtection.AllowDeletingColumns = !deleteColumns;
            worksheetProtection.AllowDeletingRows = !deleteRows;
            worksheetProtection.AllowSorting = !sort;
            worksheetProtection.AllowFiltering = !autoFilter;
            worksheetProtection.AllowUsingPivotTables = !pivotTables;
            // The two select flags are negated the same way: selectLocked = true means locked
            // cells cannot be selected.
            worksheetProtection.InitializeSelectionMode(!selectLocked, !selectUnlocked);
            // pvi stays null when neither form supplied password data.
            worksheetProtection.PasswordInfo.PendingValidationInfo = pvi;

            // The sheet counts as protected if any of sheet, objects or scenarios is set: protect
            // = false with objects = true still yields protected.
            worksheetProtection.PasswordInfo.InitializeIsProtected(protect || objects || scenarios);
        }

        #endregion //LoadSheetProtectionElement

        #region LoadSheetViewElement

        private static void LoadSheetViewElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadSheetViewElement();
        }

        /// <summary>
        /// Applies the sheetView element to DisplayOptions. Only the first sheetView handled for
        /// this worksheet is applied; later ones just push the same DisplayOptions.
        /// </summary>
        private void LoadSheetViewElement()
        {
            SpreadsheetMLMain.ReadSheetViewElement(this,
                out var workbookViewId,
                out var windowProtection,
                out var showFormulas,
                out var showGridLines,
                out var showRowColHeaders,
                out var showZeros,
                out var rightToLeft,
                out var tabSelected,
                out var showRuler,
                out var showOutlineSymbols,
                out var defaultGridColor,
                out var showWhiteSpace,
                out var view,
                out var topLeftCell,
                out var colorId,
                out var zoomScale,
                out var zoomScaleNormal,
                out var zoomScaleSheetLayoutView,
                out var zoomScalePageLayoutView);

            // The worksheet's own DisplayOptions object is pushed, so later pane and selection
            // handlers update this same instance.
            var displayOptions = this._worksheet.DisplayOptions;

            // note, we're going to reuse the DisplayOptions object from last time in case
            // of a custom view.
            this.ContextStack.Push(displayOptions);

            // if we've already processed this worksheet then return (e.g. custom view)
            if (this._worksheet.HasLoadedSheetView)
                return;

            // The flag is set before the values are copied, so any later sheetView returns at the
            // check above.
            this._worksheet.HasLoadedSheetView = true;

            if (colorId != 64) // default is automatic so any other index means an explicit color
                displayOptions.UseAutomaticGridlineColor = false;

            // The color index is stored even when it is the automatic value.
            displayOptions.GridlineColorIndex = (int)colorId;
            displayOptions.OrderColumnsRightToLeft = rightToLeft;
            displayOptions.ShowFormulasInCells = showFormulas;
            displayOptions.ShowGridlines = showGridLines;
            displayOptions.ShowOutlineSymbols = showOutlineSymbols;
            displayOptions.ShowRowAndColumnHeaders = showRowColHeaders;
            displayOptions.ShowRulerInPageLayoutView = showRuler;
            displayOptions.ShowWhitespaceInPageLayoutView = showWhiteSpace;
            displayOptions.ShowZeroValues = showZeros;

            this._worksheet.IsTabSelected = tabSelected;

            // topLeftCell sets the first visible column and row of the unfrozen left and top
            // panes.
            if (topLeftCell != null)
            {
                short columnIndex;
                int rowIndex;
                Utilities.ParseA1CellAddress(
                    topLeftCell,
                    WorkbookFormat.Excel2007, CultureInfo.InvariantCulture,
                    out columnIndex, out rowIndex);

                displayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane = columnIndex;
                displayOptions.UnfrozenPaneSettings.FirstRowInTopPane = rowIndex;
            }

            // The view type is converted from the file's enum to the worksheet view enum.
            displayOptions.View = view.ToWorksheetView();

            // ensure that magnification is valid
            int zoom = (int)zoomScaleNormal;
            // Magnification values in the file may be out of range; each one is clamped before it
            // is stored. Zero (or none) means automatic and keeps the view's default.
            Utilities.EnsureMagnificationIsValid(ref zoom);
            // The check uses the original value, not the clamped one, so a file value of 0 leaves
            // the normal-view magnification unchanged.
            if (zoomScaleNormal != 0)
                displayOptions.MagnificationInNormalView = zoom;

            // Page layout magnification follows the same clamp-then-check-original pattern.
            int zoomPage = (int)zoomScalePageLayoutView;
            Utilities.EnsureMagnificationIsValid(ref zoomPage);
            if (zoomScalePageLayoutView != 0)
                displayOptions.MagnificationInPageLayoutView = zoomPage;

            // The sheet layout zoom is stored as the page break view magnification.
            int zoomLayout = (int)zoomScaleSheetLayoutView;
            Utilities.EnsureMagnificationIsValid(ref zoomLayout);
            if (zoomScaleSheetLayoutView != 0)
                displayOptions.MagnificationInPageBreakView = zoomLayout;

            // The current magnification level is copied from zoomScale without going through
            // EnsureMagnificationIsValid.
            displayOptions.CurrentMagnificationLevel = (int)zoomScale;
        }

        #endregion //LoadSheetViewElement

        #region LoadSheetViewsElement

        /// <summary>
        /// The sheetViews container needs no handling of its own; each child sheetView is handled
        /// by LoadSheetViewElement.
        /// </summary>
        private static void LoadSheetViewsElement(XmlPartManagerBase partManager)
        {
        }

        #endregion //LoadSheetViewsElement

        #region LoadTabColorElement

        private static void LoadTabColorElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadTabColorElement();
        }

        /// <summary>
        /// LoadColorInfo reads the element through the supplied reader delegate and returns the
        /// color info, which becomes the tab color.
        /// </summary>
        private void LoadTabColorElement()
        {
            this._worksheet.DisplayOptions.TabColorInfo = ObjectModelCommonPartHelpers.LoadColorInfo(this, SpreadsheetMLMain.ReadTabColorElement);
        }

        #endregion //LoadTabColorElement

        #region LoadTablePartElement

        private static void LoadTablePartElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadTablePartElement();
        }

        /// <summary>
        /// Resolves the tablePart relationship. Only a WorksheetTable result is added to the
        /// worksheet's tables; anything else is ignored.
        /// </summary>
        private void LoadTablePartElement()
        {
            SpreadsheetMLMain.ReadTablePartElement(this, out var tableRelationshipId);
            WorksheetTable table = this.ExcelDocumentManager.GetRelationshipDataFromActivePart(tableRelationshipId) as WorksheetTable;
            if (table == null)
                return;

            this._worksheet.Tables.InternalAdd(table);
        }

        #endregion //LoadTablePartElement

        #region LoadTablePartsElement

        /// <summary>
        /// Only the count attribute is read, and it is not applied; each tablePart child does the
        /// loading.
        /// </summary>
        private static void LoadTablePartsElement(XmlPartManagerBase partManager)
        {
            SpreadsheetMLMain.ReadTablePartsElement(partManager, out var countAttr);
        }

        #endregion //LoadTablePartsElement

        #region LoadVElement

        /// <summary>
        /// Handles a cell's v element. It needs the current row and the cell type on the context
        /// stack and returns if either is missing. The column comes from _currentColumnIndex.
        /// </summary>
        private static void LoadVElement(XmlPartManagerBase partManager)
        {
            var row = partManager.ContextStack.Get<WorksheetRow>();
            var cellType = partManager.ContextStack.Get<ST_CellType?>();

            if (row == null || cellType == null)
                return;

            ObjectModelWorksheetPartManager thisPartManager = (ObjectModelWorksheetPartManager)partManager;

            // When a cell is a formula it can have a cached value represented
            // by a 'v' element.  If no formula exists then the value is directly contained
            // in the 'v' element. In the latter case we need to preserve the raw value 
            // object so that its format will be derived from the default cell format in the 
            // worksheet rather than from the general cell format. If a formula exists then
            // the value is stored as the cached calculated value.

            object val = ObjectModelCommonPartHelpers.LoadVElementHelper(partManager, thisPartManager._currentColumnIndex);

            // The cell block for the column gives access to whatever value is already in the cell.
            WorksheetCellBlock cellBlock = row.GetCellBlock(thisPartManager._currentColumnIndex);

            object existingValue = cellBlock.GetCellValueRaw(row, thisPartManager._currentColumnIndex, null);

            // If the cell already holds a Formula or WorksheetDataTable, the loaded value becomes
            // its cached result and does not replace the cell content.
            if (existingValue is Formula || existingValue is WorksheetDataTable )
            {
                row.SetCachedCalculatedValue(thisPartManager._currentColumnIndex, CalcUtilities.CreateExcelCalcValue(val), false);
            }
            else
            {
                // pass false for the clearFormatting parameter or we will undo the format settings carried in
                // on the XmlValue object.
                cellBlock.SetCellValueRaw(row,
                    thisPartManager._currentColumnIndex, val,
                    out _,
                    false,
                    false);
            }
        }

        #endregion //LoadVElement

        #region LoadWorksheetElement

        /// <summary>
        /// Static entry point for the root worksheet element.
        /// </summary>
        private static void LoadWorksheetElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadWorksheetElement();
        }

        private void LoadWorksheetElement()
        {
            // ShowExpansionIndicatorBelowGroup is set to true as the starting value before any
            // child element is handled.
            this._worksheet.ShowExpansionIndicatorBelowGroup = true;
            // PrintOptions is pushed here so that LoadPrintOptionsElement and LoadRowBreaksElement
            // find it on the context stack.
            this.ContextStack.Push(this._worksheet.PrintOptions);
        }

        #endregion //LoadWorksheetElement

        #region LoadSlicerElement

        private static void LoadSlicerElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelWorksheetPartManager)partManager).LoadSlicerElement();
        }

        /// <summary>
        /// Resolves the slicer relationship. Only BinaryData is handed to the worksheet as a
        /// slicer; any other result is ignored.
        /// </summary>
        private void LoadSlicerElement()
        {
            SpreadsheetML2009Main.ReadSlicerElement(this,out var slicerRelationshipId);

            if (this.ExcelDocumentManager
                .GetRelationshipDataFromActivePart(slicerRelationshipId) is BinaryData slicerData)
                this._worksheet.AddSlicer(slicerData);
        } 

        #endregion //LoadSlicerElement

        #region LoadSlicerListElement
        
        /// <summary>
        /// The slicer list container needs no handling; each slicer child is processed by
        /// LoadSlicerElement.
        /// </summary>
        private static void LoadSlicerListElement(XmlPartManagerBase partManager)
        {
        }
        #endregion //LoadSlicerListElement

        #region LoadSortConditionElement
        /// <summary>
        /// Builds a sort condition from the element and adds it either to the autofilter's sort
        /// settings or to the worksheet's sort settings, keyed by its index relative to that sort
        /// region.
        /// </summary>
        private static void LoadSortConditionElement(XmlPartManagerBase partManager)
        {
            var wsPartManager = partManager as ObjectModelWorksheetPartManager;
            var worksheet = wsPartManager._worksheet;

            // This uses the SortType that LoadSortStateElement already set; autofilter conditions
            // are always positioned by column.
            bool isColumnsSort = !wsPartManager._loadingAutoFilter
                && worksheet.SortSettings.SortType == WorksheetSortType.Columns;
            SpreadsheetMLMain.ReadSortConditionElement(partManager,
                out var iRef,
                out var desc,
                out var sortBy,
                out var customList,
                out var dxfId,
                out var iconSet,
                out var iconId);

            // A condition without a ref cannot be placed, so it is dropped.
            if (string.IsNullOrEmpty(iRef))
                return;

            var emgr = GetExcelDocumentManager(partManager);
            // Only the first row and first column of the parsed ref are used below.
            Utilities.ParseRegionAddress(
                iRef, emgr.Workbook.CurrentFormat,
                CellReferenceMode.A1, CultureInfo.InvariantCulture, null, -1,
                out var firstRowIndex, out var firstColumnIndex, out var lastRowIndex, out var lastColumnIndex);

            // The desc flag selects descending; when it is absent, the sort is ascending.
            var sortDirection = desc ? SortDirection.Descending : SortDirection.Ascending;
            SortCondition sortCondition;
            switch (sortBy)
            {
                case ST_SortBy.cellColor:
                    // Fill and font color conditions look up the differential format by dxfId
                    // through the load manager.
                    sortCondition = FillSortCondition.CreateFillSortCondition(emgr.LoadManager, dxfId, sortDirection);
                    break;
                case ST_SortBy.fontColor:
                    sortCondition = FontColorSortCondition.CreateFontColorSortCondition(emgr.LoadManager, dxfId, sortDirection);
                    break;
                case ST_SortBy.icon:
                    // The icon condition takes a boolean for ascending order instead of a
                    // SortDirection.
                    sortCondition = new IconSortCondition((sortDirection == SortDirection.Ascending), iconSet, iconId);
                    break;
                case ST_SortBy.value:
                    // A custom list is split on commas, so "Low,Medium,High" gives a three-entry
                    // order; without a list, a plain ordered condition is used.
                    sortCondition = customList == null
                        ? (SortCondition)new OrderedSortCondition(sortDirection)
                        : new CustomListSortCondition(sortDirection, customList.Split(','));
                    break;
                default:
                    // An unrecognized sortBy value adds no condition.
                    return;
            }

            // The factory methods above may return null; such a condition is skipped.
            if (sortCondition == null)
                return;
            
            // This may be loading a sort condition in AutoFilter.SortFilterInfo.
            if (wsPartManager._loadingAutoFilter)
            {
                // Inside a custom view, the conditions go to that view's filter settings, which
                // GetFilterSettings is asked to create; otherwise they go to the worksheet filter.
                var customView = partManager.ContextStack.Get<CustomView>();
                WorksheetFilterSettings fs = customView != null
                    ? customView.GetFilterSettings(worksheet, true)
                    : worksheet.FilterSettings;
                // The filter needs a region. The index is relative to its first column: a region
                // starting at column index 1 and a condition at column index 3 give relative index
                // 2.
                if (fs.Region != null)
                    fs.SortSettings.SortConditions.Add(new RelativeIndex(firstColumnIndex - fs.Region.FirstColumnInternal), sortCondition);
            }
            else if (worksheet.SortSettings.Region != null)
            {
                // Now let's add the state information to the sortConditions collection
                    worksheet.SortSettings.SortConditions.Add(new RelativeIndex(
                    isColumnsSort
                        ? firstRowIndex - worksheet.SortSettings.Region.FirstRow
                        : firstColumnIndex - worksheet.SortSettings.Region.FirstColumnInternal),
                    sortCondition);
            }
        }
        #endregion //LoadSortConditionElement

        #region LoadSortStateElement
        /// <summary>
        /// Reads sortState. For an autofilter it only sets case sensitivity and sort method on the
        /// filter's sort settings. Otherwise it sets the worksheet's sort type, case sensitivity,
        /// method and region.
        /// </summary>
        private static void LoadSortStateElement(XmlPartManagerBase partManager)
        {
            var wsPartManager = partManager as ObjectModelWorksheetPartManager;

            SpreadsheetMLMain.ReadSortStateElement(partManager, out var sortRef, out var columnSort, out var caseSensitive, out var sortMethod);

            // An empty ref leaves all sort settings unchanged.
            if (string.IsNullOrEmpty(sortRef))
                return;

            var worksheet = wsPartManager._worksheet;
            var wb = worksheet.Workbook;
            if (wsPartManager._loadingAutoFilter)
            {
                // The custom view, when one is on the context stack, supplies its own filter
                // settings, the same way LoadSortConditionElement chooses them.
                var customView = partManager.ContextStack.Get<CustomView>();
                WorksheetFilterSettings fs = customView != null
                    ? customView.GetFilterSettings(worksheet, true)
                    : worksheet.FilterSettings;
                fs.SortSettings.CaseSensitive = caseSensitive;
                fs.SortSettings.SortMethod = sortMethod.ToSortMethod();
                return;
            }

            // columnSort = true means a left-to-right sort, stored as WorksheetSortType.Columns.
            // LoadSortConditionElement then measures conditions by row.
            worksheet.SortSettings.SortType = columnSort ? WorksheetSortType.Columns : WorksheetSortType.Rows;
            worksheet.SortSettings.CaseSensitive = caseSensitive;
            worksheet.SortSettings.SortMethod = sortMethod.ToSortMethod();

            Utilities.ParseRegionAddress(
                sortRef, wb.CurrentFormat,
                CellReferenceMode.A1, CultureInfo.InvariantCulture, null, -1,
                out var firstRow, out var firstColumn, out var lastRow, out var lastColumn);
            // The parse output order (row, column, lastRow, lastColumn) is rearranged into the
            // constructor's (firstRow, lastRow, firstColumn, lastColumn).
            var region = new WorksheetRegionAddress(firstRow, lastRow, firstColumn, lastColumn);
            // SetRegion is given the region formatted back into an A1 string for the workbook's
            // current format, not the raw ref text.
            worksheet.SortSettings.SetRegion(
                region.ToString(false, false, wb.CurrentFormat, CellReferenceMode.A1),
                CellReferenceMode.A1);
        }
        #endregion //LoadSortStateElement

        #endregion //Static Methods

        #endregion //Methods
    }
}
