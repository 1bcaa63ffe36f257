/*
 * Reads and writes a worksheet's merged cell regions as groups of 16-bit (first row, last row,
 * first column, last column) quadruples, with a count before each group. Load accepts several
 * groups back to back and skips duplicate rectangles. Save splits the regions so each group fits
 * within the current stream block.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class MERGEDCELLSRecord : Biff8RecordBase
    {
		#region Methods

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
        {
            Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
            if ( worksheet == null )
                return;

			// The set remembers rectangles already added, so a region repeated in the data is
			// merged only once.
			var regions = Utilities.CreateRectangleHashSet();

			// Groups keep following one another until the record's data ends.
			while (loadManager.CurrentRecordStream.Position < loadManager.CurrentRecordStream.Length)
			{
				ushort count = loadManager.CurrentRecordStream.ReadUInt16();
				for (int i = 0; i < count; i++)
				{
					ushort firstRow = loadManager.CurrentRecordStream.ReadUInt16();
					ushort lastRow = loadManager.CurrentRecordStream.ReadUInt16();
					ushort firstColumn = loadManager.CurrentRecordStream.ReadUInt16();
					ushort lastColumn = loadManager.CurrentRecordStream.ReadUInt16();

					// The rectangle is built as left column, top row, width and height. For
					// example, rows 2 to 4 and columns 1 to 3 give (1, 2, 2, 2).
					var rectangle = Utilities.CreateRectangle(firstColumn, firstRow, lastColumn - firstColumn, lastRow - firstRow);

					if (regions.Add(rectangle))
						worksheet.MergedCellsRegions.Add(firstRow, firstColumn, lastRow, lastColumn);
				}
			}
        }

        public override void Save( WorkbookSaveManagerExcel2003 saveManager )
        {
            Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();
            if ( worksheet == null )
                return;

            using ( System.Collections.Generic.IEnumerator<WorksheetMergedCellsRegion> enumerator = saveManager.GetMergedCellRegions( worksheet ).GetEnumerator() )
            {
                // The do-while always writes at least one group, so a sheet with no merged regions
                // still gets a count of zero.
                bool hasMoreRegions = enumerator.MoveNext();

                do
                {
                    long firstStreamPosition = saveManager.CurrentRecordStream.Position;
                    int regionCount = 0;

                    // A placeholder count goes first and is patched once the number of regions in
                    // this group is known.
                    saveManager.CurrentRecordStream.Write( (ushort) 0 );

                    // Each region takes 8 bytes, and the group ends when fewer than 8 bytes remain
                    // in the block.
                    while ( hasMoreRegions && saveManager.CurrentRecordStream.BytesAvailableInCurrentBlock >= 8 )
                    {
                        WorksheetMergedCellsRegion region = enumerator.Current;

                        saveManager.CurrentRecordStream.Write( (ushort) region.FirstRow );
                        saveManager.CurrentRecordStream.Write( (ushort) region.LastRow );
                        saveManager.CurrentRecordStream.Write( (ushort) region.FirstColumn );
                        saveManager.CurrentRecordStream.Write( (ushort) region.LastColumn );
                        
                        regionCount++;
                        hasMoreRegions = enumerator.MoveNext();
                    }

                    long restorePosition = saveManager.CurrentRecordStream.Position;
                    saveManager.CurrentRecordStream.Position = firstStreamPosition;
                    saveManager.CurrentRecordStream.Write( (ushort) regionCount );
                    saveManager.CurrentRecordStream.Position = restorePosition;
                    // Capping the block closes this group before the next group's count is
                    // written.
                    saveManager.CurrentRecordStream.CapCurrentBlock();
                }
                while ( hasMoreRegions );
            }
        }
        #endregion // Methods

        #region Type

        public override BIFF8RecordType Type 
        {
            get 
            {
                return BIFF8RecordType.MERGEDCELLS;
            }
        }
        #endregion // Type
    }
}
