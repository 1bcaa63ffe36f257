/*
 * Groups the per-pane selections of a worksheet and finds them by pane location. Lookups scan the
 * list in order. InitializeFrom uses that lookup to merge another selection's panes into this one,
 * reusing existing entries instead of replacing the list.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel {
    /// <summary>
    /// Class Represents a worksheet selection
    /// </summary>
    internal class WorksheetSelection {
        List<WorksheetPaneSelection> _paneSelections;
        internal WorksheetSelection() {
            _paneSelections = new List<WorksheetPaneSelection>();
        }

        internal IList<WorksheetPaneSelection> PaneSelections {
            get { return _paneSelections; }
        }

        /// <summary>
        /// Returns null rather than throwing when no pane has the given location.
        /// </summary>
        internal WorksheetPaneSelection GetSelection(PaneLocation location) {
            int index = IndexOf(location);
            if (index >= 0) {
                return _paneSelections[index];
            }
            return null;
        }

        /// <summary>
        /// A linear scan that returns the first match, so if two entries share a location the later
        /// one is never found; -1 means absent.
        /// </summary>
        internal int IndexOf(PaneLocation location) {
            for (int i = 0; i < PaneSelections.Count; i++) {
                if (_paneSelections[i].Location == location) {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Merges rather than replaces. For example, if this holds TopLeft and the source holds
        /// TopLeft and a second location, TopLeft is overwritten in place and the second is
        /// appended. Panes found only in this selection are kept.
        /// </summary>
        internal void InitializeFrom(WorksheetSelection source) {
            foreach (WorksheetPaneSelection psel in source.PaneSelections) {
                int index = IndexOf(psel.Location);
                WorksheetPaneSelection my = null;
                if (index >= 0) {
                    my = PaneSelections[index];
                }
                else {
                    my = new WorksheetPaneSelection();
                    PaneSelections.Add(my);
                }
                my.InitializeFrom(psel);
            }
        }
    }
}
