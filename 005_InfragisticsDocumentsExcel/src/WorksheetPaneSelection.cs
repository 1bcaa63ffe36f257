/*
 * Holds the selection state of one worksheet pane: its location, active cell, an active-cell
 * ranges id and a list of selected region addresses. An instance is either built as a default or
 * copied from another instance.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel {
    internal class WorksheetPaneSelection {
        List<WorksheetRegionAddress> _ranges;
        internal WorksheetPaneSelection() {
            _ranges = new List<WorksheetRegionAddress>();
        }

        internal WorksheetCellAddress ActiveCell {
            get;
            set;
        }

        internal int ActiveCellRangesId {
            get;
            set;
        }

        internal PaneLocation Location {
            get;
            set;
        }

        internal IList<WorksheetRegionAddress> Ranges {
            get { return _ranges; }
        }

        /// <summary>
        /// Builds a selection with cell (0, 0) active and a single region (0, 0, 0, 0);
        /// ActiveCellRangesId is left at its default of 0.
        /// </summary>
        internal static WorksheetPaneSelection CreateDefault(PaneLocation location = PaneLocation.TopLeft) {
            WorksheetPaneSelection result = new WorksheetPaneSelection();
            result.ActiveCell = new WorksheetCellAddress(0, 0);
            result.Location = location;
            result.Ranges.Add(new WorksheetRegionAddress(0, 0, 0, 0));
            return result;
        }

        /// <summary>
        /// Overwrites every field with the source's values. The ranges are cleared and re-added
        /// into this object's own list, so later adds or removes on either list do not affect the
        /// other.
        /// </summary>
        internal void InitializeFrom(WorksheetPaneSelection source) {
            this.Location = source.Location;
            this.ActiveCell = source.ActiveCell;
            this.ActiveCellRangesId = source.ActiveCellRangesId;
            this.Ranges.Clear();
            _ranges.AddRange(source.Ranges);
        }
    }
}
