/*
 * Handles a per-worksheet record that Load reads and discards and Save writes from the worksheet's
 * serialization cache. The record has four 32-bit fields. When the sheet has defined rows, one
 * 32-bit slot per row block follows them. Save writes zero for the first and fourth fields and for
 * every slot. The two public constants give the byte offsets of the fourth field and of the first
 * slot.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class INDEXRecord : Biff8RecordBase
    {
		#region Member Variables

		/// <summary>
		/// 12 bytes: the fourth uint field follows three 4-byte fields.
		/// </summary>
		public const long PositionOfDefColWidthAddress = 3 * sizeof( uint );
		/// <summary>
		/// 16 bytes: the slots start right after the four-field header.
		/// </summary>
		public const long PositionOfDBCellAddresses = 4 * sizeof( uint );

		#endregion // Member Variables

		#region Methods

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
        {
            uint relativeOffsetOfThisRecord = loadManager.CurrentRecordStream.ReadUInt32();
            uint firstRowInFile = loadManager.CurrentRecordStream.ReadUInt32();
            uint firstRowInUndefinedTail = loadManager.CurrentRecordStream.ReadUInt32();
            loadManager.CurrentRecordStream.ReadUInt32();

            // Equal first-row values mean there are no defined rows, and then no slot list
            // follows.
            if (firstRowInFile != firstRowInUndefinedTail)
            {
                // The slot count is the bytes left in the record divided by 4, so 40 remaining
                // bytes give 10 slots.
                int rowBlockCount = (int)((loadManager.CurrentRecordStream.Length - loadManager.CurrentRecordStream.Position) / sizeof(uint));

                for (int i = 0; i < rowBlockCount; i++)
                    loadManager.CurrentRecordStream.ReadUInt32();
            }
        }

        public override void Save( WorkbookSaveManagerExcel2003 saveManager )
        {
            Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();
            if ( worksheet == null )
                return;

            WorksheetSerializationCache cache = saveManager.GetSerializationCache( worksheet );

            saveManager.CurrentRecordStream.Write( (uint) 0 );
            saveManager.CurrentRecordStream.Write( cache.FirstRow );
            saveManager.CurrentRecordStream.Write( cache.FirstRowInUndefinedTail );
            saveManager.CurrentRecordStream.Write( (uint) 0 );

            // Mirrors Load: slots are written only when the cache reports defined rows, as one
            // zero per row block.
            if ( cache.FirstRow != cache.FirstRowInUndefinedTail )
            {
                for ( int i = 0, rowBlockCount = cache.RowBlockCount; i < rowBlockCount; i++ )
                {
                    saveManager.CurrentRecordStream.Write( (uint) 0 );
                }
            }
        }
        #endregion // Methods

        #region Type

        public override BIFF8RecordType Type 
        {
            get 
            {
                return BIFF8RecordType.INDEX;
            }
        }
        #endregion // Type
    }
}
