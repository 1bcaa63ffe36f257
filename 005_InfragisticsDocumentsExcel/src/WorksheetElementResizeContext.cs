using System;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Provides access to the pre-resized state of the worksheet elements and their 
    /// corresponding worksheet shape elements during resize operations.
    /// </summary>
    internal abstract class WorksheetElementResizeContext
    {
        #region Static Methods

        #region Create
        /// <summary>
        /// Creates an instance of <see cref="WorksheetElementResizeContext"/>for a single worksheet element.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static WorksheetElementResizeContext Create(RowColumnBase element)
        {
            SingleElementResizeOrVisibilityChange context;
            // Reuse the cached instance if this thread has one. The slot is cleared before use so
            // that a second Create made before this context is closed cannot receive the same
            // object.
            if (SingleElementResizeOrVisibilityChange._reusableContext == null)
                context = new SingleElementResizeOrVisibilityChange();
            else
            {
                context = SingleElementResizeOrVisibilityChange._reusableContext;
                SingleElementResizeOrVisibilityChange._reusableContext = null;
            }
            
            // Initialize must run before OnBeforeResize. OnBeforeResize reads Worksheet,
            // IsVertical and FirstIndex, and those are only set here.
            context.Initialize(element);
            context.OnBeforeResize();
            return context;
        }
        #endregion // Create

        #region CreateResizeChanges
        /// <summary>
        /// Creates a set of <see cref="WorksheetElementResizeState"/> instances for the specified set of ranges 
        /// to be used to initialize a <see cref="WorksheetElementResizeContext"/>.
        /// </summary>
        /// <param name="ranges">The list of ranges of indexes to create <see cref="WorksheetElementResizeState"/> for.</param>
        /// <param name="newExtent">The new extent of the specified ranges.</param>
        /// <param name="maxExtent">The maximum extent allowed for the index type.</param>
        /// <returns></returns>
        internal static List<WorksheetElementResizeState> CreateResizeChanges(List<IndexRange> ranges, int newExtent, int maxExtent)
        {
            // -1 is the lowest value kept and marks "use the default extent". A clamped value
            // below zero also records the extent as non-custom.
            if (newExtent < -1)
                newExtent = -1;

            // An extent above the allowed maximum is cut down to maxExtent.
            if (maxExtent < newExtent)
                newExtent = maxExtent;

            List<WorksheetElementResizeState> changes = new List<WorksheetElementResizeState>(ranges.Count);

            foreach (IndexRange range in ranges)
                changes.Add(new WorksheetElementResizeState(range.FirstIndex, range.LastIndex, newExtent, false, newExtent >= 0));

            return changes;
        }
        #endregion // CreateResizeChanges

        #region CreateForMultiColumnsVisibilityChange
        /// <summary>
        /// Creates an instance of <see cref="WorksheetElementResizeContext"/>for a specified range of columns when when hiding/unhiding.
        /// </summary>
        /// <param name="worksheet">The worksheet on which the change is taking place.</param>
        /// <param name="firstIndex">The first index of the change.</param>
        /// <param name="lastIndex">The last index of the change.</param>
        /// <param name="newHiddenState">The new hidden state of the elements.</param>
        /// <param name="changedRanges">Optional ranges of column indexes which had their visibility changed. If not specified 
        /// the WorksheetElementResizeContext will try to determine this based on the specified first and last indexes.</param>
        /// <returns></returns>
        public static WorksheetElementResizeContext CreateForMultiColumnsVisibilityChange(
            Worksheet worksheet,
            int firstIndex,
            int lastIndex,
            bool newHiddenState,
            List<IndexRange> changedRanges = null)
        {
            // The ranges are worked out before OnBeforeResize and before the change, because they
            // compare the current state with the new one.
            changedRanges =
                changedRanges ??
                GetChangeRangesForMultiColumnsVisibilityChange(worksheet, firstIndex, lastIndex, newHiddenState);

            MultiElementVisibilityChange context = new MultiElementVisibilityChange(
                worksheet, false, firstIndex, lastIndex, changedRanges);

            context.OnBeforeResize();
            return context;
        }
        #endregion // CreateForMultiColumnsVisibilityChange

        #region CreateForMultiItemExtentChange
        /// <summary>
        /// Creates an instance of <see cref="WorksheetElementResizeContext"/>for a specified range of 
        /// columns or rows when resizing multiple elements
        /// </summary>
        /// <param name="worksheet">The worksheet on which the change is taking place.</param>
        /// <param name="changes"></param>
        /// <param name="isVertical">Whether the elements are vertical (rows) or horizontal</param>
        /// <param name="defaultExtent">The worksheet's default extent (width/Height) for the item type.</param>
        /// <returns></returns>
        public static WorksheetElementResizeContext CreateForMultiItemExtentChange(
            Worksheet worksheet,
            List<WorksheetElementResizeState> changes,
            bool isVertical,
            int defaultExtent)
        {
            MultiElementResizeChange context = new MultiElementResizeChange(worksheet, changes, isVertical, defaultExtent);
            context.OnBeforeResize();
            return context;
        }
        #endregion // CreateForMultiItemExtentChange

        #region CreateForMultiRowsVisibilityChange
        /// <summary>
        /// Creates an instance of <see cref="WorksheetElementResizeContext"/>for a specified range of rows when hiding/unhiding.
        /// </summary>
        /// <param name="worksheet">The worksheet on which the change is taking place.</param>
        /// <param name="firstIndex">The first row index of the change.</param>
        /// <param name="lastIndex">The last row index of the change.</param>
        /// <param name="newHiddenState">The new hidden state of the elements. If null the specified range of rows only had their 
        /// custom row height cleared.</param>
        /// <param name="wasDefaultHiddenStateChanged">True if the new hidden state is different from the default hidden state 
        /// of the rows (specified separately).</param>
        /// <param name="changedRanges">Optional ranges of row indexes which had their visibility changed. If not specified 
        /// the WorksheetElementResizeContext will try to determine this based on the specified first and last indexes.</param>
        /// <returns></returns>
        public static WorksheetElementResizeContext CreateForMultiRowsVisibilityChange(
            Worksheet worksheet,
            int firstIndex,
            int lastIndex,
            bool? newHiddenState,
            bool wasDefaultHiddenStateChanged,
            List<IndexRange> changedRanges = null)
        {
            changedRanges =
                changedRanges ??
                GetChangeRangesForMultiRowsVisibilityChange(worksheet, firstIndex, lastIndex, newHiddenState, wasDefaultHiddenStateChanged);

            MultiElementVisibilityChange context = new MultiElementVisibilityChange(
                worksheet, true, firstIndex, lastIndex, changedRanges);

            context.OnBeforeResize();
            return context;
        }
        #endregion // CreateForMultiRowsVisibilityChange

        #region GetChangeRangesForMultiColumnsVisibilityChange
        /// <summary>
        /// Finds the ranges of column indexes who had their visibility changed in a group of column being hidden/unhidden.
        /// </summary>
        /// <param name="worksheet">The worksheet on which the change is taking place.</param>
        /// <param name="firstIndex">The first column index of the change.</param>
        /// <param name="lastIndex">The last column index of the change.</param>
        /// <param name="newHiddenState">The new hidden state of the elements.</param>
        /// <returns></returns>
        public static List<IndexRange> GetChangeRangesForMultiColumnsVisibilityChange(
            Worksheet worksheet,
            int firstIndex,
            int lastIndex,
            bool newHiddenState)
        {
            List<IndexRange> ranges = new List<IndexRange>();

            // ColumnBlocks is walked in ascending order. Blocks that end before the range are
            // skipped, and the first block past it ends the walk.
            foreach (WorksheetColumnBlock columnBlock in worksheet.ColumnBlocks)
            {
                if (columnBlock.LastColumnIndex < firstIndex)
                    continue;

                if (lastIndex < columnBlock.FirstColumnIndex)
                    break;

                // Must be called before the new state is applied. Only blocks that still differ
                // from it are reported, clipped to the range. For example, blocks 0-4 hidden and
                // 5-9 visible, when hiding 3..7, give [5,7].
                if (columnBlock.Hidden != newHiddenState)
                    ranges.Add(new IndexRange(
                        Math.Max(columnBlock.FirstColumnIndex, firstIndex),
                        Math.Min(columnBlock.LastColumnIndex, lastIndex)));
            }

            return ranges;
        }
        #endregion // GetChangeRangesForMultiColumnsVisibilityChange

        #region GetChangeRangesForMultiRowsVisibilityChange
        /// <summary>
        /// Finds the ranges of row indexes who had their visibility changed in a group of rows being hidden/unhidden.
        /// </summary>
        /// <param name="worksheet">The worksheet on which the change is taking place.</param>
        /// <param name="firstIndex">The first row index of the change.</param>
        /// <param name="lastIndex">The last row index of the change.</param>
        /// <param name="newHiddenState">The new hidden state of the elements. If null the specified range of rows only had their 
        /// custom row height cleared.</param>
        /// <param name="wasDefaultHiddenStateChanged">True if the new hidden state is different from the default hidden state 
        /// of the rows (specified separately).</param>
        /// <returns></returns>
        public static List<IndexRange> GetChangeRangesForMultiRowsVisibilityChange(
            Worksheet worksheet,
            int firstIndex,
            int lastIndex,
            bool? newHiddenState,
            bool wasDefaultHiddenStateChanged)
        {
            List<IndexRange> ranges = new List<IndexRange>();

            // Uncreated rows follow the sheet default. If the default flipped, or the new state
            // differs from the default, every uncreated row in the range counts as changed.
            // Created rows count as changed unless they already hold the new state.
            if (wasDefaultHiddenStateChanged || (newHiddenState != null && newHiddenState != worksheet.DefaultRowHidden))
            {
                int nextIndexToCheck = firstIndex;

                // Each created row that already has the new state ends the current gap. For
                // example, hiding rows 2..6 where row 3 is created and hidden and row 5 is created
                // and visible gives [2,2] and [4,6].
                foreach (WorksheetRow rowAtIndex in worksheet.Rows.GetItemsInRange(firstIndex, lastIndex))
                {
                    // A row whose state differs from the new one is left inside the current run.
                    // When newHiddenState is null, every created row breaks the run, so only
                    // uncreated rows are reported.
                    if (newHiddenState != null && rowAtIndex.Hidden != newHiddenState)
                        continue;

                    if (rowAtIndex.Index != nextIndexToCheck)
                        ranges.Add(new IndexRange(nextIndexToCheck, rowAtIndex.Index - 1));

                    nextIndexToCheck = rowAtIndex.Index + 1;
                }

                if (nextIndexToCheck != lastIndex + 1)
                    ranges.Add(new IndexRange(nextIndexToCheck, lastIndex));
            }
            else
            {
                // Here uncreated rows keep the default and are unchanged, so only created rows
                // whose state differs from the new state are gathered. A null newHiddenState
                // yields an empty list.
                int? blockStartNowContainingHiddenState = null;
                int maybeBlockEndNowContainingHiddenState = 0;

                foreach (WorksheetRow rowAtIndex in worksheet.Rows.GetItemsInRange(firstIndex, lastIndex))
                {
                    if (newHiddenState == null || rowAtIndex.Hidden == newHiddenState)
                        continue;

                    if (blockStartNowContainingHiddenState == null)
                        blockStartNowContainingHiddenState = rowAtIndex.Index;
                    else
                    if (blockStartNowContainingHiddenState != rowAtIndex.Index + 1)
                    {
                        ranges.Add(new IndexRange((int)blockStartNowContainingHiddenState, maybeBlockEndNowContainingHiddenState));
                        blockStartNowContainingHiddenState = rowAtIndex.Index;
                    }

                    maybeBlockEndNowContainingHiddenState = rowAtIndex.Index;
                }

                if (blockStartNowContainingHiddenState != null)
                    ranges.Add(new IndexRange((int)blockStartNowContainingHiddenState, maybeBlockEndNowContainingHiddenState));
            }

            return ranges;
        }
        #endregion // GetChangeRangesForMultiRowsVisibilityChange

        #region Worksheet Resize Ranges Calculation
        #region GetChangesForMultiColumnsWidthChange
        /// <summary>
        /// Returns the compressed set of column ranges having the same width and hidden state.
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="firstIndex"></param>
        /// <param name="lastIndex"></param>
        /// <returns></returns>
        internal static List<WorksheetElementResizeState> GetChangeRangesForMultiColumnsWidthChange(Worksheet ws, int firstIndex, int lastIndex)
        {
            List<WorksheetElementResizeState> result = new List<WorksheetElementResizeState>();

            foreach (WorksheetColumnBlock columnBlockAtIndex in ws.ColumnBlocks)
            {
                short lastIndexInBlock = columnBlockAtIndex.LastColumnIndex;

                if (lastIndexInBlock < firstIndex)
                    continue;

                WorksheetElementResizeState lastState = result.Count == 0 ? null : result[result.Count - 1];

                // Blocks are merged while width, custom flag and hidden state stay equal. For
                // example, blocks 0-3 and 4-7 at 2048 and block 8-9 at 3000, for range 2..8, give
                // [2..7, 2048] and [8..8, 3000].
                if (lastState == null ||
                    lastState.Extent != columnBlockAtIndex.Width ||
                    lastState.IsCustomExtent != columnBlockAtIndex.IsCustomWidth ||
                    lastState.IsHidden != columnBlockAtIndex.Hidden)
                {
                    // Each new state starts right after the previous one, so the states cover one
                    // unbroken run of indexes beginning at firstIndex.
                    int firstIndexForNewState = lastState == null ? firstIndex : lastState.LastIndex + 1;
                    int lastIndexForNewState = Math.Min(lastIndex, lastIndexInBlock);

                    lastState = new WorksheetElementResizeState(
                        firstIndexForNewState,
                        lastIndexForNewState,
                        columnBlockAtIndex.Width,
                        columnBlockAtIndex.Hidden,
                        columnBlockAtIndex.IsCustomWidth);

                    result.Add(lastState);
                }
                else
                {
                    lastState.LastIndex = Math.Min(lastIndex, lastIndexInBlock);
                }

                // Stops once lastIndex is covered. If no block reaches lastIndex, the result ends
                // early.
                if (lastState.LastIndex == lastIndex)
                    break;
            }

            return result;
        }
        #endregion // GetChangeRangesForMultiColumnsWidthChange

        #region GetChangeRangesForMultiRowsHeightChange
        /// <summary>
        /// Returns the compressed set of row ranges containing all rows in the specified range 
        /// and their height.
        /// </summary>
        /// <param name="ws">The worksheet to get the rows from.</param>
        /// <param name="firstIndex"></param>
        /// <param name="lastIndex"></param>
        /// <param name="filter">An optional function to filter the rows whose changes will 
        /// be recorded. If the function indicates the row is not to be included, this row will not
        /// be added to the history and will be considered hidden with a default height when
        /// working with the returned history.</param>
        /// <returns></returns>
        internal static List<WorksheetElementResizeState> GetChangeRangesForMultiRowsHeightChange(
            Worksheet ws,
            int firstIndex,
            int lastIndex,
            Func<WorksheetRow, bool> filter = null)
        {
            List<WorksheetElementResizeState> result = new List<WorksheetElementResizeState>();
            int indexAfterLastAdded = firstIndex;
            bool defaultHidden = ws.DefaultRowHidden;
            int defaultHeight = ws.DefaultRowHeight;

            foreach (WorksheetRow row in ws.Rows.GetItemsInRange(firstIndex, lastIndex))
            {
                int currentIndex = row.Index;

                WorksheetElementResizeState lastState = result.Count == 0 ? null : result[result.Count - 1];
                // Uncreated rows before this row take the default height and hidden state. They
                // extend the previous run only when it ends right before them and has the same
                // defaults.
                if (indexAfterLastAdded < currentIndex)
                {
                    if (lastState != null &&
                        lastState.LastIndex == indexAfterLastAdded - 1 &&
                        lastState.Extent == defaultHeight &&
                        lastState.IsHidden == defaultHidden)
                    {
                        lastState.LastIndex = currentIndex - 1;
                    }
                    else
                    {
                        lastState = new WorksheetElementResizeState(indexAfterLastAdded, currentIndex - 1, defaultHeight, defaultHidden, false);
                        result.Add(lastState);
                    }
                }
                // Advanced even when the filter rejects the row. A rejected row therefore lies in
                // no state, which leaves a hole of one index in the result.
                indexAfterLastAdded = currentIndex + 1;

                if (filter == null || filter(row))
                {
                    // Runs merge on extent and hidden state only. IsCustomExtent is always false
                    // in this result.
                    if (lastState != null &&
                        lastState.LastIndex == currentIndex - 1 &&
                        lastState.IsHidden == row.Hidden &&
                        lastState.Extent == row.GetResolvedHeight(false))
                    {
                        lastState.LastIndex += 1;
                    }
                    else
                    {
                        lastState = new WorksheetElementResizeState(currentIndex, currentIndex, row.GetResolvedHeight(false), row.Hidden, false);
                        result.Add(lastState);
                    }
                }
            }

            // The runs reach the last row of the sheet and not just lastIndex. Rows after the last
            // created row are covered by one default-height, default-hidden run, merged into the
            // previous run when equal.
            if (indexAfterLastAdded < ws.Rows.MaxCount - 1)
            {
                WorksheetElementResizeState lastState = result.Count == 0 ? null : result[result.Count - 1];
                if (lastState != null &&
                    lastState.LastIndex == indexAfterLastAdded - 1 &&
                    lastState.Extent == defaultHeight &&
                    lastState.IsHidden == defaultHidden)
                {
                    lastState.LastIndex = ws.Rows.MaxCount - 1;
                }
                else
                {
                    lastState = new WorksheetElementResizeState(indexAfterLastAdded, ws.Rows.MaxCount - 1, defaultHeight, defaultHidden, false);
                    result.Add(lastState);
                }
            }

            return result;
        }
        #endregion // GetChangeRangesForMultiRowsHeightChange
        #endregion // Worksheet Resize Ranges Calculation

        #region GetMultiColumnsWidthChanges
        /// <summary>
        /// Returns the current width and hidden state of the columns in the specified ranges.
        /// </summary>
        /// <param name="worksheet"></param>
        /// <param name="columnRanges">A list of <see cref="WorksheetElementResizeState"/> which 
        /// have only the first/last indexes defined</param>
        internal static List<WorksheetElementResizeState> GetMultiColumnsWidthChanges(Worksheet worksheet, List<WorksheetElementResizeState> columnRanges, out bool hasVisibilityChange)
        {
            hasVisibilityChange = false;

            List<WorksheetElementResizeState> result = new List<WorksheetElementResizeState>();

            for (int i = 0; i < columnRanges.Count; i++)
            {
                WorksheetElementResizeState originalState = columnRanges[i];
                short firstIndex = (short)originalState.FirstIndex;

                // The block that contains FirstIndex is the starting point. The walk then relies
                // on consecutive blocks that continue until one reaches LastIndex.
                int columnBlockIndex = worksheet.GetColumnBlockIndex(firstIndex);
                WorksheetColumnBlock columnBlock = worksheet.ColumnBlocks[columnBlockIndex];

                int localResultStartIndex = result.Count;

                int width;
                bool isHidden, isCustomWidth;

                while (true)
                {
                    width = columnBlock.Width;
                    isHidden = columnBlock.Hidden;
                    isCustomWidth = columnBlock.IsCustomWidth;

                    if (columnBlock.LastColumnIndex >= originalState.LastIndex)
                        break;

                    columnBlockIndex++;
                    columnBlock = worksheet.ColumnBlocks[columnBlockIndex];

                    // Neighbouring blocks with the same width, hidden state and custom flag are
                    // merged into one piece.
                    if (columnBlock.Width == width && columnBlock.Hidden == isHidden && columnBlock.IsCustomWidth == isCustomWidth)
                        continue;

                    result.Add(new WorksheetElementResizeState(firstIndex, columnBlock.FirstColumnIndex - 1, width, isHidden, isCustomWidth));
                    firstIndex = columnBlock.FirstColumnIndex;
                }

                result.Add(new WorksheetElementResizeState(firstIndex, originalState.LastIndex, width, isHidden, isCustomWidth));

                // Set when any piece's hidden state differs from the one recorded in the input
                // range, so callers can tell the change touched visibility.
                if (hasVisibilityChange == false)
                {
                    for (int j = localResultStartIndex; j < result.Count; j++)
                    {
                        if (originalState.IsHidden != result[j].IsHidden)
                        {
                            hasVisibilityChange = true;
                            break;
                        }
                    }
                }
            }

            return result;
        }
        #endregion // GetMultiColumnsWidthChanges

        #region GetMultiRowsHeightChanges
        /// <summary>
        /// Returns the current height and hidden state of the rows in the specified ranges.
        /// </summary>
        /// <param name="worksheet"></param>
        /// <param name="rowRanges">A list of <see cref="WorksheetElementResizeState"/> which 
        /// have only the first/last indexes defined</param>
        /// <returns></returns>
        internal static List<WorksheetElementResizeState> GetMultiRowsHeightChanges(Worksheet worksheet, List<WorksheetElementResizeState> rowRanges, out bool hasVisibilityChange)
        {
            hasVisibilityChange = false;

            List<WorksheetElementResizeState> result = new List<WorksheetElementResizeState>();

            // -1 stands for "no height set", the same marker that later resolves to the default
            // extent.
            int defaultHeight = -1;
            bool defaultIsHidden = worksheet.DefaultRowHidden;
            bool defaultHasCustom = false;

            for (int i = 0; i < rowRanges.Count; i++)
            {
                var originalState = rowRanges[i];

                // The IsHidden property is only valid if there is a row defined.
                var firstIndex = originalState.FirstIndex;
                WorksheetRow firstRow = worksheet.Rows.GetIfCreated(firstIndex);
                bool hasFirstRow = firstRow != null;

                int startIndex = firstIndex;
                int currentHeight = hasFirstRow ? firstRow.HeightInternal : defaultHeight;
                bool currentIsHidden = hasFirstRow ? firstRow.HiddenInternal : defaultIsHidden;
                bool currentHasCustom = hasFirstRow ? firstRow.HasCustomHeight : defaultHasCustom;

                var maybeNextStartIndex = startIndex + 1;

                var localResultStartIndex = result.Count;
                // The first index is handled above, so the scan starts one past it.
                foreach (WorksheetRow row in worksheet.Rows.GetItemsInRange(originalState.FirstIndex + 1, originalState.LastIndex))
                {
                    // A gap of uncreated rows before this row has the default values. The current
                    // run is closed first unless it already holds those defaults.
                    if (maybeNextStartIndex < row.Index)
                    {
                        if (defaultHeight != currentHeight || defaultIsHidden != currentIsHidden || defaultHasCustom != currentHasCustom)
                        {
                            result.Add(new WorksheetElementResizeState(startIndex, maybeNextStartIndex - 1, currentHeight, currentIsHidden, currentHasCustom));
                            startIndex = maybeNextStartIndex;

                            currentHeight = defaultHeight;
                            currentIsHidden = defaultIsHidden;
                            currentHasCustom = defaultHasCustom;
                        }
                    }

                    if (row.HeightInternal != currentHeight || row.HiddenInternal != currentIsHidden || row.HasCustomHeight != currentHasCustom)
                    {
                        result.Add(new WorksheetElementResizeState(startIndex, row.Index - 1, currentHeight, currentIsHidden, currentHasCustom));
                        startIndex = row.Index;
                        currentHeight = row.HeightInternal;
                        currentIsHidden = row.HiddenInternal;
                        currentHasCustom = row.HasCustomHeight;
                    }

                    maybeNextStartIndex = row.Index + 1;
                }

                // Trailing uncreated rows at the end of the range are handled like the gaps inside
                // it.
                if (maybeNextStartIndex <= originalState.LastIndex)
                {
                    if (defaultHeight != currentHeight || defaultIsHidden != currentIsHidden || defaultHasCustom != currentHasCustom)
                    {
                        result.Add(new WorksheetElementResizeState(startIndex, maybeNextStartIndex - 1, currentHeight, currentIsHidden, currentHasCustom));
                        startIndex = maybeNextStartIndex;

                        currentHeight = defaultHeight;
                        currentIsHidden = defaultIsHidden;
                        currentHasCustom = defaultHasCustom;
                    }
                }

                result.Add(new WorksheetElementResizeState(startIndex, originalState.LastIndex, currentHeight, currentIsHidden, currentHasCustom));

                // Compares each piece's current hidden state with the state the caller recorded
                // for the range. Once any difference is found, the later ranges are not checked.
                if (hasVisibilityChange == false)
                {
                    for (int j = localResultStartIndex; j < result.Count; j++)
                    {
                        if (originalState.IsHidden != result[j].IsHidden)
                        {
                            hasVisibilityChange = true;
                            break;
                        }
                    }
                }
            }

            return result;
        }
        #endregion // GetMultiRowsHeightChanges

        #endregion // Static Methods

        #region Constructor
        /// <summary>
        /// Protected constructor of the context.
        /// </summary>
        protected WorksheetElementResizeContext() {}
        #endregion // Constructor

        #region Implementation

        #region Protected Members
        #region Initialize
        /// <summary>
        /// Initializes the context.
        /// </summary>
        /// <param name="worksheet"></param>
        /// <param name="isVertical"></param>
        protected void Initialize(Worksheet worksheet, bool isVertical)
        {
            this.Worksheet = worksheet;
            this.IsVertical = isVertical;
        }
        #endregion // Initialize
        #endregion // Protected Members

        #region Internal Members
        #region Close
        /// <summary>
        /// Closes the instance of the context.
        /// </summary>
        public virtual void Close()
        {
            // Runs before Worksheet is cleared, because the notification reads the worksheet.
            OnAfterResize();

            this.Worksheet = null;
        }
        #endregion // Close

        #region ConvertNativeExtentToTwips
        /// <summary>
        /// Converts the specified extent value (width/height) which is in the native extent type
        /// for the current worksheet element into twips.
        /// </summary>
        /// <param name="extent"></param>
        /// <returns></returns>
        public int ConvertNativeExtentToTwips(int extent)
        {
            // Zero is returned as is, with no conversion or rounding.
            if (extent == 0)
                return 0;

            // Row extents are already in twips. Column widths are in 256ths of a character and are
            // converted, with midpoints rounded away from zero.
            if (this.IsVertical)
                return extent;
            else
                return (int)MathUtilities.MidpointRoundingAwayFromZero(this.Worksheet.ConvertFromCharacter256thsIntHorizontal(extent, WorksheetColumnWidthUnit.Twip, false));
        }

        #endregion // ConvertNativeExtentToTwips

        #region GetCurrentHiddenState
        /// <summary>
        /// Returns the current hidden state for the row/column at the specified index.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool GetCurrentHiddenState(int index)
        {
            if (this.IsVertical)
                return this.Worksheet.IsRowHidden(index);
            else
                return this.Worksheet.IsColumnHidden((short)index);
        }
        #endregion // GetCurrentHiddenState

        #region GetCurrentNativeExtent
        /// <summary>
        /// Returns the current native extent (width/height) for the specified index.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="treatAllAsVisible">True to ignore the current visibility of the columns and assume 
        /// they are no longer hidden.</param>
        /// <returns></returns>
        public int GetCurrentNativeExtent(int index, bool treatAllAsVisible = false)
        {
            // Rows are measured in twips and columns in 256ths. These are the native units that
            // ConvertNativeExtentToTwips expects.
            if (this.IsVertical)
                return this.Worksheet.GetRowHeightInTwips(index, treatAllAsVisible, false);
            else
                // We want to return the value in 256ths and not twips.

                return this.Worksheet.GetColumnWidthIn256ths(index, treatAllAsVisible);
        }

        /// <summary>
        /// Returns the current extent (width/height) for the range of indexes.
        /// </summary>
        /// <param name="firstIndex"></param>
        /// <param name="lastIndex"></param>
        /// <param name="treatAllAsVisible">True to ignore the current visibility of the columns and assume 
        /// they are no longer hidden.</param>
        public int GetCurrentNativeExtent(int firstIndex, int lastIndex, bool treatAllAsVisible = false)
        {
            long start, end;
            if (this.IsVertical)
            {
                // The end is the distance to the element after lastIndex, so end - start is the
                // extent of the inclusive range.
                this.Worksheet.Rows.GetDistanceToTopOfRows(firstIndex, lastIndex + 1, out start, out end, treatAllAsVisible);
                return ((int)(end - start));
            }
            
            int startResult, endResult;
            this.Worksheet.Columns.GetDistanceToLeftOfColumnsIn256ths(firstIndex, lastIndex + 1, out startResult, out endResult, treatAllAsVisible);

            return endResult - startResult;
        }
        #endregion // GetCurrentNativeExtent

        #region IsVertical
        /// <summary>
        /// Returns true if this instance is used to track changes in rows (vertical) or coulmns.
        /// </summary>
        public bool IsVertical { get; private set; }
        #endregion // IsVertical

        #region OnAfterResize
        /// <summary>
        /// Notifies the worksheet elements we're done resizing them.
        /// </summary>
        internal void OnAfterResize()
        {
            // Changing one element moves everything after it, so every shape touching any index
            // from FirstIndex to the end of the sheet is notified.
            RegionLookupTable<WorksheetShape>.Result shapesResult = this.IsVertical ?
                this.Worksheet.ShapesRegionLookupTable.GetItemsIntersectingWithRows(this.FirstIndex, this.Worksheet.Rows.MaxCount - 1) :
                this.Worksheet.ShapesRegionLookupTable.GetItemsIntersectingWithColumns(this.FirstIndex, this.Worksheet.Columns.MaxCount - 1);

            List<WorksheetShape> shapes = shapesResult.Items;
            if (null != shapes)
            {
                for (int i = 0; i < shapes.Count; i++)
                    shapes[i].OnAfterWorksheetElementResize(this);
            }

            // The lookup result is disposed only after its Items list has been used.
            shapesResult.Dispose();

            foreach (WorksheetCellComment comment in this.Worksheet.CellOwnedComments.Values)
            {
                if (this.IsVertical)
                {
                    // A comment whose bottom-right cell is before FirstIndex lies wholly before
                    // the change and is not affected.
                    if (comment.BottomRightCornerCellInternal.RowIndex < this.FirstIndex)
                        continue;
                }
                else
                {
                    if (comment.BottomRightCornerCellInternal.ColumnIndex < this.FirstIndex)
                        continue;
                }

                comment.OnAfterWorksheetElementResize(this);
            }
        }
        #endregion // OnAfterResize

        #region OnBeforeResize
        /// <summary>
        /// Notifies the worksheet elements that a change is occurring which may require them to 
        /// capture a snapshot of their current state.
        /// </summary>
        internal void OnBeforeResize()
        {
            // This must match the set notified in OnAfterResize, so that every shape gets both
            // calls.
            RegionLookupTable<WorksheetShape>.Result shapesResult = this.IsVertical ?
                this.Worksheet.ShapesRegionLookupTable.GetItemsIntersectingWithRows(this.FirstIndex, this.Worksheet.Rows.MaxCount - 1) :
                this.Worksheet.ShapesRegionLookupTable.GetItemsIntersectingWithColumns(this.FirstIndex, this.Worksheet.Columns.MaxCount - 1);

            List<WorksheetShape> shapes = shapesResult.Items;

            int shapeCount = 0;
            if (null != shapes)
            {
                shapeCount += shapes.Count;
                for (int i = 0; i < shapes.Count; i++)
                    shapes[i].OnBeforeWorksheetElementResize();
            }

            shapesResult.Dispose();

            foreach (WorksheetCellComment comment in this.Worksheet.CellOwnedComments.Values)
            {
                if (this.IsVertical)
                {
                    if (comment.BottomRightCornerCellInternal.RowIndex < this.FirstIndex)
                        continue;
                }
                else
                {
                    if (comment.BottomRightCornerCellInternal.ColumnIndex < this.FirstIndex)
                        continue;
                }

                // ShapeCount counts the comments as well as the shapes.
                ++shapeCount;
                comment.OnBeforeWorksheetElementResize();
            }

            this.ShapeCount = shapeCount;
        }
        #endregion // OnBeforeResize

        #region ShapeCount
        /// <summary>
        /// Returns the number of shapes and comments notified before the resize.
        /// </summary>
        internal int ShapeCount { get; private set; }
        #endregion // ShapeCount

        #region Worksheet
        /// <summary>
        /// Returns the worksheet being tracked by the context.
        /// </summary>
        public Worksheet Worksheet { get; protected set; }
        #endregion // Worksheet
        #endregion // Internal Members

        #region Abstract Members

        #region Methods
        #region GetOriginalHiddenState
        /// <summary>
        /// Returns the hidden state of the row or column at the specified index
        /// before the entire resize operation was performed.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public abstract bool GetOriginalHiddenState(int index);
        #endregion // GetOriginalHiddenState

        #region GetOriginalNativeExtent

        /// <summary>
        /// Returns the original native extent (width/height) for the specified index.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="treatAllAsVisible">True to ignore the current visibility of the columns and assume 
        /// they are no longer hidden.</param>
        /// <returns></returns>
        public abstract int GetOriginalNativeExtent(int index, bool treatAllAsVisible = false);

        /// <summary>
        /// Returns the original extent (width/height) for the range of indexes.
        /// </summary>
        /// <param name="firstIndex"></param>
        /// <param name="lastIndex"></param>
        /// <returns></returns>
        public abstract int GetOriginalNativeExtent(int firstIndex, int lastIndex);
        #endregion // GetOriginalNativeExtent
        #endregion // Methods

        #region Properties
        #region ChangedRanges
        /// <summary>
        /// Returns ranges of column indexes whose state changed.
        /// </summary>
        public abstract List<IndexRange> ChangedRanges { get; }
        #endregion // ChangedRanges

        #region FirstIndex
        /// <summary>
        /// Returns the first index being resized.
        /// </summary>
        public abstract int FirstIndex { get; }
        #endregion // FirstIndex

        #region LastIndex
        /// <summary>
        /// Returns the last index being resized.
        /// </summary>
        public abstract int LastIndex { get; }
        #endregion // LastIndex
        #endregion // Properties
        #endregion // Abstract Members
        #endregion // Implementation

        #region Nested Classes
        #region MultiElementResizeChange
        private class MultiElementResizeChange : WorksheetElementResizeContext
        {
            List<WorksheetElementResizeState> _changes;
            int _defaultExtent;

            public MultiElementResizeChange(Worksheet worksheet, List<WorksheetElementResizeState> changes, bool isVertical, int defaultExtent)
            {
                this.Initialize(worksheet, isVertical);
                _changes = changes;
                _defaultExtent = defaultExtent;
            }

            public override bool GetOriginalHiddenState(int index)
            {
                // go through the list of states and determine if this index had a state
                for (int i = 0; i < _changes.Count; i++)
                {
                    var state = _changes[i];

                    if (state.FirstIndex <= index && index <= state.LastIndex)
                        return _changes[i].IsHidden;
                }

                // if we didn't find a state then its the same as the current state
                return this.GetCurrentHiddenState(index);
            }

            public override int GetOriginalNativeExtent(int index, bool treatAllAsVisible = false)
            {
                // go through the list of states and determine if this index had a state
                for (int i = 0; i < _changes.Count; i++)
                {
                    var state = _changes[i];

                    if (state.FirstIndex <= index && index <= state.LastIndex)
                    {
                        // A state recorded as hidden had zero extent unless treatAllAsVisible is
                        // set.
                        if (!treatAllAsVisible && _changes[i].IsHidden)
                        {
                            return 0;
                        }
                        else
                        {
                            int extent = _changes[i].Extent;
                            return extent >= 0 ? extent : _defaultExtent;
                        }
                    }
                }

                // Indexes with no recorded state are reported at their current extent.
                return this.GetCurrentNativeExtent(index, treatAllAsVisible);
            }

            public override int GetOriginalNativeExtent(int firstIndex, int lastIndex)
            {
                int newExtent = this.GetCurrentNativeExtent(firstIndex, lastIndex, false);

                // _changes must be in ascending index order, because the loop stops at the first
                // state past lastIndex. Indexes covered by no state are assumed unchanged.
                for (int i = 0; i < _changes.Count; i++)
                {
                    var state = _changes[i];

                    // skip items that were before our start index
                    if (state.LastIndex < firstIndex)
                        continue;

                    // break as soon as we get past our last index
                    if (state.FirstIndex > lastIndex)
                        break;

                    // set1End and set2End are the first and last index of the overlap between the
                    // requested range and this state.
                    int set1End = firstIndex < state.FirstIndex ? state.FirstIndex : firstIndex;
                    int set2End = lastIndex > state.LastIndex ? state.LastIndex : lastIndex;

                    int maybeBeforeExtent = this.GetCurrentNativeExtent(set1End, set2End, false);
                    int beforeState;

                    if (_changes[i].IsHidden)
                        beforeState = 0;
                    else
                    {
                        // A negative recorded extent means the element had the default extent.
                        if (_changes[i].Extent < 0)
                            beforeState = _defaultExtent;
                        else
                            beforeState = _changes[i].Extent;

                        beforeState *= set2End - set1End + 1;
                    }

                    // take the extent of the state into account if not covered
                    newExtent -= maybeBeforeExtent - beforeState;
                }

                return newExtent;
            }

            public override List<IndexRange> ChangedRanges
            {
                get
                {
                    // A new list is built on every access.
                    List<IndexRange> ranges = new List<IndexRange>();

                    foreach (WorksheetElementResizeState state in _changes)
                        ranges.Add(new IndexRange(state.FirstIndex, state.LastIndex));

                    return ranges;
                }
            }

            /// <summary>
            /// Throws when _changes is empty. The states are expected to be ordered, so the first
            /// and last entries bound the change.
            /// </summary>
            public override int FirstIndex
            {
                get { return _changes[0].FirstIndex; }
            }

            public override int LastIndex
            {
                get { return _changes[_changes.Count - 1].LastIndex; }
            }
        }
        #endregion // MultiElementResizeChange

        #region MultiElementVisibilityChange
        private class MultiElementVisibilityChange : WorksheetElementResizeContext
        {
            private List<IndexRange> _changedRanges;
            private int _firstIndex;
            private int _lastIndex;

            public MultiElementVisibilityChange(Worksheet worksheet, bool isVertical, int firstIndex, int lastIndex, List<IndexRange> changedRanges)
            {
                this.Initialize(worksheet, isVertical);
                _changedRanges = changedRanges;
                _firstIndex = firstIndex;
                _lastIndex = lastIndex;
            }

            /// <summary>
            /// Every index inside a changed range had the opposite visibility before the change.
            /// This is only correct once the new visibility has been applied.
            /// </summary>
            public override bool GetOriginalHiddenState(int index)
            {
                bool originalState = this.GetCurrentHiddenState(index);

                for (int i = 0; i < _changedRanges.Count; i++)
                {
                    var state = _changedRanges[i];

                    if (state.FirstIndex <= index && index <= state.LastIndex)
                        return !originalState;
                }

                return originalState;
            }

            /// <summary>
            /// A pure visibility change leaves the visible extent untouched. So the current extent,
            /// measured as if visible, is also the original one.
            /// </summary>
            public override int GetOriginalNativeExtent(int index, bool treatAllAsVisible = false)
            {
                if (!treatAllAsVisible && this.GetOriginalHiddenState(index))
                    return 0;

                return this.GetCurrentNativeExtent(index, true);
            }

            public override int GetOriginalNativeExtent(int firstIndex, int lastIndex)
            {
                int newExtent = this.GetCurrentNativeExtent(firstIndex, lastIndex, false);

                for (int i = 0; i < _changedRanges.Count; i++)
                {
                    var state = _changedRanges[i];

                    // skip items that were before our start index
                    if (state.LastIndex < firstIndex)
                        continue;

                    // break as soon as we get past our last index
                    if (lastIndex < state.FirstIndex)
                        break;

                    // The extent of the overlap as if visible, which is what the overlap
                    // contributes whenever it is shown.
                    int maybeBeforeExtent = this.GetCurrentNativeExtent(Math.Max(state.FirstIndex, firstIndex), Math.Min(state.LastIndex, lastIndex), true);

                    // if the current state is hidden the extent was 0 so we need to add the extent. if the 
                    // state was not hidden it was non-zero so we need to subtract out that extent
                    if (this.GetCurrentHiddenState(state.FirstIndex))
                        newExtent += maybeBeforeExtent;
                    else
                        newExtent -= maybeBeforeExtent;
                }

                return newExtent;
            }

            public override List<IndexRange> ChangedRanges
            {
                get { return _changedRanges; }
            }

            public override int FirstIndex
            {
                get { return _firstIndex; }
            }

            public override int LastIndex
            {
                get { return _lastIndex; }
            }
        }
        #endregion // MultiElementVisibilityChange

        #region SingleElementResizeOrVisibilityChange
        private class SingleElementResizeOrVisibilityChange : WorksheetElementResizeContext
        {
            /// <summary>
            /// One cached instance per thread. Create takes it out of this slot while it is in use,
            /// so a nested resize on the same thread gets a new instance instead of overwriting the
            /// state of the outer one.
            /// </summary>
            [ThreadStatic]
            internal static SingleElementResizeOrVisibilityChange _reusableContext;

            private int _index;
            private bool _originalHidden;
            private int _originalExtentTreatedAsVisible;

            public SingleElementResizeOrVisibilityChange() { }

            #region Close
            /// <summary>
            /// Closes the instance of the context.
            /// </summary>
            public override void Close()
            {
                // Shapes and comments are told the resize is finished only when the element's
                // hidden state or its visible extent actually changed. When nothing changed, they
                // received OnBeforeWorksheetElementResize but get no matching after call.
                if (_originalHidden != this.GetCurrentHiddenState(_index) ||
                    _originalExtentTreatedAsVisible != this.GetCurrentNativeExtent(_index, true))
                {
                    base.Close();
                }

                // The instance goes back to the thread's cache only if the slot is empty. Any
                // other closed instance is left for the garbage collector.
                if (_reusableContext == null)
                    _reusableContext = this;

                // Cleared on both paths so the cached instance does not keep the worksheet alive.
                this.Worksheet = null;
            }
            #endregion // Close

            #region Initialize
            public void Initialize(RowColumnBase element)
            {
                this.Initialize(element.Worksheet, element is WorksheetRow);
                _index = element.Index;
                _originalHidden = element.Hidden;
                // Taken with treatAllAsVisible true so the stored extent survives hiding.
                // Hidden-state changes and size changes are then compared independently in Close.
                _originalExtentTreatedAsVisible = this.GetCurrentNativeExtent(_index, true);
            }
            #endregion // Initialize

            #region GetOriginalHiddenState
            public override bool GetOriginalHiddenState(int index)
            {
                if (_index == index)
                    return _originalHidden;

                return this.GetCurrentHiddenState(index);
            }
            #endregion // GetOriginalHiddenState

            #region GetOriginalNativeExtent
            public override int GetOriginalNativeExtent(int index, bool treatAllAsVisible = false)
            {
                if (_index == index)
                {
                    // A hidden element had zero extent, unless the caller asks for the extent as
                    // if visible.
                    if (!treatAllAsVisible && _originalHidden)
                        return 0;

                    return _originalExtentTreatedAsVisible;
                }

                return this.GetCurrentNativeExtent(index, treatAllAsVisible);
            }

            public override int GetOriginalNativeExtent(int firstIndex, int lastIndex)
            {
                // A range made of only the tracked element uses its stored original extent
                // directly.
                if (firstIndex == _index && lastIndex == _index)
                    return this.GetOriginalNativeExtent(_index);
                else
                {
                    int newExtent = this.GetCurrentNativeExtent(firstIndex, lastIndex);
                    if (_index < firstIndex || lastIndex < _index)
                        return newExtent;
                    // Only _index differs from the original layout. The range's original extent is
                    // its current extent minus that one element's growth. For example, 900 now
                    // with index 4 grown from 200 to 300 gives 800.
                    int extentOfChange = this.GetCurrentNativeExtent(_index) - this.GetOriginalNativeExtent(_index);

                    return newExtent - extentOfChange;
                }
            }
            #endregion // GetOriginalNativeExtent

            #region ChangedRanges
            public override List<IndexRange> ChangedRanges
            {
                get
                {
                    // A new one-element list is built on every access.
                    return new List<IndexRange>()
                    {
                        new IndexRange(_index, _index)
                    };
                }
            }

            #endregion // ChangedRanges

            #region FirstIndex
            public override int FirstIndex
            {
                get { return _index; }
            }
            #endregion // FirstIndex

            #region LastIndex
            public override int LastIndex
            {
                get { return _index; }
            }
            #endregion // LastIndex
        }
        #endregion // SingleElementResizeOrVisibilityChange
        #endregion // Nested Classes
    }

    #region IndexRange
    /// <summary>
    /// Represents a range of consecutive indexes
    /// </summary>
    internal struct IndexRange
    {
        /// <summary>
        /// Both ends are inclusive.
        /// </summary>
        public readonly int FirstIndex;
        public readonly int LastIndex;

        public IndexRange(int firstIndex, int lastIndex)
        {
            this.FirstIndex = firstIndex;
            this.LastIndex = lastIndex;
        }
    }
    #endregion // IndexRange

    #region WorksheetElementResizeState
    /// <summary>
    /// Represents a set of consecutive indexes which can be resized together.
    /// </summary>
    internal class WorksheetElementResizeState
    {
        /// <summary>
        /// The fields are mutable so the range builders can extend LastIndex of the last state in
        /// place.
        /// </summary>
        internal int FirstIndex;
        internal int LastIndex;
        /// <summary>
        /// A negative extent means the default extent for the element type.
        /// </summary>
        internal int Extent;
        internal bool IsHidden;
        internal bool IsCustomExtent;

        internal WorksheetElementResizeState(int firstIndex, int lastIndex, int extent, bool isHidden, bool isCustomExtent)
        {
            this.FirstIndex = firstIndex;
            this.LastIndex = lastIndex;
            this.Extent = extent;
            this.IsHidden = isHidden;
            this.IsCustomExtent = isCustomExtent;
        }
    }
    #endregion // WorksheetElementResizeState

    #region WorksheetShapePosition
    /// <summary>
    /// A snapshot of a shape's anchor cells and corner positions. Initialize can refill an existing
    /// instance.
    /// </summary>
    internal class WorksheetShapePosition
    {
        internal PointF TopLeftPosition;
        internal PointF BottomRightPosition;
        internal WorksheetCellAddress TopLeftCell;
        internal WorksheetCellAddress BottomRightCell;

        internal WorksheetShapePosition(WorksheetShape shape)
        {
            this.Initialize(shape);
        }

        internal void Initialize(WorksheetShape shape)
        {
            this.TopLeftCell = shape.TopLeftCornerCellInternal;
            this.TopLeftPosition = shape.TopLeftCornerPosition;

            this.BottomRightCell = shape.BottomRightCornerCellInternal;
            this.BottomRightPosition = shape.BottomRightCornerPosition;
        }
    }
    #endregion // WorksheetShapePosition
}
