/*
 * Converts a worksheet's split or frozen panes to and from five 16-bit fields in a fixed order:
 * left width, top height, first row of the bottom pane, first column of the right pane and active
 * pane. Whether the first two fields mean frozen counts or unfrozen sizes is decided by
 * DisplayOptions.PanesAreFrozen. On load, the result therefore depends on that flag's value when
 * this record is met, and saving takes the matching branch. Both methods do nothing outside a
 * worksheet context.
 */
using System;
using System.Linq;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class PANERecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			Worksheet currentWorksheet = loadManager.ContextStack.Get<Worksheet>();
			if (currentWorksheet == null)
				return;

			ushort leftPaneWidth = loadManager.CurrentRecordStream.ReadUInt16();
			ushort topPaneHeight = loadManager.CurrentRecordStream.ReadUInt16();
			ushort firstRowInBottomPane = loadManager.CurrentRecordStream.ReadUInt16();
			ushort firstColumnInRightPane = loadManager.CurrentRecordStream.ReadUInt16();
			PaneLocation activePane = (PaneLocation)loadManager.CurrentRecordStream.ReadUInt16();
			// The active pane is applied as read in both modes, with no range check on the enum
			// cast.
			currentWorksheet.DisplayOptions.ActivePane = activePane;

			if (currentWorksheet.DisplayOptions.PanesAreFrozen)
			{
				// A zero width means no vertical split, so the column fields are left untouched.
				// Otherwise, if the right pane previously started at column 2 and the record holds
				// 5, UnfrozenPaneSettings.FirstColumnInLeftPane becomes 2 and
				// FrozenPaneSettings.FirstColumnInRightPane becomes 5.
				if (leftPaneWidth > 0)
				{
					// if a new pane is stored, save the old value
					currentWorksheet.DisplayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane = currentWorksheet.DisplayOptions.FrozenPaneSettings.FirstColumnInRightPane;

					currentWorksheet.DisplayOptions.FrozenPaneSettings.FirstColumnInRightPane = firstColumnInRightPane;
				}

				// Rows follow the same shift as columns: the old first row of the bottom pane
				// moves into the unfrozen settings before the record's value replaces it.
				if (topPaneHeight > 0)
				{
					// if a new pane is stored, save the old value
					currentWorksheet.DisplayOptions.UnfrozenPaneSettings.FirstRowInTopPane = currentWorksheet.DisplayOptions.FrozenPaneSettings.FirstRowInBottomPane;
					currentWorksheet.DisplayOptions.FrozenPaneSettings.FirstRowInBottomPane = firstRowInBottomPane;
				}

				// these arguments contain the number of frozen columns and rows
				currentWorksheet.DisplayOptions.FrozenPaneSettings.FrozenColumns = (int)leftPaneWidth;
				// The counts are assigned even when zero, so a record with height 0 leaves no
				// frozen rows.
				currentWorksheet.DisplayOptions.FrozenPaneSettings.FrozenRows = (int)topPaneHeight;
			}
			else
			{
				// When panes are not frozen, the shift happens within UnfrozenPaneSettings itself:
				// its old first column of the right pane becomes its first column of the left
				// pane.
				if (leftPaneWidth > 0)
				{
					// if a new pane is stored, save the old value
					currentWorksheet.DisplayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane = currentWorksheet.DisplayOptions.UnfrozenPaneSettings.FirstColumnInRightPane;
					currentWorksheet.DisplayOptions.UnfrozenPaneSettings.FirstColumnInRightPane = firstColumnInRightPane;
				}

				if (topPaneHeight > 0)
				{
					// if a new pane is stored, save the old value
					currentWorksheet.DisplayOptions.UnfrozenPaneSettings.FirstRowInTopPane = currentWorksheet.DisplayOptions.UnfrozenPaneSettings.FirstRowInBottomPane;
					currentWorksheet.DisplayOptions.UnfrozenPaneSettings.FirstRowInBottomPane = firstRowInBottomPane;
				}

				// in this case, we are not frozen and need to initialize width and height
				currentWorksheet.DisplayOptions.UnfrozenPaneSettings.LeftPaneWidth = (int)leftPaneWidth;
				// Width and height are assigned even when zero, which removes a split in that
				// direction.
				currentWorksheet.DisplayOptions.UnfrozenPaneSettings.TopPaneHeight = (int)topPaneHeight;
			}
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			Worksheet currentWorksheet = saveManager.ContextStack.Get<Worksheet>();
			if (currentWorksheet == null)
				return;

			// VerifySelectionInfo runs before any pane value is read, so the fields written
			// reflect the display options as they stand after that call.
			currentWorksheet.DisplayOptions.VerifySelectionInfo();

			if (currentWorksheet.DisplayOptions.PanesAreFrozen)
			{
				// The int counts are cast to ushort; an unchecked cast keeps only the low 16 bits.
				ushort nFrozenColumns = ( ushort ) currentWorksheet.DisplayOptions.FrozenPaneSettings.FrozenColumns;
				ushort nFrozenRows = ( ushort ) currentWorksheet.DisplayOptions.FrozenPaneSettings.FrozenRows;

				// write the frozen columns and rows to the binary stream
				saveManager.CurrentRecordStream.Write(nFrozenColumns);
				saveManager.CurrentRecordStream.Write(nFrozenRows);

				if ( currentWorksheet.DisplayOptions.FrozenPaneSettings.FrozenRows > 0 )
				{
					// The first row of the bottom pane is written as the larger of the frozen row
					// count and the stored setting. With 3 frozen rows, a stored 1 writes 3 and a
					// stored 10 writes 10.
					ushort fistRowInBottomPane = Math.Max( nFrozenRows, ( ushort ) currentWorksheet.DisplayOptions.FrozenPaneSettings.FirstRowInBottomPane );
					saveManager.CurrentRecordStream.Write( fistRowInBottomPane );
				}
				else
					saveManager.CurrentRecordStream.Write((ushort)0);

				if ( currentWorksheet.DisplayOptions.FrozenPaneSettings.FrozenColumns > 0 )
				{
					// Columns use the same rule: with 2 frozen columns and a stored first column
					// of 0, the value written is 2.
					ushort firstColInRightPane = Math.Max( ( ushort ) ( nFrozenColumns ), ( ushort ) ( currentWorksheet.DisplayOptions.FrozenPaneSettings.FirstColumnInRightPane ) );
					saveManager.CurrentRecordStream.Write( firstColInRightPane );
				}
				else
					saveManager.CurrentRecordStream.Write((ushort)0);
			}
			else
			{
				// Unfrozen width and height are written as stored, truncated to 16 bits by the
				// casts.
				ushort nLeftPaneWidth = ( ushort ) currentWorksheet.DisplayOptions.UnfrozenPaneSettings.LeftPaneWidth;
				ushort nTopPaneHeight = ( ushort ) currentWorksheet.DisplayOptions.UnfrozenPaneSettings.TopPaneHeight;

				// write left pane width and top pane height
				saveManager.CurrentRecordStream.Write(nLeftPaneWidth);
				saveManager.CurrentRecordStream.Write(nTopPaneHeight);

				// With no horizontal split, the first-row field is written as 0 whatever the
				// stored setting is; the column field below follows the same rule for the width.
				if ( nTopPaneHeight > 0 )
					saveManager.CurrentRecordStream.Write( ( ushort ) currentWorksheet.DisplayOptions.UnfrozenPaneSettings.FirstRowInBottomPane );
				else
					saveManager.CurrentRecordStream.Write((ushort)0);

				if ( nLeftPaneWidth > 0 )
					saveManager.CurrentRecordStream.Write( ( ushort ) currentWorksheet.DisplayOptions.UnfrozenPaneSettings.FirstColumnInRightPane );
				else
					saveManager.CurrentRecordStream.Write((ushort)0);
			}

			// The active pane is written last in both branches, matching the order in which Load
			// reads the fields.
			saveManager.CurrentRecordStream.Write( (ushort)currentWorksheet.DisplayOptions.ActivePane );
		}

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.PANE; }
		}
	}
}
