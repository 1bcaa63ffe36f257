/*
 * Loads and saves one worksheet's part of a custom view: magnification, gridline color, active
 * pane, display and print option bits, and the pane layout. Load finds the view by its Guid and
 * fills its display options for the current worksheet, and its print options when the view saves
 * them. It then pushes print options, display options and the view on the context stack for the
 * records that follow, and the end record pops them in reverse. Frozen panes are stored as whole
 * row and column counts. Split panes measured in twips are converted to and from fractional counts
 * using the worksheet's row heights and column widths.
 */
using System;
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class USERSVIEWBEGINRecord : Biff8RecordBase
    {
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // A Guid with no matching view ends Load without pushing anything.
            Guid id = new Guid(loadManager.CurrentRecordStream.ReadBytes(16));
            CustomView customView = loadManager.Workbook.CustomViews[id];
            if (customView == null)
            {
                return;
            }
            int activeSheetTabId = loadManager.CurrentRecordStream.ReadInt32();
            // The worksheet on the context stack selects which sheet's options are fetched, and
            // its row heights and column widths size split panes below.
            Worksheet context = loadManager.ContextStack.Get <Worksheet>();
            int magnification = loadManager.CurrentRecordStream.ReadInt32();
            int gridlineColor = loadManager.CurrentRecordStream.ReadInt32();
            PaneLocation activePane = (PaneLocation)loadManager.CurrentRecordStream.ReadUInt32();
            uint flags = loadManager.CurrentRecordStream.ReadUInt32();
            bool showFormulasInCells = (flags & 2u) == 2u;
            bool showGridlines = (flags & 4u) == 4u;
            bool showRowAndColumnHeaders = (flags & 8u) == 8u;
            bool showOutlineSymbols = (flags & 16u) == 16u;
            bool showZeroValues = (flags & 32u) == 32u;
            bool horizontallyCenter = (flags & 64u) == 64u;
            bool verticallyCenter = (flags & 128u) == 128u;
            bool printRowAndColumnHeaders = (flags & 256u) == 256u;
            bool printGridlines = (flags & 512u) == 512u;
            bool fitToPage = (flags & 1024u) == 1024u;
            // In this record freezeLeftPane governs the row fields and
            // splitPanesAtFirstRowInBottomPane governs the column fields, in both Load and Save.
            bool panesAreFrozen = (flags & 32768u) == 32768u;
            bool splitPanesAtFirstColumnInRightPane = (flags & 65536u) == 65536u;
            bool splitPanesAtFirstRowInBottomPane = (flags & 131072u) == 131072u;
            bool freezeLeftPane = (flags & 262144u) == 262144u;
            // Bits 22 and 23 hold the visibility; for example, flags containing 8388608 give
            // visibility value 2.
            WorksheetVisibility visibility = (WorksheetVisibility)((int)(flags & 12582912u) >> 22);
            bool pageBreakPreview = (flags & 67108864u) == 67108864u;
            bool pageLayout = (flags & 134217728u) == 134217728u;
            bool showRulerInPageLayoutView = (flags & 536870912u) == 536870912u;
            // Each first row and first column is followed by a ushort that Load skips and Save
            // writes as that value plus one.
            ushort firstRow = loadManager.CurrentRecordStream.ReadUInt16();
            loadManager.CurrentRecordStream.ReadUInt16();
            ushort firstColumn = loadManager.CurrentRecordStream.ReadUInt16();
            loadManager.CurrentRecordStream.ReadUInt16();
            // The frozen or split column extent and row extent, both as doubles of whole or
            // partial cells.
            double columnExtent = loadManager.CurrentRecordStream.ReadDouble();
            double rowExtent = loadManager.CurrentRecordStream.ReadDouble();
            // These give the first column and row beyond the frozen or split area; Save writes
            // 65535 for either one when that area is absent.
            ushort firstColumnInRightPane = loadManager.CurrentRecordStream.ReadUInt16();
            ushort firstRowInBottomPane = loadManager.CurrentRecordStream.ReadUInt16();
            // A null result skips every display setting, but it is still pushed below.
            CustomViewDisplayOptions displayOptions = customView.GetDisplayOptions(context, true);
            if (displayOptions != null)
            {
                displayOptions.PanesAreFrozen = panesAreFrozen;
                if (panesAreFrozen)
                {
                    // KeepSplitIfRemoveFreeze is the inverse of the bit read into
                    // splitPanesAtFirstColumnInRightPane, and Save inverts it back.
                    displayOptions.FrozenPaneSettings.KeepSplitIfRemoveFreeze = !splitPanesAtFirstColumnInRightPane;
                    if (freezeLeftPane)
                    {
                        displayOptions.UnfrozenPaneSettings.FirstRowInTopPane = (int)firstRow;
                        // The fractional extent is rounded with midpoints away from zero, so 2.5
                        // becomes 3 frozen rows.
                        displayOptions.FrozenPaneSettings.FrozenRows = (int)MathUtilities.MidpointRoundingAwayFromZero(rowExtent);
                        displayOptions.FrozenPaneSettings.FirstRowInBottomPane = (int)firstRowInBottomPane;
                    }
                    else
                    {
                        // When the row bit is clear, the first row field is taken as
                        // FirstRowInBottomPane, the field Save writes back in that case.
                        displayOptions.FrozenPaneSettings.FirstRowInBottomPane = (int)firstRow;
                    }
                    if (splitPanesAtFirstRowInBottomPane)
                    {
                        displayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane = (int)firstColumn;
                        displayOptions.FrozenPaneSettings.FrozenColumns = (int)MathUtilities.MidpointRoundingAwayFromZero(columnExtent);
                        displayOptions.FrozenPaneSettings.FirstColumnInRightPane = (int)firstColumnInRightPane;
                    }
                    else
                    {
                        // The same holds for columns: with the column bit clear, the first column
                        // field is FirstColumnInRightPane.
                        displayOptions.FrozenPaneSettings.FirstColumnInRightPane = (int)firstColumn;
                    }
                }
                else
                {
                    if (freezeLeftPane)
                    {
                        displayOptions.UnfrozenPaneSettings.FirstRowInTopPane = (int)firstRow;
                        displayOptions.UnfrozenPaneSettings.FirstRowInBottomPane = (int)firstRowInBottomPane;
                        displayOptions.UnfrozenPaneSettings.TopPaneHeight = 0;
                        // Turns a fractional row count into a height in twips. For example, 1.5
                        // rows of 300-twip rows starting at firstRow give 300 + 150 = 450. The
                        // loop ends once rowExtent is used up.
                        for (int i = (int)firstRow; i < int.MaxValue; i++)
                        {
                            // A zero or negative extent ends the loop, so a zero extent leaves
                            // TopPaneHeight at 0.
                            if (rowExtent <= 0.0)
                            {
                                break;
                            }
                            int rowHeightInTwips = context.GetRowHeightInTwips(i, false, false);
                            // The partial last row adds only its fraction of the height, and the
                            // cast to int drops any remainder below one twip.
                            double rows = Math.Min(1.0, rowExtent) * rowHeightInTwips;
                            displayOptions.UnfrozenPaneSettings.TopPaneHeight += (int)rows;
                            rowExtent -= 1.0;
                        }
                    }
                    else
                    {
                        displayOptions.UnfrozenPaneSettings.FirstRowInTopPane = (int)firstRow;
                    }
                    if (splitPanesAtFirstRowInBottomPane)
                    {
                        displayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane = (int)firstColumn;
                        displayOptions.UnfrozenPaneSettings.FirstColumnInRightPane = (int)firstColumnInRightPane;
                        displayOptions.UnfrozenPaneSettings.LeftPaneWidth = 0;
                        // Columns use the same conversion; for example, an extent of 2.25 over
                        // 1000-twip columns gives 1000 + 1000 + 250 = 2250 twips of left pane
                        // width.
                        for (int j = (int)firstColumn; j < int.MaxValue; j++)
                        {
                            if (columnExtent <= 0.0)
                            {
                                break;
                            }
                            int columnWidthInTwips = context.GetColumnWidthInTwips(j, false);
                            double columns = Math.Min(1.0, columnExtent) * (double)columnWidthInTwips;
                            displayOptions.UnfrozenPaneSettings.LeftPaneWidth += (int)columns;
                            columnExtent -= 1.0;
                        }
                    }
                    else
                    {
                        displayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane = (int)firstColumn;
                    }
                }
                // Any gridline color index other than 64 turns off the automatic gridline color,
                // and the index is stored either way.
                if (gridlineColor != 64)
                {
                    displayOptions.UseAutomaticGridlineColor = false;
                }
                displayOptions.GridlineColorIndex = gridlineColor;

                displayOptions.ActivePane = activePane;

                // Page break preview wins when both view bits are set.
                if (pageBreakPreview)
                {
                    displayOptions.View = WorksheetView.PageBreakPreview;
                }
                else if (pageLayout)
                {
                    displayOptions.View = WorksheetView.PageLayout;
                }
                else
                {
                    displayOptions.View = WorksheetView.Normal;
                }
                displayOptions.MagnificationInCurrentView = magnification;
                displayOptions.ShowFormulasInCells = showFormulasInCells;
                displayOptions.ShowGridlines = showGridlines;
                displayOptions.ShowOutlineSymbols = showOutlineSymbols;
                displayOptions.ShowRowAndColumnHeaders = showRowAndColumnHeaders;
                displayOptions.ShowRulerInPageLayoutView = showRulerInPageLayoutView;
                displayOptions.ShowZeroValues = showZeroValues;
                displayOptions.Visibility = visibility;
            }
            // Print options are pushed whenever the view saves print options, even if
            // GetPrintOptions returns null, because the end record pops a third entry under the
            // same condition.
            if (customView.SavePrintOptions)
            {
                PrintOptions printOptions = customView.GetPrintOptions(context, true);
                loadManager.ContextStack.Push(printOptions);
                if (printOptions != null)
                {
                    printOptions.CenterHorizontally = horizontallyCenter;
                    printOptions.CenterVertically = verticallyCenter;
                    printOptions.PrintGridlines = printGridlines;
                    printOptions.PrintRowAndColumnHeaders = printRowAndColumnHeaders;
                    if (fitToPage)
                    {
                        printOptions.ScalingType = ScalingType.FitToPages;
                    }
                    else
                    {
                        printOptions.ScalingType = ScalingType.UseScalingFactor;
                    }
                }
            }
            // The view is pushed last, so it is on top when the end record looks it up and pops.
            loadManager.ContextStack.Push(displayOptions);
            loadManager.ContextStack.Push(customView);
        }
        /// <summary>
        /// Writes the record for the view and worksheet on the context stack, and writes nothing if
        /// either is missing. The defaults below are written when the view holds no display or
        /// print options for this sheet.
        /// </summary>
        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            CustomView customView = saveManager.ContextStack.Get <CustomView>();
            Worksheet worksheet = saveManager.ContextStack.Get <Worksheet>();
            if (customView == null)
            {
                return;
            }
            if (worksheet == null)
            {
                return;
            }
            int magnification = 100;
            int gridlineColorIndex = 64;
            PaneLocation activePane = PaneLocation.TopLeft;
            bool showFormulas = false;
            bool showFormulasInCells = false;
            bool showGridlines = true;
            bool showRowAndColumnHeaders = true;
            bool showOutlineSymbols = true;
            bool showZeroValues = true;
            bool horizontallyCenter = false;
            bool verticallyCenter = false;
            bool printRowAndColumnHeaders = false;
            bool printGridlines = false;
            bool fitToPage = false;
            bool displayed = false;
            bool onlyShowRangeForCurrentPage = false;
            bool hideBlankRow = false;
            bool filterPaneLayout = false;
            bool panesAreFrozen = false;
            bool splitPanesAtFirstRowInBottomPane = false;
            bool freezeLeftPane = false;
            bool hasHiddenRows = false;
            bool hasHiddenColumns = false;
            WorksheetVisibility visibility = WorksheetVisibility.Visible;
            bool showVisibleRowAndColumns = false;
            bool versionWhenViewWasAddedOrLastModified = false;
            bool pageBreakPreview = false;
            bool pageLayout = false;
            bool showRulerInPageLayout = true;
            bool splitPanesAtFirstColumnInRightPane = false;
            int firstRowInTopPane = 0;
            int firstColumnInLeftPane = 0;
            double frozenColumns = 0.0;
            double frozenRows = 0.0;
            // 65535 is written in a direction with no frozen or split area.
            int firstColumnInDiscardedLayout = 65535;
            int firstRowInDiscardedLayout = 65535;

            CustomViewDisplayOptions displayOptions = customView.GetDisplayOptions(worksheet, false);
            if (displayOptions != null)
            {
                displayOptions.VerifySelectionInfo();
                
                activePane = displayOptions.ActivePane;
                panesAreFrozen = displayOptions.PanesAreFrozen;
                if (displayOptions.PanesAreFrozen)
                {
                    splitPanesAtFirstColumnInRightPane = !displayOptions.FrozenPaneSettings.KeepSplitIfRemoveFreeze;
                    // Frozen rows are written as a whole count with the row bit set. Without them,
                    // the first row goes into firstRowInTopPane and the far field gets 65535,
                    // matching Load's else branch.
                    if (displayOptions.FrozenPaneSettings.FrozenRows > 0)
                    {
                        freezeLeftPane = true;
                        firstRowInTopPane = displayOptions.UnfrozenPaneSettings.FirstRowInTopPane;
                        frozenRows = (int)displayOptions.FrozenPaneSettings.FrozenRows;
                        firstRowInDiscardedLayout = (int)displayOptions.FrozenPaneSettings.FirstRowInBottomPane;
                    }
                    else
                    {
                        freezeLeftPane = false;
                        firstRowInTopPane = displayOptions.FrozenPaneSettings.FirstRowInBottomPane;
                        frozenRows = 0.0;
                        firstRowInDiscardedLayout = 65535;
                    }
                    if (displayOptions.FrozenPaneSettings.FrozenColumns > 0)
                    {
                        splitPanesAtFirstRowInBottomPane = true;
                        firstColumnInLeftPane = (int)displayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane;
                        frozenColumns = (int)displayOptions.FrozenPaneSettings.FrozenColumns;
                        firstColumnInDiscardedLayout = (int)displayOptions.FrozenPaneSettings.FirstColumnInRightPane;
                    }
                    else
                    {
                        splitPanesAtFirstRowInBottomPane = false;
                        firstColumnInLeftPane = (int)displayOptions.FrozenPaneSettings.FirstColumnInRightPane;
                        frozenColumns = 0.0;
                        firstColumnInDiscardedLayout = 65535;
                    }
                }
                else
                {
                    // A split top pane in twips becomes a fractional row count. For example, 450
                    // twips over 300-twip rows gives 1 full row with 150 left, then 150 / 300 =
                    // 0.5, so frozenRows is 1.5, which Load turns back into 300 + 150 twips.
                    if (displayOptions.UnfrozenPaneSettings.TopPaneHeight > 0)
                    {
                        freezeLeftPane = true;
                        firstRowInTopPane = (int)displayOptions.UnfrozenPaneSettings.FirstRowInTopPane;
                        firstRowInDiscardedLayout = (int)displayOptions.UnfrozenPaneSettings.FirstRowInBottomPane;
                        int topPaneHeight = (int)displayOptions.UnfrozenPaneSettings.TopPaneHeight;
                        frozenRows = 0.0;
                        int row = firstRowInTopPane;
                        while (true)
                        {
                            int rowHeightInTwips = worksheet.GetRowHeightInTwips(row, false, false);
                            // A row exactly as tall as the remaining height adds 1.0 through the
                            // division and ends the loop.
                            if (rowHeightInTwips < topPaneHeight)
                            {
                                frozenRows += 1.0;
                                topPaneHeight -= rowHeightInTwips;
                            }
                            else
                            {
                                frozenRows += (double)topPaneHeight / (double)rowHeightInTwips;
                                break;
                            }
                            row++;
                        }
                    }
                    else
                    {
                        freezeLeftPane = false;
                        firstRowInTopPane = (int)displayOptions.UnfrozenPaneSettings.FirstRowInTopPane;
                        firstRowInDiscardedLayout = 65535;
                    }
                    // The left pane width goes through the same conversion using column widths.
                    if (displayOptions.UnfrozenPaneSettings.LeftPaneWidth > 0)
                    {
                        splitPanesAtFirstRowInBottomPane = true;
                        firstColumnInLeftPane = (int)displayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane;
                        firstColumnInDiscardedLayout = (int)displayOptions.UnfrozenPaneSettings.FirstColumnInRightPane;
                        int leftPaneWidth = (int)displayOptions.UnfrozenPaneSettings.LeftPaneWidth;
                        frozenColumns = 0.0;
                        int column = firstColumnInLeftPane;
                        while (true)
                        {
                            int columnWidthInTwips = worksheet.GetColumnWidthInTwips(column, false);
                            if (columnWidthInTwips < leftPaneWidth)
                            {
                                frozenColumns += 1.0;
                                leftPaneWidth -= columnWidthInTwips;
                            }
                            else
                            {
                                frozenColumns += (double)leftPaneWidth / (double)columnWidthInTwips;
                                break;
                            }
                            column++;
                        }
                    }
                    else
                    {
                        splitPanesAtFirstRowInBottomPane = false;
                        firstColumnInLeftPane = (int)displayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane;
                        firstColumnInDiscardedLayout = 65535;
                    }
                }
                gridlineColorIndex = displayOptions.GridlineColorIndex;

                // Any view other than Normal and PageBreakPreview is written as page layout.
                if (displayOptions.View == WorksheetView.Normal)
                {
                    pageBreakPreview = false;
                    pageLayout = false;
                }
                else if (displayOptions.View == WorksheetView.PageBreakPreview)
                {
                    pageBreakPreview = true;
                    pageLayout = false;
                }
                else
                {
                    pageBreakPreview = false;
                    pageLayout = true;
                }
                magnification = displayOptions.MagnificationInCurrentView;
                showFormulasInCells = displayOptions.ShowFormulasInCells;
                showGridlines = displayOptions.ShowGridlines;
                showOutlineSymbols = displayOptions.ShowOutlineSymbols;
                showRowAndColumnHeaders = displayOptions.ShowRowAndColumnHeaders;
                showRulerInPageLayout = displayOptions.ShowRulerInPageLayoutView;
                showZeroValues = displayOptions.ShowZeroValues;
                visibility = displayOptions.Visibility;
            }
            PrintOptions printOptions = customView.GetPrintOptions(worksheet, false);
            if (printOptions != null)
            {
                horizontallyCenter = printOptions.CenterHorizontally;
                verticallyCenter = printOptions.CenterVertically;
                printRowAndColumnHeaders = printOptions.PrintRowAndColumnHeaders;
                printGridlines = printOptions.PrintGridlines;
                fitToPage = (printOptions.ScalingType == ScalingType.FitToPages);
            }

            Worksheet sheet = worksheet;
            // The hidden-column and hidden-row bits are set only when the view holds a non-empty
            // collection for this sheet; Load reads neither bit.
            HiddenColumnCollection hiddenColumnCollection = customView.GetHiddenColumns(sheet, false);
            if (hiddenColumnCollection != null && hiddenColumnCollection.Count > 0)
            {
                hasHiddenColumns = true;
            }
            HiddenRowCollection hiddenRows = customView.GetHiddenRows(worksheet, false);
            if (hiddenRows != null && hiddenRows.Count > 0)
            {
                hasHiddenRows = true;
            }
            uint flags = 0u;
            if (showFormulas)
            {
                flags |= 1u;
            }
            if (showFormulasInCells)
            {
                flags |= 2u;
            }
            if (showGridlines)
            {
                flags |= 4u;
            }
            if (showRowAndColumnHeaders)
            {
                flags |= 8u;
            }
            if (showOutlineSymbols)
            {
                flags |= 16u;
            }
            if (showZeroValues)
            {
                flags |= 32u;
            }
            if (horizontallyCenter)
            {
                flags |= 64u;
            }
            if (verticallyCenter)
            {
                flags |= 128u;
            }
            if (printRowAndColumnHeaders)
            {
                flags |= 256u;
            }
            if (printGridlines)
            {
                flags |= 512u;
            }
            if (fitToPage)
            {
                flags |= 1024u;
            }
            if (displayed)
            {
                flags |= 2048u;
            }
            if (onlyShowRangeForCurrentPage)
            {
                flags |= 4096u;
            }
            if (hideBlankRow) 
            {
                flags |= 8192u;
            }
            if (filterPaneLayout)
            {
                flags |= 16384u;
            }
            if (panesAreFrozen)
            {
                flags |= 32768u;
            }
            if (splitPanesAtFirstColumnInRightPane)
            {
                flags |= 65536u;
            }
            if (splitPanesAtFirstRowInBottomPane)
            {
                flags |= 131072u;
            }
            if (freezeLeftPane)
            {
                flags |= 262144u;
            }
            if (hasHiddenRows)
            {
                flags |= 524288u;
            }
            if (hasHiddenColumns)
            {
                flags |= 2097152u;
            }
            // Visibility goes into bits 22 and 23, the field that Load reads with mask 12582912.
            flags |= (uint)((int)visibility << 22);
            if (showVisibleRowAndColumns)
            {
                flags |= 16777216u;
            }
            if (versionWhenViewWasAddedOrLastModified)
            {
                flags |= 33554432u;
            }
            if (pageBreakPreview)
            {
                flags |= 67108864u;
            }
            if (pageLayout)
            {
                flags |= 134217728u;
            }
            if (showRulerInPageLayout)
            {
                flags |= 536870912u;
            }
            // Fields follow Load's order, and the extra ushort after the first row and after the
            // first column is that value plus one.
            saveManager.CurrentRecordStream.Write(customView.Id.ToByteArray());
            saveManager.CurrentRecordStream.Write((int)worksheet.SheetId);
            saveManager.CurrentRecordStream.Write(magnification);
            saveManager.CurrentRecordStream.Write(gridlineColorIndex);
            saveManager.CurrentRecordStream.Write((uint)activePane);
            saveManager.CurrentRecordStream.Write(flags);
            saveManager.CurrentRecordStream.Write((ushort)firstRowInTopPane);
            saveManager.CurrentRecordStream.Write((ushort)(firstRowInTopPane + 1));
            saveManager.CurrentRecordStream.Write((ushort)firstColumnInLeftPane);
            saveManager.CurrentRecordStream.Write((ushort)(firstColumnInLeftPane + 1));
            saveManager.CurrentRecordStream.Write(frozenColumns);
            saveManager.CurrentRecordStream.Write(frozenRows);
            saveManager.CurrentRecordStream.Write((ushort)firstColumnInDiscardedLayout);
            saveManager.CurrentRecordStream.Write((ushort)firstRowInDiscardedLayout);
        }
        public override BIFF8RecordType Type
        {
            get
            {
                return BIFF8RecordType.USERSVIEWBEGIN;
            }
        }
    }
}
