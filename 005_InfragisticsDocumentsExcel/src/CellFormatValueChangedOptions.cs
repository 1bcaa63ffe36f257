using System;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Enumeration flags used when applying changes to a cell format.
    /// </summary>
    [Flags]
    internal enum CellFormatValueChangedOptions
    {
        /// <summary>
        /// Apply the changes based on how relationships are defined in the model.
        /// </summary>
        DefaultBehavior = 0x0,

        /// <summary>
        /// Do not update the property of the cfs on surrounding cells when changing one property of the cfs on
        /// the current cell. For example, a certain property (border, pattern or pattern color) of one cell's cfs
        /// can be shared with its adjacent cell's cfs (left, right, top or bottom). If you do not have this flag set
        /// these properties will be automatically shared between adjacent cells. If the flag is set, the property of the cfs
        /// won't be shared with its adjacent cell's.
        /// </summary>
        PreventAdjacentBorderSynchronization = 0x0001,

        /// <summary>
        /// Do not update the merged region styles when a cell within a merged region is modified.
        /// </summary>
        PreventCellToMergedRegionSynchronization = 0x0002,

        /// <summary>
        /// Do not update styles with any changes made to the merged region styles.
        /// </summary>
        PreventMergedRegionToCellSynchronization = 0x0004,

        /// <summary>
        /// Do not update properties the owner (e.g. defined by a table, conditional format, etc.) of the cfs when changing one property of the cfs
        /// when the cfs span multiple cells.
        /// </summary>
        PreventOwnerToCellSynchronization = 0x0008,

        /// <summary>
        /// Prevents updating the text within a formatted string element in a cell that is impacted by changes 
        /// in the cell's font properties.
        /// </summary>
        PreventFontToFormattedStringSynchronization = 0x0010,

        /// <summary>
        /// Flag used to indicate that change notifications should always be sent regardless of whether the changes
        /// were made by a user.
        /// </summary>
        AlwaysSendChangeNotifications = 0x0020,

        /// <summary>
        /// Prevents ensuring the dirty row height is resolved in cells that have had their row height reset.
        /// </summary>
        SkipDirtyResolvedRowHeight = 0x0040,

        /// <summary>
        /// Prevents synchronization of cell properties between other interrelated cells.
        /// </summary>
        PreventAllSynchronization = ~(AlwaysSendChangeNotifications | SkipDirtyResolvedRowHeight),
    }
}
