#region Infragistics Namespaces

using System;
using System.Linq;
using Infragistics.Documents.Excel.Serialization;

#endregion //Infragistics Namespaces

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Represents a hyperlink on a <see cref="Worksheet"/>.
    /// </summary>
    public sealed class WorksheetHyperlink
    {
        // Link targets are restricted to 2084 characters.
        //
        private const int MaxDisplayTextLength = 2084;
        // Guessing here - we have to leave room for the hash part.
        //
        private const int MaxTargetAddressLength = 2076;
        /// <summary>
        /// Tool tips longer than this are rejected by VerifyToolTipText.
        /// </summary>
        private const int MaxToolTipLength = 256;

        private string _displayText;

        // A sealed hyperlink cannot be modified and keeps track of its visited state
        // through the worksheet of its source cell.
        private readonly bool _isSealed;

        /// <summary>
        /// Kept in step with the source cell or region whenever the hyperlink is on a worksheet,
        /// through the SourceAddress getter.
        /// </summary>
        private string _sourceAddress;
        /// <summary>
        /// True when the source was last given as a string; the string is then re-resolved against
        /// each worksheet the hyperlink joins.
        /// </summary>
        private bool _isSourceSpecifiedAsString;
        private WorksheetCell _sourceCell;
        /// <summary>
        /// Source address saved across row or column shifts and undo, since the region and cell
        /// fields are cleared while a snapshot is held.
        /// </summary>
        private WorksheetRegionAddress _sourceRegionAddressSnapshot;
        private WorksheetRegion _sourceRegion;
        /// <summary>
        /// Set when a shift has stored a new address that RestoreSourceRegionAddress has not yet
        /// applied.
        /// </summary>
        private bool _isSourceRegionRestorePending;
        private object _target;
        private string _toolTip;
        private Worksheet _worksheet;

        /// <summary>
        /// Creates a new instance of a <see cref="WorksheetHyperlink"/>.
        /// </summary>
        /// <param name="sourceAddress">The source <see cref="Worksheet"/> address of the hyperlink.</param>
        /// <param name="target">The hyperlink target (target will be stored by reference). <see cref="WorksheetHyperlink.Target"/> for more information.</param>
        /// <param name="displayText">The hyperlink display text.</param>
        /// <param name="toolTip">The hyperlink tool tip text. Will be set as <see cref="ToolTip"/>.</param>
        public WorksheetHyperlink(string sourceAddress, object target, string displayText = null, string toolTip = null)
        {
            // Null is rejected, but a string that names no region is only resolved once a
            // worksheet is set.
            Infragistics.Documents.Core.Utilities.VerifyNotNull(sourceAddress, "sourceAddress");

            // Unlike the cell and region constructors, this one validates display text and tool
            // tip length before storing anything.
            this.VerifyTarget(target, "target");
            this.VerifyDisplayText(displayText, "displayText");
            this.VerifyToolTipText(toolTip, "toolTip");

            this._displayText = displayText;
            this._target = target;
            this._toolTip = toolTip;

            // Sets the address last, so that a worksheet-less hyperlink only records the string.
            this.SetSourceAddressCore(sourceAddress);
        }

        /// <summary>
        /// Creates a new instance of a <see cref="WorksheetHyperlink"/>.
        /// </summary>
        /// <param name="sourceCell">The source <see cref="WorksheetCell"/> of the hyperlink.</param>
        /// <param name="target">The hyperlink target (target will be stored by reference). <see cref="WorksheetHyperlink.Target"/> for more information.</param>
        /// <param name="displayText">The hyperlink display text.</param>
        /// <param name="toolTip">The hyperlink tool tip text. Will be set as <see cref="ToolTip"/>.</param>
        public WorksheetHyperlink(WorksheetCell sourceCell, object target, string displayText = null, string toolTip = null)
        {
            // Display text and tool tip are stored here without length checks.
            Infragistics.Documents.Core.Utilities.VerifyNotNull(sourceCell, "sourceCell");

            this._displayText = displayText;
            this._target = target;
            this._toolTip = toolTip;

            // The source is set before VerifyTarget so that the target check can find the
            // worksheet through the source cell.
            this.SetSourceCellCore(sourceCell);

            // Validate parameters
            //
            this.VerifyTarget(target, "target");
        }

        /// <summary>
        /// Creates a new instance of a <see cref="WorksheetHyperlink"/>.
        /// </summary>
        /// <param name="sourceRegion">The source <see cref="WorksheetRegion"/> of the hyperlink.</param>
        /// <param name="target">The hyperlink target (target will be stored by reference). <see cref="WorksheetHyperlink.Target"/> for more information.</param>
        /// <param name="displayText">The hyperlink display text.</param>
        /// <param name="toolTip">The hyperlink tool tip text. Will be set as <see cref="ToolTip"/>.</param>
        public WorksheetHyperlink(WorksheetRegion sourceRegion, object target, string displayText = null, string toolTip = null)
        {
            // The region is set before VerifyTarget for the same reason, so the cross-workbook
            // check has a worksheet.
            Infragistics.Documents.Core.Utilities.VerifyNotNull(sourceRegion, "sourceRegion");

            this._displayText = displayText;
            this._target = target;
            this._toolTip = toolTip;

            this.SetSourceRegionCore(sourceRegion);

            // Validate parameters
            //
            this.VerifyTarget(target, "target");
        }

        // Added so we have a way to create an internal copy without 
        // having to convert to/from a worksheetregion address which
        // is slightly inefficent.
        //
        internal WorksheetHyperlink(WorksheetCell sourceCell, string target, string displayText, bool isSealed)
        {
            // Performs no validation; any argument can be null, including the source cell.
            this._displayText = displayText;
            this._isSealed = isSealed;

            // Target should remain as a string here. It won't be prefixed with
            // external book relative id because we don't support copying hyperlinks
            // from one workbook to another via APIs.
            // 
            this._target = target;

            // A null source cell fails here, because SetSourceCellCore formats the cell's address.
            this.SetSourceCellCore(sourceCell);

            // Sealed hyperlinks are tied to the worksheet of their source cell.
            if (isSealed && sourceCell != null)
                this._worksheet = sourceCell.Worksheet;
        }

        /// <summary>
        /// Writes the display text into the first cell of the source range and applies the
        /// hyperlink style; does nothing when not on a worksheet or while loading.
        /// </summary>
        void ApplyToSourceRegion(bool applyCellValue = true, bool applyFormat = true)
        {
            if (this._worksheet == null)
                return;

            // Don't create cell values when the worksheet is loading from the storage.
            //
            if (this._worksheet.IsLoading)
                return;

            if (applyCellValue)
            {
                // Falls back to the snapshot while the region is cleared during a shift.
                WorksheetRegionAddress address = this._sourceRegion != null ? this._sourceRegion.Address : this._sourceRegionAddressSnapshot;
                if (!address.IsValid)
                    return;

                // Per Excel we will not change existing value, we'll just create it.
                //
                WorksheetRow row = this._worksheet.Rows[address.FirstRowIndex];
                short firstColumn = address.FirstColumnIndex;
                object cellValue = row.GetCellValueRaw(firstColumn);

                // Empty cells and existing string values are overwritten; numbers and other values
                // are left untouched, and a string is replaced only when display text is set.
                if (Utilities.IsNullResolved(cellValue) ||
                    (this.DisplayText != null && WorksheetCellBlock.IsStringValue(cellValue)))
                {
                    // With no display text the target address becomes the cell text.
                    row.SetCellValue(firstColumn, this.DisplayText ?? this.TargetAddress);
                }
            }

            if (applyFormat)
                WorksheetHyperlink.ApplyHyperlinkStyleToRegion(this.SourceRegion);
        }

        /// <summary>
        /// Sets the built-in Hyperlink style on every cell of the region, adding that style to the
        /// workbook first if it is missing.
        /// </summary>
        internal static void ApplyHyperlinkStyleToRegion(WorksheetRegion region)
        {
            Worksheet worksheet = region.Worksheet;
            // A worksheet not yet in a workbook has no style collection, so nothing is styled.
            if (worksheet.Workbook == null)
                return;

            WorkbookStyleCollection styles = worksheet.Workbook.Styles;
            WorkbookStyle hyperlinkStyle = styles.GetBuiltInStyle(BuiltInStyleType.Hyperlink);

            if (hyperlinkStyle == null)
            {
                // Clones the preset so the added style belongs to this workbook.
                hyperlinkStyle = styles.Add(WorkbookStyleCollection.PresetCellStyles.First(s => s.Type == BuiltInStyleType.Hyperlink).Clone(worksheet.Workbook));
            }

            for (int r = region.FirstRow; r <= region.LastRow; r++)
            {
                WorksheetRow row = worksheet.Rows[r];

                for (short c = region.FirstColumnInternal; c <= region.LastColumnInternal; c++)
                {
                    row.GetCellFormatInternal(c, true).Style = hyperlinkStyle;
                }
            }
        }

        /// <summary>
        /// A sealed hyperlink is visited when its source cell is listed in the worksheet's visited
        /// set; any hyperlink is visited when its own flag is set.
        /// </summary>
        internal bool GetIsVisitedResolved()
        {
            // If IsVisited for the hyperlink is true then just return that.
            if (this.IsVisited)
                return true;

            if (this.IsSealed && this._sourceCell != null)
            {
                Worksheet worksheet = this._sourceCell.Worksheet;
                if (worksheet != null && worksheet.VisitedHyperlinkCells.Contains(this._sourceCell))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// A1 mode and R1C1 mode pass different formatting flags; the mode comes from the current
        /// worksheet, or A1 when there is none.
        /// </summary>
        private string GetSourceAddress(WorksheetCell cell)
        {
            // The formats of cell and region addresses can vary widely, so we
            // indicate the appropriate format based on the cell reference mode.
            //
            if (this.CellReferenceMode == Excel.CellReferenceMode.A1)
                return cell.ToString(Excel.CellReferenceMode.A1, false, true, true);
            else
                return cell.ToString(Excel.CellReferenceMode.R1C1, false, false, false);
        }

        private string GetSourceAddress(WorksheetRegion region)
        {
            // The formats of cell and region addresses can vary widely, so we
            // indicate the appropriate format based on the cell reference mode.
            //
            if (this.CellReferenceMode == Excel.CellReferenceMode.A1)
                return region.ToString(Excel.CellReferenceMode.A1, false, true, true);
            else
                return region.ToString(Excel.CellReferenceMode.R1C1, false, false, false);
        }

        /// <summary>
        /// Sealed hyperlinks record visits on the worksheet because their own state cannot change;
        /// others set their own flag.
        /// </summary>
        internal void OnVisited()
        {
            // Keep track of visited hyperlinks either by IsVisited or 
            //  adding the WorksheetCell to the Worksheet.Visited cells collection.
            if (this.IsSealed)
            {
                // If IsSealed is true we'll keep track of visited hyperlinks via the worksheet's VisitedHyperlinkCells collection.
                if (this._sourceCell != null)
                {
                    Worksheet worksheet = this._sourceCell.Worksheet;
                    // The Contains check keeps the cell from being added twice.
                    if (worksheet != null && !worksheet.VisitedHyperlinkCells.Contains(this._sourceCell))
                        worksheet.VisitedHyperlinkCells.Add(this._sourceCell);
                }
            }
            else
            {
                // If this hyperlink is not sealed then just set this.IsVisited to true.
                if (!this.IsVisited)
                    this.IsVisited = true;
            }
        }

        /// <summary>
        /// Attaches the hyperlink to a worksheet or detaches it when value is null; styling and the
        /// cell value are applied to the new worksheet's source range.
        /// </summary>
        internal void SetWorksheet(Worksheet value, bool changeStyle = true, bool applyCellValue = true)
        {
            // Also check for whether a style should be changed.  This is done when we are performing
            //  an undo or redo operation and we don't want to change a cell's style, but we do still want to update the actual
            //  value in the cell (done in ApplyToSourceRegion below).
            if (changeStyle && value == null && this._worksheet != null)
                this.RemoveStyleFromSourceRange();

            // If the hyperlink was created from a string address before the
            // worksheet, then we need to get the target now since it may
            // have changed. This is similar to logic in the SourceCell/Region
            // properties.
            //
            if (this._isSourceSpecifiedAsString)
            {
                // Always keep the source region and cell in sync.
                if (value == null)
                {
                    // Both are cleared so that a later worksheet resolves the string again.
                    this._sourceCell = null;
                    this._sourceRegion = null;
                }
                else
                {
                    // The string is resolved against the new worksheet; this is the point where an
                    // address that cannot be resolved surfaces.
                    this._sourceRegion = value.GetRegion(this._sourceAddress);
                    this.UpdateSourceCellFromRegion();
                }
            }

            // Assigned before ApplyToSourceRegion, which returns early on a null worksheet.
            this._worksheet = value;
            this.ApplyToSourceRegion(applyCellValue, changeStyle);
        }

        /// <summary>
        /// Resets the style of every cell in the current source range to Normal, using the snapshot
        /// when the region is cleared.
        /// </summary>
        private void RemoveStyleFromSourceRange()
        {
            // Use the source region as that will be kept in sync with the current address.
            //
            Worksheet worksheet = this._sourceRegion != null ? this._sourceRegion.Worksheet : this._worksheet;
            WorksheetRegionAddress address = this._sourceRegion != null ? this._sourceRegion.Address : this._sourceRegionAddressSnapshot;

            if (worksheet == null || worksheet.Workbook == null || !address.IsValid)
                return;

            WorkbookStyle normalStyle = worksheet.Workbook.Styles.NormalStyle;
            // The bounds are inclusive; a source of A1:B2 resets four cells.
            for (int r = address.FirstRowIndex; r <= address.LastRowIndex; r++)
            {
                WorksheetRow row = worksheet.Rows[r];

                for (short c = address.FirstColumnIndex; c <= address.LastColumnIndex; c++)
                {
                    row.GetCellFormatInternal(c, true).Style = normalStyle;
                }
            }
        }

        /// <summary>
        /// When performing an undo operation of an "Add Row, Add column, Delete row, Delete column" we need to restore the source region using the held onto address.
        /// The restore pending flag is reset to false.
        /// </summary>
        /// <param name="worksheet"></param>
        /// <param name="newAddress"></param>
        internal void RestoreSourceRegionAddress(Worksheet worksheet, WorksheetRegionAddress newAddress)
        {
            // The pending flag is cleared even when the address is invalid or the worksheet is
            // null, so a deleted source stays unresolved.
            this._isSourceRegionRestorePending = false;

            if (worksheet == null)
                return;

            if (!newAddress.IsValid)
                return;

            this._sourceRegionAddressSnapshot = newAddress;
            this._sourceRegion = newAddress.IsValid ? worksheet.GetCachedRegion(this._sourceRegionAddressSnapshot) : null;
            // A cell is kept only for single-cell regions; multi-cell sources keep a null cell.
            this._sourceCell = this._sourceRegion != null && this._sourceRegion.IsSingleCell ? worksheet.Rows[this._sourceRegionAddressSnapshot.FirstRowIndex].Cells[this._sourceRegionAddressSnapshot.FirstColumnIndex] : null;
            if (this._isSourceSpecifiedAsString && this._sourceRegion != null && !String.IsNullOrEmpty(this._sourceAddress))
            {
                // update the source address to the snapshot in case its different than what was set
                // which can happen when the hyperlink was created before the worksheet was set with
                // an invalid address or when the original reference is deleted.
                //
                this._sourceAddress = this._sourceRegionAddressSnapshot.ToString(false, false, worksheet.Workbook.CurrentFormat, CellReferenceMode.A1, null);
            }
        }

        /// <summary>
        /// We will hold on to the shifted cells/regions in cell shift operations and update our address from the shift operations, as opposed to
        /// actually performing the shift here.
        /// </summary>
        /// <param name="newAddress"></param>
        internal void SetNewSourceRegionAddress(WorksheetRegionAddress newAddress)
        {
            // hold on to the shifted cell or region until we restore it
            this._sourceRegionAddressSnapshot = newAddress;
            // The region and cell are not updated here; SnapshotSourceRegionAddress or
            // OnAfterShiftOperationEnded applies the address later.
            this._isSourceRegionRestorePending = true;
        }

        /// <summary>
        /// We are going to take a snapshot of the valid address we currently have.  In cell shift operations we'll have the new valid
        /// address on the source cell or source region, if it's invalid (because the cell or region was deleted) the address will
        /// be in an invalid state.  This snapshot is needed when we perform an undo operation on an "Add Row, Add Column, Delete Row, Delete Column"
        /// </summary>
        internal void SnapshotSourceRegionAddress()
        {
            // Detached hyperlinks keep their earlier snapshot untouched.
            if (this._worksheet == null)
                return;

            // restore any pending changes and use the address we have.  the pending change would be from the ShiftRegion calls.
            if (this._isSourceRegionRestorePending)
                this.RestoreSourceRegionAddress(this._worksheet, this._sourceRegionAddressSnapshot);

            // set it as invalid and try to update it below
            this._sourceRegionAddressSnapshot = WorksheetRegionAddress.InvalidReference;

            // Uses the most specific source known: region first, then cell, then the string
            // resolved on the worksheet.
            if (this._sourceRegion != null)
                this._sourceRegionAddressSnapshot = this._sourceRegion.Address;
            else if (this._sourceCell != null)
                this._sourceRegionAddressSnapshot = new WorksheetRegionAddress(this._sourceCell.Address, this._sourceCell.Address);
            else if (this._worksheet != null && !String.IsNullOrEmpty(this._sourceAddress))
            {
                // An address string that cannot be resolved leaves the snapshot invalid instead of
                // failing the shift.
                try
                {
                    WorksheetRegion region = this._worksheet.GetRegion(this._sourceAddress);
                    if (region != null)
                        this._sourceRegionAddressSnapshot = region.Address;
                }
                catch (Exception) {} // ignore all exceptions
            }

            // We can't keep the region/cell in our snapshot as we don't track
            // them as weak refs so these can be roots that would keep shifted
            // regions alive prolonging garbage collection.
            //
            this._sourceRegion = null;
            // After this the SourceRegion getter rebuilds the region from the snapshot while the
            // hyperlink is in the collection.
            this._sourceCell = null;
        }

        /// <summary>
        /// Keeps the cell in step with the region: a single-cell region gets a cell, any other
        /// region gets null. Requires SourceRegion to be non-null.
        /// </summary>
        private void UpdateSourceCellFromRegion()
        {
            WorksheetRegion region = this.SourceRegion;
            if (region.IsSingleCell)
            {
                // If the worksheet was cleared, then we want to create a cell instead
                // of just returning null like we otherwise would if we had set it 
                // with a string address and were waiting to attach it to a worksheet.
                //
                if (this._sourceCell == null || this._sourceCell.Worksheet == null)
                    this._sourceCell = region.TopRow.Cells[region.FirstColumn];
            }
            else
            {
                // A multi-cell source has no single source cell.
                this._sourceCell = null;
            }
        }

        private void VerifyDisplayText(string displayText, string paramName)
        {
            if (displayText != null)
            {
                if (displayText.Length > MaxDisplayTextLength)
                    throw new ArgumentException(Utilities.GetString("LE_ArgumentException_DisplayTextTooLongS"), paramName);
            }
        }

        /// <summary>
        /// Every public setter calls this first, so sealed hyperlinks throw before any state
        /// changes.
        /// </summary>
        private void VerifyIsMutable()
        {
            if (this._isSealed)
                throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_HyperlinkSealed"));
        }

        /// <summary>
        /// Verifies that the specified target value is valid for the hyperlink.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="paramName"></param>
        /// <exception cref="ArgumentException"><paramref name="target"/> is not of a valid type.</exception>
        private void VerifyTarget(object target, string paramName)
        {
            // A null target is allowed and skips every check.
            if (target == null)
                return;

            WorksheetCell asCell = target as WorksheetCell;
            WorksheetRegion asRegion = target as WorksheetRegion;
            NamedReference namedReference = target as NamedReference;
            string asString = target as string;

            // String targets are only length-checked; the workbook check below does not apply to
            // them.
            if (asString != null)
            {
                if (asString.Length > MaxTargetAddressLength)
                    throw new ArgumentException(Utilities.GetString("LE_ArgumentException_TargetTooLong"), paramName);
            }
            // Validate new types
            else if (asCell == null && 
                asRegion == null &&
                namedReference == null)
            {
                throw new ArgumentException(Utilities.GetString("LE_ArgumentException_InvalidTarget"), paramName);
            }

            // Look for the worksheet.
            //
            Worksheet worksheet = this._worksheet;

            // Before the hyperlink is attached, the source's worksheet stands in for the
            // cross-workbook check.
            if (worksheet == null)
            {
                if (this._sourceCell != null)
                    worksheet = this._sourceCell.Worksheet;
                else if (this._sourceRegion != null)
                    worksheet = this._sourceRegion.Worksheet;
            }

            // when added to a hyperlinkcollection, the target and worksheet must be from 
            // the same workbook.
            if (worksheet != null)
            {
                bool fromOtherWorkbook = false;

                if (namedReference != null)
                {
                    fromOtherWorkbook = namedReference.Workbook != worksheet.Workbook;
                }
                else if (asCell != null)
                {
                    // A cell with no worksheet is not counted as coming from another workbook.
                    fromOtherWorkbook = asCell.Worksheet != null && asCell.Worksheet.Workbook != worksheet.Workbook;
                }
                else if (asRegion != null)
                {
                    fromOtherWorkbook = asRegion.Worksheet != null && asRegion.Worksheet.Workbook != worksheet.Workbook;
                }

                if (fromOtherWorkbook)
                    throw new ArgumentException(Utilities.GetString("LE_ArgumentException_HyperlinkTargetFromOtherWorkbook"), paramName);
            }
        }

        private void VerifyToolTipText(string toolTip, string paramName)
        {
            if (toolTip != null)
            {
                if (toolTip.Length > MaxToolTipLength)
                    throw new ArgumentException(Utilities.GetString("LE_ArgumentException_ToolTipTooLong"), paramName);
            }
        }

        #region Public Properties

        #region DisplayText

        /// <summary>
        /// Gets or sets the text that is displayed in a worksheet's cell when the hyperlink is inserted within a <see cref="Worksheet"/>.
        /// </summary>
        /// <remarks>
        ///     <para class="note">
        ///         <b>Note:</b> This property particularly does not apply when the hyperlink is inserted into a 
        ///         <see cref="WorksheetShape"/> (e.g. <see cref="WorksheetTextBoxShape"/>). Also when the hyperlink 
        ///         is added into the worksheet cell (e.g. typed into the Formula Bar in Excel) Excel changes the associated 
        ///         cell value to the URL or e-mail address and ignores the <b>DisplayText</b> property however 
        ///         the <b>DisplayText</b> still gets serialized into the workbook.
        ///     </para>
        ///     <para class="note">
        ///         <b>Caution:</b> Depending on the <see cref="WorkbookFormat"/> the <see cref="DisplayText"/> may contain only limited number
        ///         of characters.
        ///     </para>
        /// </remarks>
        /// <exception cref="ArgumentException">
        /// Thrown when the value being set exceeds <see cref="MaxDisplayTextLength"/>.
        /// </exception>
        public string DisplayText
        {
            get
            {
                return this._displayText;
            }
            set
            {
                // Throws for sealed hyperlinks even when the value is unchanged.
                this.VerifyIsMutable();

                if (this.DisplayText == value) 
                    return;

                this.VerifyDisplayText(value, "value");

                this.SetDisplayTextCore(value);
            }
        }
        /// <summary>
        /// Applies only the cell value, not the style, since the source range has not moved.
        /// </summary>
        private void SetDisplayTextCore(string value)
        {
            this._displayText = value;

            // When no value exists we'll apply the display text if
            // one was specified.
            //
            this.ApplyToSourceRegion(true, false);
        }
        #endregion //DisplayText

        #region IsSealed

        /// <summary>
        /// Gets whether the hyperlink is sealed and can no longer be modified.
        /// </summary>
        public bool IsSealed
        {
            get { return this._isSealed; }
        }

        #endregion // IsSealed

        #region SourceAddress

        /// <summary>
        /// Gets or sets the source address of the <see cref="WorksheetHyperlink"/> that indicates the source <see cref="WorksheetCell"/> 
        /// containing the hyperlink.
        /// </summary>
        public string SourceAddress
        {
            // While attached, the address is recomputed from the current cell or region, so it
            // reflects shifts and the reference mode.
            get
            {
                if (this._worksheet != null)
                {
                    this.UpdateSourceCellFromRegion();

                    if (this._sourceCell != null)
                        this._sourceAddress = this.GetSourceAddress(this._sourceCell);
                    else if (this._sourceRegion != null)
                        this._sourceAddress = this.GetSourceAddress(this._sourceRegion);
                }

                return this._sourceAddress;
            }
            set
            {
                this.VerifyIsMutable();

                // When the source is a cell or region, even an equal string is reapplied so the
                // source becomes string-based.
                if (this._isSourceSpecifiedAsString && this.SourceAddress == value) 
                    return;

                this.SetSourceAddressCore(value);
            }
        }
        /// <summary>
        /// Records the string source; on a worksheet it is resolved immediately and the old range
        /// loses its style.
        /// </summary>
        private void SetSourceAddressCore(string value)
        {
            // Accessing this may resolve the source region based on the address
            // we had previously assigned.
            //
            if (this.SourceAddress == value)
            {
                // An equal address is not re-resolved; when detached, the cached region and cell
                // are dropped so the SetWorksheet call re-resolves them.
                this._isSourceSpecifiedAsString = true;
                if (this._worksheet == null)
                {
                    this._sourceCell = null;
                    this._sourceRegion = null;
                }
                return;
            }

            if (this._worksheet == null)
            {
                // remember that its a cell/region address
                this._sourceAddress = value;
                this._sourceCell = null;
                this._sourceRegion = null;
            }
            else
            {
                // We need to remove the formatting from the old range if
                // one is being set.
                //
                this.RemoveStyleFromSourceRange();

                // resolve the region
                WorksheetRegion region = this._worksheet.GetRegion(value);
                // Set only after GetRegion has resolved, so a failing address leaves the previous
                // state in place.
                this._sourceAddress = value;

                // Set this._source field before referencing region.
                //
                this._sourceRegion = region;

                // A null region from GetRegion would fail here, so the address must resolve on
                // this worksheet.
                if (this._sourceRegion.IsSingleCell)
                {
                    // get the source cell for the new address
                    this._sourceCell = this._sourceRegion.TopRow.Cells[this._sourceRegion.FirstColumn];
                }
                else
                {
                    this._sourceCell = null;
                }
            }

            // remember the fact that we are dealing with a string
            this._isSourceSpecifiedAsString = true;

            // style and data will be applied accordingly if we are tied to a worksheet
            this.ApplyToSourceRegion(true, true);
        }
        #endregion //SourceAddress

        #region SourceCell

        /// <summary>
        /// Gets or sets the source <see cref="WorksheetCell"/> of the hyperlink.
        /// </summary>
        public WorksheetCell SourceCell
        {
            get
            {
                if (this._worksheet != null)
                    this.UpdateSourceCellFromRegion();

                return this._sourceCell;
            }
            set
            {
                this.VerifyIsMutable();

                // Setting the same cell while the source is string-based still runs
                // SetSourceCellCore to clear the string flag.
                if (!this._isSourceSpecifiedAsString && this._sourceCell == value)
                    return;

                Infragistics.Documents.Core.Utilities.VerifyNotNull(value, "value");

                // A source cell on another worksheet is rejected only when already attached;
                // otherwise the collection's Insert checks it.
                if (this._worksheet != null && value.Worksheet != this._worksheet)
                {
                    throw new ArgumentException(Utilities.GetString("LE_ArgumentException_SourceFromOtherWorksheetThanHyperlink"), "value");
                }

                this.SetSourceCellCore(value);
            }
        }
        /// <summary>
        /// Makes the cell the source, then derives the address string and the cached region from
        /// it.
        /// </summary>
        private void SetSourceCellCore(WorksheetCell value)
        {
            // Don't do anything if they are setting the same cell.
            //
            if (this._sourceCell == value)
            {
                this._isSourceSpecifiedAsString = false;
                return;
            }

            // We need to remove the styling from the old range
            // if one is being set
            //
            if (this._worksheet != null)
                this.RemoveStyleFromSourceRange();

            // remember the cell
            this._sourceCell = value;
            // Formatted with the current reference mode, A1 when detached.
            this._sourceAddress = this.GetSourceAddress(this._sourceCell);

            // Keep the region in sync.
            //
            this._sourceRegion = this._sourceCell.GetCachedRegion();

            // Set our IsSourceSpecifiedAsString flag to false here, otherwise when serialized we 
            //  will serialize the hyperlink using the string address (this._sourceAddress).
            this._isSourceSpecifiedAsString = false;

            // style and data will be applied accordingly if we are tied to a worksheet
            this.ApplyToSourceRegion(true, true);
        }
        #endregion //SourceCell

        #region SourceRegion

        /// <summary>
        /// Gets or sets the source <see cref="WorksheetRegion"/> of the hyperlink.
        /// </summary>
        public WorksheetRegion SourceRegion
        {
            get
            {
                // While a snapshot is held, the region is rebuilt from it, but only for a
                // hyperlink still in its worksheet's collection.
                if (this._sourceRegion == null &&
                    this._worksheet != null && 
                    this._sourceRegionAddressSnapshot.IsValid &&
                    this._worksheet.Hyperlinks.Contains(this))
                {
                    return this._worksheet.GetCachedRegion(this._sourceRegionAddressSnapshot);
                }

                return this._sourceRegion;
            }
            set
            {
                this.VerifyIsMutable();

                if (!this._isSourceSpecifiedAsString && this._sourceRegion == value)
                    return;

                Infragistics.Documents.Core.Utilities.VerifyNotNull(value, "value");

                if (this._worksheet != null && value.Worksheet != this._worksheet)
                {
                    throw new ArgumentException(Utilities.GetString("LE_ArgumentException_SourceFromOtherWorksheetThanHyperlink"), "value");
                }

                this.SetSourceRegionCore(value);
            }
        }
        /// <summary>
        /// Makes the region the source; the cell follows it through UpdateSourceCellFromRegion.
        /// </summary>
        private void SetSourceRegionCore(WorksheetRegion value)
        {
            if (this._sourceRegion == value)
            {
                this._isSourceSpecifiedAsString = false;
                return;
            }

            if (this._worksheet != null)
                this.RemoveStyleFromSourceRange();

            // remember the region
            this._sourceRegion = value;
            this._sourceCell = null;
            // Style removal above had to use the old region, so it runs before this assignment.
            this._sourceAddress = this.GetSourceAddress(_sourceRegion);

            // Always keep the source region and cell in sync.
            this.UpdateSourceCellFromRegion();

            // Set our IsSourceSpecifiedAsString flag to false here, otherwise when serialized we 
            //  will serialize the hyperlink using the string address (this._sourceAddress).
            this._isSourceSpecifiedAsString = false;

            // style and data will be applied accordingly if we are tied to a worksheet
            this.ApplyToSourceRegion(true, true);
        }
        #endregion //SourceRegion

        #region Target

        /// <summary>
        /// Gets or sets the object representing the target of the hyperlink.
        /// </summary>
        /// <value>
        ///     <para class="body">
        ///     A <see cref="WorksheetHyperlink"/> allows specification of the following targets:
        ///     </para>
        ///     <list type="">
        ///         <item>A string that indicates an OLE link target (e.g. 'mailto:test@test.com').</item>
        ///         <item>A reference to a <see cref="WorksheetCell"/> in some <see cref="Worksheet"/> within a <see cref="Workbook"/>.</item>
        ///         <item>A reference to a <see cref="WorksheetRegion"/> in some <see cref="Worksheet"/> within a <see cref="Workbook"/>.</item>
        ///         <item>A reference to a <see cref="NamedReference"/> in a <see cref="Workbook"/>.</item>
        ///     </list>
        /// </value>
        /// <remarks>
        ///     <para class="note">
        ///     <b>Note:</b> Assigning a value to this property will set <see cref="IsInvalidTargetLocation"/> to false.
        ///     </para>
        ///     <para class="note">
        ///     <b>Note:</b> The same restrictions are applied to the target value when it is a <see cref="WorksheetCell"/> or <see cref="WorksheetRegion"/>,
        ///     and the same restrictions are applied to <see cref="NamedReference"/> instances when assigning a named reference to the <see cref="WorksheetHyperlink.Target"/>
        ///     as those of the referenced formula.
        ///     </para>
        /// </remarks>
        public object Target
        {
            // The getter may change state: an invalid string location is re-resolved against the
            // workbook and stored back through the setter.
            get
            {
                // Check the validity of the hyperlink
                //
                if (this.IsInvalidTargetLocation && this._worksheet != null)
                {
                    Workbook workbook = this._worksheet.Workbook;

                    if (workbook != null)
                    {
                        // Only string targets can be re-resolved; other target types pass null
                        // here.
                        object newTarget = WorkbookLoadManager.CombineHyperlinkTargetAndLocation(
                            workbook, null, this._target as string);

                        // if the target changed, then we need to store that value in our local
                        // field and update the status of the target
                        //
                        if (newTarget != _target)
                        {
                            // this will reset the is invalid target location flag to false
                            this.Target = newTarget;
                        }
                    }
                }

                return this._target;
            }
            set
            {
                this.VerifyIsMutable();

                // No sense setting it if its the same thing
                //
                if (this._target == value)
                    return;

                // Verify the new target's worksheet.
                //
                this.VerifyTarget(value, "value");

                // Any new target clears the invalid-location flag.
                this.IsInvalidTargetLocation = false;
                this._target = value;
            }
        }

        /// <summary>
        /// Gets or sets the string target of the hyperlink
        /// </summary>
        /// <remarks>
        ///     <p class="body">
        ///     The target address should be set either with a string containing an OLE link (e.g. 'mailto:test@test.com') or with a
        ///     reference to a <see cref="WorksheetCell"/> or a <see cref="WorksheetRegion"/> in some <see cref="Worksheet"/> within the <see cref="Workbook"/>.
        ///     </p>
        /// </remarks>
        public string TargetAddress
        {
            get
            {
                string asString = this.Target as string;
                if (asString != null)
                    return asString;

                WorksheetCell asCell = this.Target as WorksheetCell;
                if (asCell != null)
                    return asCell.ToString(CellReferenceMode.A1, true, true, true);

                WorksheetRegion asRegion = this.Target as WorksheetRegion;
                if (asRegion != null)
                    return asRegion.ToString(CellReferenceMode.A1, true, true, true);

                NamedReference namedReference = this.Target as NamedReference;
                if (namedReference != null)
                    return namedReference.ToString();

                // Null when there is no target.
                return null;
            }
            set
            {
                this.Target = value;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="WorksheetCell"/> target of the hyperlink
        /// </summary>
        /// <remarks>
        ///     <p class="body">
        ///     The target address should be set either with a string containing an OLE link (e.g. 'mailto:test@test.com') or with a
        ///     reference to a <see cref="WorksheetCell"/> or a <see cref="WorksheetRegion"/> in some <see cref="Worksheet"/> within the <see cref="Workbook"/>.
        ///     </p>
        /// </remarks>
        public WorksheetCell TargetCell
        {
            get
            {
                return this.Target as WorksheetCell;
            }
            set
            {
                this.Target = value;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="NamedReference"/> target of the hyperlink
        /// </summary>
        /// <remarks>
        ///     <p class="body">
        ///     The target address should be set either with a string containing an OLE link (e.g. 'mailto:test@test.com') or with a
        ///     reference to a <see cref="WorksheetCell"/> or a <see cref="WorksheetRegion"/> in some <see cref="Worksheet"/> within the <see cref="Workbook"/>.
        ///     </p>
        /// </remarks>
        public NamedReference TargetNamedReference
        {
            get
            {
                return this.Target as NamedReference;
            }
            set
            {
                this.Target = value;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="WorksheetRegion"/> target of the hyperlink
        /// </summary>
        /// <remarks>
        ///     <p class="body">
        ///     The target address should be set either with a string containing an OLE link (e.g. 'mailto:test@test.com') or with a
        ///     reference to a <see cref="WorksheetCell"/> or a <see cref="WorksheetRegion"/> in some <see cref="Worksheet"/> within the <see cref="Workbook"/>.
        ///     </p>
        /// </remarks>
        public WorksheetRegion TargetRegion
        {
            get
            {
                return this.Target as WorksheetRegion;
            }
            set
            {
                this.Target = value;
            }
        }
        #endregion //Target

        #region ToolTip

        /// <summary>
        /// Gets or sets the tool tip text.
        /// </summary>
        /// <exception cref="ArgumentException">
        /// Thrown when the value being set exceeds <see cref="MaxToolTipLength"/>.
        /// </exception>
        public string ToolTip
        {
            get
            {
                return this._toolTip;
            }
            set
            {
                this.VerifyIsMutable();
                // Null passes; only the length is checked.
                this.VerifyToolTipText(value, "value");

                this._toolTip = value;
            }
        }
        #endregion //ToolTip

        #region Worksheet

        /// <summary>
        /// Returns the <see cref="Worksheet"/> that the hyperlink is on. Null if it's not on any worksheet.
        /// </summary>
        public Worksheet Worksheet
        {
            get
            {
                return this._worksheet;
            }
        }
        #endregion //Worksheet
        #endregion //Public Properties

        #region Internal Properties

        // Added property to indicate that the target was referencing an invalid worksheet.
        //
        internal bool IsInvalidTargetLocation { get; set; }

        /// <summary>
        /// Read by the collection to restore each hyperlink after a shift ends.
        /// </summary>
        internal WorksheetRegionAddress SourceRegionAddressSnapshot
        {
            get { return this._sourceRegionAddressSnapshot; }
        } 
        #endregion // Internal Properties

        #region Private Properties

        private bool IsVisited { get; set; }

        /// <summary>
        /// A1 when detached, so addresses built before attaching use A1 form.
        /// </summary>
        private CellReferenceMode CellReferenceMode
        {
            get
            {
                if (_worksheet != null)
                    return _worksheet.CellReferenceMode;
                else
                    return CellReferenceMode.A1;
            }
        }

        #endregion //Private Properties

        #region Base class overrides

        #region ToString

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A <see cref="String"/> containing the class name and, if applicable, the <see cref="DisplayText"/> and <see cref="TargetAddress"/>.</returns>
        public override string ToString()
        {
            if (this.DisplayText != null)
                return string.Format("Hyperlink: {0} [{1}]", this.DisplayText, this.TargetAddress);

            return string.Format("Hyperlink: {0}", this.TargetAddress);
        }

        #endregion //ToString

        #endregion //Base class overrides
    }
}
